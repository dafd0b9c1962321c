/*
 * Deployment scene: Start plays the optional transition's entry animation and requests league
 * results with an empty callback. CreateMission adds mission icons to the globe.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneDeployment : SceneBase
{
	[SerializeField]
					GlobeObject								globe_obj_;
	[SerializeField]
                    LatitudeAxis                            latitude_axis_;
	[SerializeField]
                    Transition                              transition_;
    List<MissionIconObject> list_ = new List<MissionIconObject>();
	/// <summary>
	/// The table is indexed directly by rank, so only ranks 0 to 28 are valid; any other rank
	/// throws IndexOutOfRangeException.
	/// </summary>
	int[]					RankSpriteIndexes_	=	new int[]
	{
		26, 44, 1, 33, 43, 39, 38, 14,
		18, 16, 24, 10, 7, 31, 12, 15,
 		 9,  8, 30, 32, 42,  6, 19, 22,
		21, 13,  2, 37, 23,
	};

	public int RankSpriteIndex(int rank)
	{
		return RankSpriteIndexes_[rank];
	}

	public void CreateMission()
	{
		MissionIconObject mission = null;
		mission = MissionIconObject.Create(globe_obj_);
        // Appends a two-digit index to the name; for example, the third icon created gets "02"
        // added.
        mission.name += list_.Count.ToString("D2");
		list_.Add(mission);

		mission.survey_.longitude = 139.74544f;
		mission.survey_.latitude = 35.6586f;

                // Each icon is given the same fixed survey position before the latitude axis
                // receives it.
                latitude_axis_.SetMissionIcon(mission);
	}
	void OnDestroy()
	{
		list_.Clear();
	}
	protected override void Start()
	{
		base.Start();

                if (transition_)
                {
                    transition_.EntryAnimation();
                }

		NetworkUserData network_user_data = Common.NetworkUserData;

		StartCoroutine(network_user_data.CMD_GET_LEAGUE_RESULT((bool b)=>
		{ 
		}, null));
	}

	protected override void Update()
	{
		base.Update();
	}

}
