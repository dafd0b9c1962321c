/*
 * Fills the mission HUD windows from data held by CompanionManager after a fixed delay. Connect
 * copies the task list, mission info, image loader and other info, resets the skill and progress
 * windows, and shows the indicator. Update then advances the indicator's progress over
 * debug_connect_ seconds; once that time passes, it runs DataUpdate and hides the indicator.
 * DataUpdate writes the title, skills and checkpoints, then requests images, whose callback fills
 * the photo window with those not yet marked as shown. Setting debug_update_ triggers Connect on
 * the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInfoConnect : MonoBehaviour 
{
	[SerializeField] private MissionTitleWindow title_;
	[SerializeField] private MissionProgressWindow progress_;
	[SerializeField] private SkillWindow skill_;
	[SerializeField] private PhotoManage photo_;

	private const float debug_connect_ = 1.5f;

	[SerializeField] private bool debug_update_ = false;

	private bool IsConnect_ = false;


	private IndicatorManager indicator_ = null;

	//ミッションのタスク情報
	private List<MissionTaskInfo> mission_task_list_;

	//ミッションインフォ
	private MissionInfo mission_info_;

	//ロードした画像
	private MissionInfoImageLoader image_loader_;

	//hudで表示するそのほか情報
	private OtherInfo other_info_;

	//表示する数
	private int mission_task_count_;
	private int mission_skill_count_;
	private int mission_photo_count_;

	//×接続にかかる時間。Progressバーを進めるに使用する。
	private float connect_time_ = 0f;

	//Photoを読み込めたかどうか
	private bool image_load_success_;

	// Use this for initialization
	void Start () 
	{
		indicator_ = Common.Instance().GetManager<IndicatorManager>();
	}

	// Update is called once per frame
	void Update () 
	{
		if (IsConnect_)
		{
			connect_time_ += Time.deltaTime;
			// After 0.75 s of the 1.5 s delay, the bar shows 0.5; Min holds it at 1 on the frame
			// that crosses the limit.
			indicator_.SetProgress = Mathf.Min(connect_time_ / debug_connect_,1f);
			if (connect_time_ > debug_connect_)
			{
				DataUpdate();
				DisConnect();
			}
		}

		if (debug_update_)
		{
			Connect();
			debug_update_ = false;
		}

	}
	
	void OnDestroy()
	{
		if (image_loader_)
		{
			image_loader_.MissionImageAllDelete();
		}
	}


	public void Connect()
	{
		mission_task_list_ = Common.Instance().GetManager<CompanionManager>().GetMissionTaskInfoList;
		mission_info_ = Common.Instance().GetManager<CompanionManager>().GetMissionInfo;
		image_loader_ = Common.Instance().GetManager<CompanionManager>().MissionInfoImageLoader;
		other_info_ = Common.Instance().GetManager<CompanionManager>().GetOtherInfo;
		
		MisisionUIInit();
	
		indicator_.SetProgress = 0f;
		indicator_.SetStateText("sys_check_ingame");
		indicator_.IndicatorActive(true);

		//表示する数
		mission_task_count_ = mission_task_list_.Count;
		IsConnect_ = true;
		image_load_success_ = false;
		mission_skill_count_ = 0;
		mission_photo_count_ = 0;
	}

	public void DisConnect()
	{
		IsConnect_ = false;
		indicator_.IndicatorActive(false);
	}

	public bool IsConnect()
	{
		return IsConnect_;
	} 

	public void MisisionUIInit()
	{
		if (skill_)
		{
			skill_.Init();
		}

		if (progress_)
		{
			progress_.Init();
		}
	}

	private void DataUpdate()
	{
		if (title_)
		{
			//ミッション名など代入
			if (other_info_ != null)
			{
				//ミッションタイムは秒で送られて来るから分に変換。
				int mission_minute = other_info_.msnTime_ / 60;
				title_.SetMissionTime(mission_minute);
			}

			if (mission_info_ != null)
			{
				title_.TitleText = mission_info_.main_;
				title_.TaskText = mission_info_.sub_;
				title_.InfoText = mission_info_.info_;
				title_.RecommendText = mission_info_.recommend_weapon_;
				title_.ExInfoText = mission_info_.herd_info_;
			}
		}

		if (skill_ && mission_info_ != null)
		{
			TPP.MB.StaffSkillId[] skill_list = new TPP.MB.StaffSkillId[skill_.create_count];
			int missionID = mission_info_.mission_;
			// Ids from 11000 to 11999 are lowered by 1000, so 11040 looks up skills and design for
			// 10040.
			if (missionID >= 11000 && missionID < 12000)
			{
				//EX枠
				missionID -= 1000;
			}
			// The returned count says how many leading entries of skill_list were filled; the
			// design then takes the slot after the last skill.
			mission_skill_count_ = TPP.MB.MotherBaseManager.GetSkillListInMission(skill_list, (ushort)missionID);

			int list_count = 0;
			for (int i = 0; i < mission_skill_count_;++i)
			{
				skill_.SetSkill(list_count++,skill_list[i]);
			}

			//デザインを最後に表示する。
			skill_.SetDesign(list_count++, missionID);
		}

		if (progress_ && mission_task_list_ != null)
		{
			//プログレスとタスクの設定
			for (int i = 0; i < mission_task_count_; i++)
			{
				progress_.SetCheckPoint(i,mission_task_list_[i].flag_, mission_task_list_[i].text_);
			}
		}
		
		if (image_loader_)
		{
			// The flag keeps the request's result, and ImageLoad does nothing while it is false.
			image_load_success_ = image_loader_.MissionImageRequeast(ImageLoad);
		}

	}

	void ImageLoad(List<MissionInfoImages> list)
	{
		if (!image_load_success_)
		{
			return;
		}
		List<MissionInfoImages> find_list = list.FindAll(
				(MissionInfoImages data) =>
				{
					return !data.already_flag_;
				}
			);
		int find_count = find_list.Count;
		
		if (find_count <= 0)
		{
			return;
		}

		mission_photo_count_ = find_count;

		if (photo_)
		{
			photo_.Init(mission_photo_count_);	
			int index_max = find_list.Count - 1;
			foreach (MissionInfoImages image in find_list)
			{
				if(image.main_image_texture_ != null)
				{
					// Images with a texture fill slots from the last index downward, in list
					// order.
					photo_.SetTexture(index_max--,image);
				}
			}
			photo_.RefreshInfo();
		}
	}
}
