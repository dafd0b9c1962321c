/*
 * Turns callbacks from the map touch system into map UI actions: a tap opens an icon's description
 * panel, and a long tap sets or clears a mission-support target. The object and marker tap
 * callbacks only record what was hit, and the position callback that follows acts on it. In the
 * same way, a long-tapped marker is stored for the long-tap-object callback, and that callback's
 * result tells the long-tap-position callback whether to place a point target. Hit object names
 * must hold a kind and an id separated by a colon.
 */
using System;
using UnityEngine;

public class MapTochManager : MonoBehaviour {

    [SerializeField]
    private RadarSystem radar_system_;
    [SerializeField]
    private Camera myCamera;

    private MapIconDescManager desc_manager;
    private MissionSupportManager mission_suport_;
    private MoveCameraSystemManeger move_manager_;

    private GameObject hit_obj_;
    private GameObject hit_marker_;

    private bool obj_hit = false;

    private GameObject obj_marker_ = null;

    void Start () {
        desc_manager = radar_system_.GetMapIconDescManager;
        mission_suport_ = radar_system_.GetMissionSuportManager;
        SetTochManeger();
    }

    /// <summary>
    /// Sets the camera and layer names the touch system works with, then registers the six handlers
    /// below as its callbacks.
    /// </summary>
    private void SetTochManeger()
    {
        //タッチ操作
        move_manager_ = radar_system_.GetMoveCameraSystem.GetMoveCameraSystemManeger;
        MapTochSystemManeger map_toch_manager = move_manager_.GetComponent<MapTochSystemManeger>();
        map_toch_manager.SetMapCamera(myCamera);
        map_toch_manager.SetLayerMask("MapIconFullTimeActive", "MapBuckScreen");
        map_toch_manager.AddObjLayerMask("MapIcon");
        map_toch_manager.AddObjLayerMask("MapIconBuild");
        map_toch_manager.action_charge_obj = TapObject;
        map_toch_manager.action_charge_marker = TapMarker;
        map_toch_manager.action_charge_pos = TapPos;
        map_toch_manager.action_long_tap_obj = LongTapObject;
        map_toch_manager.action_long_tap_marker = LongTapMarker;
        map_toch_manager.action_long_tap_pos = LongTapPos;
    }

    private void TapObject(GameObject hit_obj)
    {
        hit_obj_ = hit_obj;
    }

    private void TapMarker(GameObject hit_obj)
    {
        hit_marker_ = hit_obj;
    }

    /// <summary>
    /// While the support button is down, the tap only releases it. Otherwise any active support
    /// target is removed. With no object hit, a recorded marker stands in; with neither, the
    /// description panel is closed.
    /// </summary>
    private void TapPos(Vector3 hit_pos)
    {
        if (mission_suport_.OnButtonDown)
        {
            mission_suport_.OnUp();
            return;
        }
        else if(mission_suport_.Active)
        {
            mission_suport_.Delete();
        }
        if (hit_obj_ == null)
        {
            if (hit_marker_ == null)
            {
                radar_system_.GetMapIconDescManager.Delete();
                return;
            }
            else
            {
                hit_obj_ = hit_marker_;
            }
        }
        // For a name such as "BUILD:12", toch_name becomes {"BUILD", "12"}.
        string[] toch_name = TochNameSplit(hit_obj_.name);
        TapIcon(hit_obj_, toch_name[0], toch_name[1], hit_pos);
    }

    private void LongTapMarker(GameObject hit_obj)
    {
        obj_marker_ = hit_obj;
    }

    /// <summary>
    /// A marker saved by LongTapMarker takes priority over the object hit and is used up once
    /// taken. obj_hit records whether LongTapIcon settled the gesture, and LongTapPos reads it
    /// next.
    /// </summary>
    private void LongTapObject(GameObject hit_obj)
    {
        if(obj_marker_ != null)
        {
            hit_obj = obj_marker_;
            obj_marker_ = null;
        }
        // obj_marker_ is always null at this point, so this returns only when no object was hit.
        if(hit_obj == null && obj_marker_ == null) 
        {
            obj_hit = false;
            return;
        }
        string[] toch_name = TochNameSplit(hit_obj.name);
        obj_hit = LongTapIcon(toch_name[0], toch_name[1], hit_obj.transform);
    }


    /// <summary>
    /// A point target is placed at the position only when no icon settled the long tap; the flag is
    /// then reset for the next gesture.
    /// </summary>
    private void LongTapPos(Vector3 tap_pos)
    {
        if (!obj_hit)
        {
            LongTap(tap_pos);
        }
        obj_hit = false;
    }

    /// <summary>
    /// Chooses what the panel shows from the icon kind. In helicopter-call mode only the four
    /// landing-zone markers respond. BUILD passes its id to SetTargetKey; route and quest pass it,
    /// with the tap position, to SetTargetText; collection passes it without a position; NON shows
    /// nothing.
    /// </summary>
    private void TapIcon(GameObject obj ,string name, string id, Vector3 pos)
    {
        if (mission_suport_.OnButtonDown)
        {
            return;
        }
        // The selection sound plays before any kind check, so it is heard even for NON and for
        // icons that heli mode then ignores.
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TARGET_SELECT);

        if (radar_system_.GetCallHeliMode)
        {
            if (name == "marker_info_LZ_danger_high" || name == "marker_info_LZ_danger_middle" || name == "marker_info_LZ_condi" || name == "marker_info_LZ")
            {
                desc_manager.gameObject.SetActive(true);
                desc_manager.SetTargetKey(name, obj);
            }
            return;
        }

