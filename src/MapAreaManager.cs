/*
 * Turns dictionaries of area outlines into lists of map positions, then creates area mesh objects
 * when an update command arrives. Mission and safe areas share the same code and differ only in
 * material, size and flag bits. AreaDataSet must fill a list before the matching update can draw
 * anything. An update only rebuilds when its serialized command differs from the last one seen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionAreaData
{
	public string name_id_;
	public List<Vector3> vertices_ = new List<Vector3>();
}


public class MapAreaManager : MonoBehaviour {

	[SerializeField]
	private Material mission_area_mate_;
	[SerializeField]
	private Material safe_area_mate_;

	[SerializeField]
	private GameObject Area_Renderer_;
	[SerializeField]
	private PositionConverter position_converter_;
	[SerializeField]
	private RouteMeshCreater mesh_creater_;

	/// <summary>
	/// These hold the last serialized update command for each kind, and a command equal to the
	/// stored one is skipped entirely.
	/// </summary>
	private string mission_area_json_;
	private string safe_area_json_;

	// --------------

	private List<MissionAreaData> mission_area_data_list_ = new List<MissionAreaData>();
	private List<GameObject> mission_area_obj_list_ = new List<GameObject>();
	private List<MissionAreaData> safe_area_data_list_ = new List<MissionAreaData>();
	private List<GameObject> safe_area_obj_list_ = new List<GameObject>();

	//作戦エリア用　MggID:List<Vector>
	public void MissionAreaDataSet(System.Collections.IDictionary data_list)
	{
		AreaDataSet(data_list, mission_area_data_list_);
	}
	
	public void MissionAreaUpdata(System.Collections.IDictionary command)
	{
		AreaUpdata(command, mission_area_data_list_, mission_area_obj_list_,
		           mission_area_mate_, 5.0f, ref mission_area_json_);
	}
	//セーフエリア用　MggID:List<Vector>
	public void SafeAreaDataSet(System.Collections.IDictionary data_list)
	{
		AreaDataSet(data_list, safe_area_data_list_);
	}

	public void SafeAreaUpdata(System.Collections.IDictionary command)
	{
		AreaUpdata(command, safe_area_data_list_, safe_area_obj_list_,
		           safe_area_mate_, 3.0f, ref safe_area_json_);
	}
	
	

	// -------------------

	public void AllAreaReset()
	{
		// Clearing the stored commands makes the next update rebuild even if it repeats the last
		// command.
		safe_area_json_ = mission_area_json_ = null;

		//表示中のエリアを全て消す
		foreach(GameObject get_obj in safe_area_obj_list_)
		{
			Object.Destroy(get_obj);
		}
		
		foreach(GameObject get_obj in mission_area_obj_list_)
		{
			Object.Destroy(get_obj);
		}
	}



	// -------------------

	private void AreaDataSet(System.Collections.IDictionary data_list, List<MissionAreaData> list)
	{
		// A null dictionary leaves the list empty.
		list.Clear();
		if(data_list == null)
		{
			return;
		}
		
		foreach (System.Collections.DictionaryEntry get_data in data_list)
		{
			MissionAreaData add_data = new MissionAreaData();
			// Each key is an area name, and each value is a dictionary whose "vertices" entry is a
			// list of point dictionaries.
			add_data.name_id_ = (string)get_data.Key;
			
			List<Vector3> vec_list = new List<Vector3>();
			
			//配列の個数分だけ返還して代入する
			foreach(System.Collections.IDictionary get_value in (System.Collections.IList)((System.Collections.IDictionary)get_data.Value)["vertices"])
			{
				//座標変換
				Vector3 get_vec = position_converter_.PositionConvert(get_value, -45.0f);
				//直前の点から一定距離離れている場合のみ追加する
				if(vec_list.Count > 0)
				{
					// Each point is measured against the last kept point, not the last one read.
					// Inputs at x = 0, 3 and 7 along a line keep 0 and 7, and the closing step
					// then appends 0 again.
					if(Mathf.Abs(Vector3.Distance(get_vec, vec_list[vec_list.Count-1])) >= 5.0f)
					{
						vec_list.Add(get_vec);
					}
				}else
				{
					vec_list.Add(get_vec);
				}
			}
			//最後の点と始めの点を繋げる
			vec_list.Add(vec_list[0]);
			
			add_data.vertices_ = vec_list;
			list.Add(add_data);
		}
	}

	// -------------------

	private void AreaUpdata(System.Collections.IDictionary command, List<MissionAreaData> area_data_list, List<GameObject> obj_list,
	                         Material set_material, float size, ref string limit_json)
	{
		string json = MiniJSON.Json.Serialize(command);
		
		//　前回受けてきたデータと比較して変化しているか、
		if(limit_json != json)
		{
			limit_json = json;
			
			//更新ならば解放し、作り直す
			foreach(GameObject delete_object in obj_list)
			{
				Object.Destroy(delete_object);
			}
			obj_list.Clear();
			
			//　フラグを読んでオール表示か、
			int allflg = (int)(long)command["flag"];
			int full_flag = 8;
			int limit_flag = 2;
			// The list is told apart by reference, so the safe bits apply only when
			// safe_area_data_list_ itself is passed.
			if(area_data_list == safe_area_data_list_)
			{
				full_flag = 16;
				limit_flag = 4;
			}
			
			if((allflg & full_flag) != 0)
			{
				//　データ全て、作り直し
				foreach(MissionAreaData get_data in area_data_list)
				{
					GameObject area_object = CreateMissionArea(get_data.vertices_, get_data.name_id_, size);
					obj_list.Add(area_object);
					area_object.GetComponent<Renderer>().material = set_material;
					obj_list.Add(area_object);
				}
			}else if((allflg & limit_flag) != 0)
			{
				if(command["data"] != null)
				{
					//個数ぶん表示、
					foreach(System.Collections.IDictionary get_id in (System.Collections.IList)command["data"])
					{
						//文字列で受け取って保存する
						string get_name;
						
						// The name arrives as a long and is matched as text, so 12 matches the key
						// "12", and every area with that key is drawn.
						get_name = ((long)get_id["name"]).ToString();
						
						foreach(MissionAreaData get_data in area_data_list)
						{
							if(get_data.name_id_ == get_name)
							{
								GameObject area_object = CreateMissionArea(get_data.vertices_, get_name, size);
								area_object.GetComponent<Renderer>().material = set_material;
								obj_list.Add(area_object);
							}
						}
					}
				}
			}
		}
		
	}

	// -------------------

	private GameObject CreateMissionArea(List<Vector3> vertices, string set_name, float size)
	{
		//メッシュ作成
		Mesh area_mesh = mesh_creater_.Create(vertices, size, true, true, 1.5f);
		// Size is passed through as 5 for mission areas and 3 for safe areas. The object sits at
		// this manager's local origin, so the mesh vertices are placed in its local space.
		GameObject create_area = Instantiate(Area_Renderer_) as GameObject;
		
		Transform area_tf = create_area.transform;
		area_tf.parent = transform;
		area_tf.localPosition = Vector3.zero;
		create_area.name = "MISSION_AREA:" + set_name;
		
		MeshFilter get_filter = create_area.GetComponent<MeshFilter>();
		get_filter.mesh = area_mesh;

		return create_area;
	}
}
