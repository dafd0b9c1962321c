/*
 * Receives companion-channel messages as JSON text, parses each one as an array of command
 * objects, and dispatches on the "cmd" string into a set of cached info objects. OnStart registers
 * Deserializing with Companion and OnDestroy removes it. OnStart also hands this manager to the
 * image loader, which later reads the mission image list and mission info from it. Most commands
 * overwrite a cache and raise the matching event. TAB_BLOCK and MISSION_INFO update silently, and
 * unknown commands go to OnUpdateIcon. Reset rebuilds every cache to its defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TPP;
using TPP.MB;
using MiniJSON;

/// <summary>
/// Holds the last OTHER_INFO values. The initial zoom_ of 1.0 and time of -1 last only until the
/// first OTHER_INFO arrives, because OtherInfoUpdate writes 0 and -1 for absent keys.
/// </summary>
public class OtherInfo
{
	public int msnTime_;
	public float zoom_ = 1.0f;
	public int time = -1;
}

/// <summary>
/// Holds the last OTHER_INFO2 values; each one is reset to 0 or false when its key is absent from a
/// message.
/// </summary>
public class OtherInfo2
{
	public int Gmp_;
	public int Heroizm_;
	public bool Heroic_;
	public int Fulton_;
	public bool isOkbBlock;
}

public class CompanionManager : BaseManager
{
	public static bool debug_log = false;

	[SerializeField]
	Companion companion_;

	[SerializeField]
	MissionInfoImageLoader image_loader_;

	/// <summary>
	/// Raised for any command whose cmd matches no case in Deserializing, with the cmd string and
	/// the whole command object.
	/// </summary>
	public event Action<string, IDictionary> OnUpdateIcon;
	public event Action<MapActionMenuInfo> OnUpdateMapActionMenuInfo;
	public event Action<MissionInfo> OnUpdateMissionInfo;
	public event Action<RevengeInfo> OnUpdateRevengeInfo;
	public event Action<OtherInfo> OnUpdateOtherInfo;
	public event Action<OtherInfo2> OnUpdateOtherInfo2;
	public event Action<string> OnUpdateMatherBase;

	MapActionMenuInfo action_menu_info_ = new MapActionMenuInfo();
	RevengeInfo revemge_info_ = new RevengeInfo();
	TabBlockInfo tab_block_info_ = new TabBlockInfo();
	MissionInfo mission_info_ = new MissionInfo();
	OtherInfo other_info_ = new OtherInfo();
	OtherInfo2 other_info_2_ = new OtherInfo2();
	List<MissionTaskInfo> mission_task_info_list = new List<MissionTaskInfo>();
	List<MissionImageInfo> mission_image_info_list = new List<MissionImageInfo>();
	/// <summary>
	/// -1 means no mission image set is held; otherwise this is the "m" value of the last
	/// MISSION_IMAGE that carried data.
	/// </summary>
	int mission_image_id_ = -1;

	TextManager text_manager_;

	public Companion GetCompanion { get { return companion_; } }

	/// <summary>
	/// True only when a mission number above zero is held and at least one MISSION_TASK entry has
	/// arrived for it. A mission change clears the task list, so this stays false until new tasks
	/// come.
	/// </summary>
	public bool MissionInfoDataEnable { get { return 0 < mission_info_.mission_ && 0 < mission_task_info_list.Count; } }

	public MissionInfoImageLoader MissionInfoImageLoader { get { return image_loader_; } }

	public MapActionMenuInfo GetMapActionMenuInfo { get { return action_menu_info_; } }

	public int GetMissionImageId { get { return mission_image_id_; } }

	public MissionInfo GetMissionInfo { get { return mission_info_; } }

	public OtherInfo GetOtherInfo { get { return other_info_; } }

	public OtherInfo2 GetOtherInfo2 { get { return other_info_2_; } }

	public string GetMatherBaseJson { get { return mather_base_json; } }

	public RevengeInfo GetRevengeInfo { get { return revemge_info_; } }

	public TabBlockInfo GetTabBlockInfo { get { return tab_block_info_; } }

	public List<MissionTaskInfo> GetMissionTaskInfoList { get { return mission_task_info_list; } }

	public List<MissionImageInfo> GetMissionImageInfoList { get { return mission_image_info_list; } }

	/// <summary>
	/// The last MB_STAGE command re-serialized to JSON, kept so that repeats raise no event; null
	/// until the first one arrives.
	/// </summary>
	string mather_base_json = null;
	
	public override void OnStart()
	{
		// Registering here pairs with the removal in OnDestroy, so Companion is not left holding a
		// handler for a destroyed manager.
		Companion.AppendReceiver(Deserializing);
		text_manager_ = Common.Instance().GetManager<TextManager>();
		// The loader keeps this manager so it can read mission image and mission info data later,
		// so it must be initialised here before any image request.
		image_loader_.Init(this);
	}

	void OnDestroy()
	{
		Companion.RemoveReceiver(Deserializing);
	}

	public void LoadDebugJson()
	{
		// Loads the text asset debug_test_0 from Resources and feeds it through the same path as
		// live messages.
		var text = UnityEngine.Object.Instantiate(Resources.Load("debug_test_0")) as TextAsset;
		Deserializing(text.text);
	}
	
	public void Reset()
	{
		Common.Instance().HostName = null;

		action_menu_info_ = new MapActionMenuInfo();
		revemge_info_ = new RevengeInfo();
		tab_block_info_ = new TabBlockInfo();
		mission_info_ = new MissionInfo();
		// Unlike the other caches, mission info starts with its language taken from the stored
		// device language setting, not the field's default.
		mission_info_.langage_ = ToSystemLanguageInt.SystemLanguageToMgsLang((SystemLanguage)Common.Instance().setting.droid_language_);
		other_info_ = new OtherInfo();
		other_info_2_ = new OtherInfo2();
		mission_task_info_list.Clear();
		mission_image_info_list.Clear();
		mission_image_id_ = -1;
	}
	
	public void Deserializing(string json_cmd)
	{
		if (debug_log)
		{
			Debug.Log("JSON Log = " + json_cmd);
		}
		
		// MiniJSON yields a list of dictionaries with integers boxed as long, which is why every
		// numeric field below is unboxed as long before narrowing to int. The text must be a JSON
		// array of objects, each with a string "cmd". Commands are applied in array order.
		var received_mail_commands_ = Json.Deserialize(json_cmd) as IList;
		foreach (IDictionary command in received_mail_commands_)
		{
			string cmd = (string)command["cmd"];
			switch (cmd)
			{

			case "OTHER_INFO":
				OtherInfoUpdate(command);
				break;
				
			case "OTHER_INFO2":
                OtherInfo2Update(command);
                break;

			case "REVENGE":
				// All six keys must be present, because a missing key reads as null and the
				// unboxing cast throws.
				revemge_info_.fulton_            = (int)(long)command["fulton"];
				revemge_info_.headshot_          = (int)(long)command["headShot"];
				revemge_info_.stealth_           = (int)(long)command["stealth"];
				revemge_info_.combat_            = (int)(long)command["combat"];
				revemge_info_.night_             = (int)(long)command["night"];
				revemge_info_.long_range_        = (int)(long)command["longRange"];
				if (OnUpdateRevengeInfo != null)
				{
					OnUpdateRevengeInfo(revemge_info_);
				}
				break;
				
			case "MISSION":
				MissonInfoUpdate(command);
				break;

			case "MISSION_INFO":
				MissonInfoDescUpdate(command);
				break;
				
			case "MISSION_TASK":
				MissionTaskInfoUpdate(command);
				break;
			
			case "MISSION_IMAGE":
				MissionImageInfoUpdate(command);
				break;
			
			case "MB_STAGE":
				{
					// The whole command is re-serialized and compared as a string, so the listener
					// fires only when the stage payload text differs from the last one.
					var stage0 = Json.Serialize(command);
					if (stage0 != mather_base_json)
					{
						mather_base_json = stage0;
						if (OnUpdateMatherBase != null)
						{
							OnUpdateMatherBase(mather_base_json);
						}
					}
				}
				break;
			case "TAB_BLOCK":
				// No event is raised for this command.
				tab_block_info_.parasite_ = (bool)command["parasite"];
				tab_block_info_.nuclear_  = (bool)command["nuclear"];
				tab_block_info_.walker_   = (bool)command["walker"];
				break;
			
			case "MAP_ACTION_MENU":
				{
					bool changed = false;
					var action_menu_list = command["data"] as IList;
					foreach (IDictionary action_item in action_menu_list)
					{
						// Each entry carries a slot index n and two flags. The slot becomes active
						// only when both a and v are true; for example {"n":3,"a":true,"v":false}
						// sets slot 3 to false. Indexes at or beyond the array length are ignored.
						long get_no = (long)action_item["n"];
						if (get_no < action_menu_info_.action_menu_active_.Length)
						{
							bool get_flag = (bool)action_item["a"] && (bool)action_item["v"];
							if (action_menu_info_.action_menu_active_[get_no] != get_flag)
							{
								action_menu_info_.action_menu_active_[get_no] = get_flag;
								changed = true;
							}
						}
					}
					// The listener is called only when something changed in this batch.
					if (OnUpdateMapActionMenuInfo != null && changed)
					{
						OnUpdateMapActionMenuInfo(action_menu_info_);
					}
				}
				break;
			
			default:
				if (OnUpdateIcon != null)
				{
					OnUpdateIcon(cmd, command);
				}
				break;
			}
		}
	}

	void MissionTaskInfoUpdate(IDictionary command)
	{
		// The task list is replaced as a whole; a null or missing data field leaves it empty.
		mission_task_info_list.Clear();
		if (command["data"] != null)
		{
			var task_info_list_ = command["data"] as IList;
			foreach (IDictionary task in task_info_list_)
			{
				var item = new MissionTaskInfo();
				item.no_ = (int)(long)task["no"];
				item.text_ = (string)task["text"];
				item.flag_ = (int)(long)task["flag"];
				mission_task_info_list.Add(item);
			}
		}
	}

	void MissionImageInfoUpdate(IDictionary command)
	{
		// m is read even when data is null, so every MISSION_IMAGE must carry it.
		var missoin_id_ = (int)(long)command["m"];
		if (command["data"] != null)
		{
			mission_image_id_ = missoin_id_;
			mission_image_info_list.Clear();

			var image_list = command["data"] as IList;
			foreach (IDictionary image in image_list)
			{
				AddMissionImageInfoList(image);
			}
		}
		else
		{
			// Without data the image set is dropped and the id returns to -1, the same state
			// MissionInfoDataClear leaves.
			mission_image_id_ = -1;
			mission_image_info_list.Clear();
		}
	}

	void AddMissionImageInfoList(IDictionary data)
	{
		MissionImageInfo item = new MissionImageInfo();
		item.id_   = (int)(long)data["id"];
		item.flag_ = (int)(long)data["f"];
		// Staff ids are read only when the matching staff flag bit is set. The first cast works
		// when the value arrived boxed as ulong. A boxed long cannot be unboxed straight to ulong,
		// so the catch unboxes it as long and then converts.
		if (data["stf1"] != null && (item.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff0Mb) != 0)
		{
			try { item.stf1_ = (ulong)data["stf1"]; }
			catch (InvalidCastException) { item.stf1_ = (ulong)(long)data["stf1"]; }
		}
		if (data["stf2"] != null && (item.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff1Mb) != 0)
		{
			try { item.stf2_ = (ulong)data["stf2"]; }
			catch (InvalidCastException) { item.stf2_ = (ulong)(long)data["stf2"]; }
		}
		if (data["txt0"] != null)
		{
			item.txt0_ = (string)data["txt0"];
		}
		if (data["txt1"] != null)
		{
			item.txt1_ = (string)data["txt1"];
		}
		mission_image_info_list.Add(item);
	}

	void MissonInfoUpdate(IDictionary command)
	{
		mission_info_.location_  = (int)(long)command["l"];
		mission_info_.langage_   = (int)(long)command["la"];
		mission_info_.game_flag_ = (int)(long)command["f"];
		// A changed or missing mission number drops the old mission's task and image data. When m
		// is missing, the previous mission_ value stays but its data is still cleared.
		if (command["m"] != null)
		{
			if (mission_info_.mission_ != (int)(long)command["m"])
			{
				MissionInfoDataClear();
			}
			mission_info_.mission_ = (int)(long)command["m"];
		}
		else
		{
			MissionInfoDataClear();
		}
		
		// main_ is rebuilt only when sub is present. It comes from the text key
		// sub_mission_<location>_<mission>, prefixed by ext_ when MISSION_INFO set one; location
		// 10 and mission 5 give the key sub_mission_10_5.
		if (command["sub"] != null)
		{
			mission_info_.sub_ = (string)command["sub"];

			if (!String.IsNullOrEmpty(mission_info_.ext_))
			{
				mission_info_.main_ = mission_info_.ext_ + text_manager_.Get("sub_mission_" + mission_info_.location_ + "_" + mission_info_.mission_).text_;
			}
			else
			{
				mission_info_.main_ = text_manager_.Get("sub_mission_" + mission_info_.location_ + "_" + mission_info_.mission_).text_;
			}
		}
		else
		{
			mission_info_.sub_ = null;
		}

		// Raised on every MISSION command, whether or not anything changed.
		if (OnUpdateMissionInfo != null)
		{
			OnUpdateMissionInfo(mission_info_);
		}
	}

	void MissonInfoDescUpdate(IDictionary command)
	{
		// Each field is overwritten on every MISSION_INFO, so an absent key clears what an earlier
		// message set. No event is raised.
		if (command["info"] != null)
		{
			mission_info_.info_ = (string)command["info"];
		}
		else
		{
			mission_info_.info_ = null;
		}

		if (command["ext"] != null)
		{
			mission_info_.ext_ = (string)command["ext"];
			// main_ uses location_ and mission_ from the last MISSION command, so a MISSION_INFO
			// arriving before its MISSION builds the key for the previous mission.
			mission_info_.main_ = mission_info_.ext_ + text_manager_.Get("sub_mission_" + mission_info_.location_ + "_" + mission_info_.mission_).text_;
		}
		else
		{
			mission_info_.ext_ = null;
			mission_info_.main_ = text_manager_.Get("sub_mission_" + mission_info_.location_ + "_" + mission_info_.mission_).text_;
		}

		if (command["hard"] != null)
		{
			mission_info_.herd_info_ = (string)command["hard"];
		}
		else
		{
			mission_info_.herd_info_ = null;
		}

		if (command["weapon"] != null)
		{
			mission_info_.recommend_weapon_ = (string)command["weapon"];
		}
		else
		{
			mission_info_.recommend_weapon_ = null;
		}
	}

	void OtherInfoUpdate(IDictionary command)
	{
		// An absent zoom gives 0, not the initial 1.0, while msnTime and time fall back to -1.
		if (command["zoom"] != null)
		{
			other_info_.zoom_ = (long)command["zoom"];
		}
		else
		{
			other_info_.zoom_ = 0.0f;
		}
		
		if (command["msnTime"] != null)
		{
			other_info_.msnTime_ = (int)(long)command["msnTime"];
		}
		else
		{
			other_info_.msnTime_ = -1;
		}
		
		if (command["time"] != null)
		{
			other_info_.time = (int)(long)command["time"];
		}
		else
		{
			other_info_.time = -1;
		}
		
		if (OnUpdateOtherInfo != null)
		{
			OnUpdateOtherInfo(other_info_);
		}
	}

	void OtherInfo2Update(IDictionary command)
	{
		// Every field is overwritten, with absent keys giving 0 or false, and the listener fires
		// only after all five are set.
		if (command["gmp"] != null)
		{
			other_info_2_.Gmp_ = (int)(long)command["gmp"];
		}
		else
		{
			other_info_2_.Gmp_ = 0;
		}

		if (command["hero"] != null)
		{
			other_info_2_.Heroizm_ = (int)(long)command["hero"];
		}
		else
		{
			other_info_2_.Heroizm_ = 0;
		}

		if (command["isHero"] != null)
		{
			other_info_2_.Heroic_ = (bool)command["isHero"];
		}
		else
		{
			other_info_2_.Heroic_ = false;
		}

		if (command["fulton"] != null)
		{
			other_info_2_.Fulton_ = (int)(long)command["fulton"];
		}
		else
		{
			other_info_2_.Fulton_ = 0;
		}

		if (command["isOkbBlock"] != null)
		{
			other_info_2_.isOkbBlock = (bool)command["isOkbBlock"];
		}
		else
		{
			other_info_2_.isOkbBlock = false;
		}

		if (OnUpdateOtherInfo2 != null)
		{
			OnUpdateOtherInfo2(other_info_2_);
		}
	}

	/// <summary>
	/// Drops mission-dependent image and task data but leaves the fields of mission_info_
	/// untouched.
	/// </summary>
	void MissionInfoDataClear()
	{
		mission_image_id_ = -1;
		mission_image_info_list.Clear();
		mission_task_info_list.Clear();
	}
}