        if(name == "BUILD".ToString())
        {
            desc_manager.gameObject.SetActive(true);
            desc_manager.SetTargetKey(id, obj);
        }
        else if(name == "ENEMY_ROUTE".ToString() || name == "QUEST".ToString())
        {
            desc_manager.gameObject.SetActive(true);
            desc_manager.SetTargetText(id, obj, pos);
        }
        else if(name == "COLLECTION_SYSTEM".ToString())
        {
            desc_manager.gameObject.SetActive(true);
            desc_manager.SetTargetText(id, obj);
        }
        else if (name == "NON".ToString())
        {
            return;
        }
        else
        {
            // Any other kind looks up its id in the icon manager's description list and shows the
            // first match's text; mission target-area markers also pass the tap position.
            bool key_search = false;
            foreach (DescriptionList desc_list in radar_system_.GetIconManager.GetDescriptionList)
            {

                if (desc_list.id_ == id)
                {
                    key_search = true;
                    desc_manager.gameObject.SetActive(true);
                    if (name == "marker_info_mission_targetArea")
                    {
                        desc_manager.SetTargetText(desc_list.desc_, obj, pos);
                    }
                    else
                    {
                        desc_manager.SetTargetText(desc_list.desc_, obj);
                    }
                    break;
                }
            }
            // When no entry matches the id, the kind name itself is used as the description key.
            if (!key_search)
            {
                desc_manager.gameObject.SetActive(true);
                if (name == "marker_info_mission_targetArea")
                {
                    desc_manager.SetTargetKey(name, obj, pos);
                }
                else
                {
                    desc_manager.SetTargetKey(name, obj);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the long tap is settled and no point target should follow, and false to
    /// let LongTapPos place one at the tap position. A held support button, an area of type kNon or
    /// an active target each settle the tap; an active target is also removed.
    /// </summary>
    private bool LongTapIcon(string name, string id, Transform tf)
    {
        if (mission_suport_.OnButtonDown)
        {
            return true;
        }
        if (radar_system_.GetAreaStatus.GetAreaType() == MapAreaType.kNon)
        {
            return true;
        }
        if (mission_suport_.Active)
        {
            mission_suport_.Delete();
            return true;
        }
        // In heli mode only these three landing-zone markers become heli targets. Anything else
        // returns false, and LongTap then also returns, because heli mode is on.
        if (radar_system_.GetCallHeliMode)
        {
            if (name == "marker_info_LZ_danger_high" || name == "marker_info_LZ_danger_middle" || name == "marker_info_LZ_condi")
            {
                mission_suport_.SetTarget(tf, MissionSupportManager.SupportKind.kHeli, id);
                return true;
            }
            return false;
        }
        if (radar_system_.GetCallQuietMode)
        {
            if (name == "BUILD")
            {
                //対象が見つかればマーカ生成
                foreach (BuildIconControl build_control in radar_system_.GetIconManager.GetBuildList)
                {
                    if (build_control.id_ == id)
                    {
                        mission_suport_.SetTarget(build_control.transform, MissionSupportManager.SupportKind.kBase);
                        return true;
                    }
                }
                return true;
            }
            else if (name == "marker_snipe_point_candidate")
            {
                mission_suport_.SetTarget(tf, MissionSupportManager.SupportKind.kSnipe);
                return true;
            }
            return false;
        }

        // The player marker targets its position as a point, and unlisted kinds target the
        // transform together with their id. The listed kinds return false, so a point is placed at
        // the tap position instead.
        switch (name)
        {
            case "marker_info_player":
                mission_suport_.SetTarget(tf.position, MissionSupportManager.SupportKind.kPoint);
                break;
            case "marker_info_mission_target"://標的は支援対象外
            case "marker_info_lost_position"://ロストポジション
            case "NON":
            case "QUEST":
            case "COLLECTION_SYSTEM":
            case "ENEMY_ROUTE":
            case "marker_info_mission_targetArea":
            case "BUILD":
                return false;
            case "marker_info_my_marker":
                mission_suport_.SetTarget(tf, MissionSupportManager.SupportKind.kMarker, id);
                break;
            default:
                mission_suport_.SetTarget(tf, MissionSupportManager.SupportKind.kPoint, id);
                break;
        }

        return true;

    }

    /// <summary>
    /// Removes an active target. Otherwise it places a point target at the world position, unless
    /// heli or Quiet call mode is on, the area is kNon, or NeglectPositionCheck rejects the
    /// position's screen point.
    /// </summary>
    private void LongTap(Vector3 position)
    {
        if (mission_suport_.OnButtonDown)
        {
            return;
        }
        if (mission_suport_.Active)
        {
            mission_suport_.Delete();
        }
        else
        {
            if(radar_system_.GetCallHeliMode || radar_system_.GetCallQuietMode || radar_system_.GetAreaStatus.GetAreaType() == MapAreaType.kNon)
            {
                return;
            }
            if(!move_manager_.NeglectPositionCheck(myCamera.WorldToScreenPoint(position)))
            {
                return;
            }
            mission_suport_.SetTarget(position, MissionSupportManager.SupportKind.kPoint);
        }
    }

    //マップのオブジェクトからタップで名前とidを取り出す
    private string[] TochNameSplit(string name)
    {
        // The name must contain a colon, because otherwise IndexOf gives -1 and Substring(0, -1)
        // throws. Only the first colon splits, so "A:B:C" gives "A" and "B:C".
        string[] name_id = new string[2];
        name_id[0] = name.Substring(0, name.IndexOf(":"));
        name_id[1] = name.Substring(name.IndexOf(":") + 1);
        return name_id;
    }
}
