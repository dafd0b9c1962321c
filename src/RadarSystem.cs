/*
 * Drives a map radar view from data pushed by a CompanionManager; Start subscribes handlers to its
 * update events and OnDisable removes them. Mission info (ChangeMisson) decides the area, the heat
 * map and whether the call modes stay on. Area switches go through ChangeMapArea: a waiting
 * coroutine holds until loading ends and fades out, then ChangeAreaCoroutine rebuilds the camera
 * mask, heat map, buildings and map pool, fades in and calls SendRequests. Icon commands arrive
 * through MapIconUpdate and are routed by RadarSystemUpdate. Heli and quiet call modes switch each
 * other's flag off, drive icon layers and camera masks, and notify listeners through settable
 * callbacks.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

using MiniJSON;
using static Companion;

public class RadarSystem : MonoBehaviour
{
    [SerializeField]
    IconManager    icon_manager;
    [SerializeField]
    MapPoolManagerHigh   map_pool_;
    [SerializeField]
    HeatmapLoader  heat_map_;
    [SerializeField]
    MissionSupportManager  mission_suport_;
    [SerializeField]
    MapIconDescManager desc_manager;
    [SerializeField]
    MapAreaManager map_area_manager_;
    [SerializeField]
    MoveCameraSystem  move_camera_system_;
    [SerializeField]
    MapFadeManager map_fade_;
    [SerializeField]
    GameObject dd_logo_;

    /// <summary>
    /// When set in the inspector or through DebugJson, Update consumes it once and feeds a test
    /// JSON resource to the companion manager.
    /// </summary>
    [SerializeField]
    bool debug_json=false;

    SendJsonManager send_json_manager_;

    MissionInfoController info_ctrl_;
    CompanionManager      companion_manager;
    CameraViewManager     view_manager_;
    IndicatorManager      indicator_;
    TextManager           text_manager_;
    PlayerInfo            player_info_;

    /// <summary>
    /// Last mission id applied by ChangeMisson; it is 0 until the first mission info arrives, so
    /// any non-zero mission triggers an area data load.
    /// </summary>
    int mission = 0;


    /// <summary>
    /// Last area other than kNon that ChangeAreaCoroutine entered, used to decide whether the
    /// camera must be reset.
    /// </summary>
    MapAreaType active_area_type=MapAreaType.kNon;
    /// <summary>
    /// Area the radar is switching to or showing; ChangeAreaCoroutineWait sets it before the
    /// fade-out ends, and it indexes area_status_list.
    /// </summary>
    MapAreaType current_area_type=MapAreaType.kNon;
    int current_map_type = (int)RadarMapType.kNormal;
    /// <summary>
    /// Compared with each incoming location in ChangeMisson; a difference re-evaluates the area
    /// even when the game flag is unchanged.
    /// </summary>
    long current_location = 1;
    /// <summary>
    /// Starts at -1 so the first mission info with any other flag value enters the flag handling
    /// block in ChangeMisson; while it is -1, RadarSystemUpdate drops mission and safety area
    /// updates.
    /// </summary>
    int current_game_flag=-1;

    AnimalTrailDepth animal_trail_depth_ = AnimalTrailDepth.kA;

    /// <summary>
    /// Restored from settings in Start and saved again whenever a SPY_MISSION_INFO_COLLECTING
    /// command reports a new rank.
    /// </summary>
    int animal_trail_rank_=0;
    /// <summary>
    /// Cached so the camera zoom is recomputed only when the incoming zoom value changes.
    /// </summary>
    float current_info_zoom=0;

    int offlined_delta=0;

    Vector2 indicator_pos = Vector2.zero;

    /// <summary>
    /// Set by a mission change or by entering a different area; ChangeAreaCoroutine passes it to
    /// CameraLiset and then clears it.
    /// </summary>
    bool camera_reset_      = false;
    bool call_quiet_mode    = false;
    bool call_heli_mode     = false;

    /// <summary>
    /// True from IndicatorOn until Update or OnDisable switches the indicator off.
    /// </summary>
    bool indicator_on = false;

    LayerMask IconLayerMask;

    /// <summary>
    /// True only when the stored map setting equals 2; read from settings in Start.
    /// </summary>
    bool map_high_load_  = true;
    bool map_photo_load_ = true;

    public string mb_json
    {
        get
        {
            return companion_manager.GetMatherBaseJson;
        }
    }
    /// <summary>
    /// Each of these setters replaces the previous callback rather than adding to it, so only one
    /// listener per event is kept.
    /// </summary>
    public Action<bool> SetPlayerChaseChange
    {
        set
        {
            player_chase_change_ = value;
        }
    }
    public Action<bool> SetMapViewChange
    {
        set
        {
            map_view_change_ = value;
        }
    }
    public Action<RadarMapType> SetMapTypeChange
    {
        set
        {
            map_type_change_ = value;
        }
    }

    public Action<bool,bool> SetHeliAndQuietActiveChange
    {
        set
        {
            heli_and_quiet_active_change_ = value;
        }
    }
    public Action<bool> SetCallHeliChange
    {
        set
        {
            call_heli_mode_change_ = value;
        }
    }
    public Action<bool> SetCallQuietChange
    {
        set
        {
            call_quiet_mode_change_ = value;
        }
    }
    Action<bool> call_heli_mode_change_;
    Action<bool> call_quiet_mode_change_;
    Action<bool, bool> heli_and_quiet_active_change_;
    Action<bool> player_chase_change_;
    Action<bool> map_view_change_;
    Action<RadarMapType> map_type_change_;

    public IconManager GetIconManager
    {
        get
        {
            return icon_manager;
        }
    }
    public MapIconDescManager GetMapIconDescManager
    {
        get
        {
            return desc_manager;
        }
    }
    public MissionSupportManager GetMissionSuportManager
    {
        get
        {
            return mission_suport_;
        }
    }
    public MoveCameraSystem GetMoveCameraSystem
    {
        get
        {
            return move_camera_system_;
        }
    }
    public MapPoolManagerHigh GetMapPoolManager
    {
        get
        {
            return map_pool_;
        }
    }
    /// <summary>
    /// Indexes the list built in Awake by the enum value, so the order of the Add calls there must
    /// match MapAreaType.
    /// </summary>
    public AreaStatus GetAreaStatus
    {
        get
        {
            return area_status_list[ (int)current_area_type ];
        }
    }
    public MapQualityType GetMapQualityType
    {
        get
        {
            return map_pool_.GetMapQualityType();
        }
    }
    public RadarMapType GetMapType
    {
        get
        {
            return (RadarMapType)current_map_type;
        }
    }
    public int GameFlag
    {
        get
        {
            return current_game_flag;
        }
    }
    public bool GetPlayerChase
    {
        get
        {
            return move_camera_system_.GetPlayerChase;
        }
    }
    public bool GetCallQuietMode
    {
        get
        {
            return call_quiet_mode;
        }
    }
    public bool GetCallHeliMode
    {
        get
        {
            return call_heli_mode;
        }
    }
    public bool MapHighLoad
    {
        get
        {
            return map_high_load_;
        }
    }

    public bool MapPhotoLoad
    {
        get
        {
            return map_photo_load_;
        }
    }

    public Vector2 IndicatorViewPort
    {
        get
        {
            return indicator_pos;
        }
    }
    public bool DebugJson
    {
        get
        {
            return debug_json;
        }
        set
        {
            debug_json = value;
        }
    }

    /// <summary>
    /// Applies the companion's current mission info as if it had just arrived through
    /// OnUpdateMissionInfo.
    /// </summary>
    public void StartRadarSystem()
    {
        ChangeMisson(companion_manager.GetMissionInfo);
    }
    /// <summary>
    /// Shows the loading indicator at the viewport point measured in Start; Update hides it again
    /// once map and heat map loading have both finished.
    /// </summary>
    public void IndicatorOn()
    {
        indicator_.SetIndicatorViewport(IndicatorViewPort);
        indicator_.SetDefaultIndicator(null);
        indicator_on = true;
    }
    /// <summary>
    /// Resetting the game flag to -1 makes the next mission info re-run the full flag handling in
    /// ChangeMisson.
    /// </summary>
    public void DeleatMapIcon()
    {
        current_game_flag = -1;
        ChangeMapArea(MapAreaType.kNon);
        player_info_.SetTimeUpdate(false);
        mission_suport_.Delete();
    }

    /// <summary>
    /// Any active mission support state is deleted first so it does not stay on screen across a
    /// mode switch.
    /// </summary>
    public void ChangeQuietMode( bool call_mode )
    {
        if (mission_suport_.Active)
        {
            mission_suport_.Delete();
        }

        call_quiet_mode = call_mode;
        if ( call_quiet_mode )
        {
            // Quiet mode clears the heli flag directly, without calling ChangeHeliMode, so the
            // heli callback is not fired here.
            call_heli_mode = false;
            icon_manager.LandingZoneActive( false );

            icon_manager.BuddyLayerFullTimeActive( true );

            icon_manager.RendezvousPointActive( false );
            // Snipe points follow action menu entry 3, and the camera mask depends on entry 2:
            // kSnipe when entry 2 is off, kQuiet when it is on.
            icon_manager.SnipePointActive( companion_manager.GetMapActionMenuInfo.action_menu_active_[3] );


            if ( !companion_manager.GetMapActionMenuInfo.action_menu_active_[2] )
            {
                view_manager_.ChangeCameraMaskType(CameraMaskType.kSnipe);
            }
            else
            {
                view_manager_.ChangeCameraMaskType(CameraMaskType.kQuiet);
            }
        
        }
        else
        {
            icon_manager.BuddyLayerFullTimeActive( false );
            icon_manager.RendezvousPointActive( true );

            icon_manager.SnipePointActive( false );
            view_manager_.ChangeCameraMaskType(CameraMaskType.kNon);
        }


        // Listeners are told the final flag value after icons and camera mask are already updated.
        if ( null != call_quiet_mode_change_ )
        {
            call_quiet_mode_change_(call_quiet_mode);
        }
    }
    public void ChangeHeliMode( bool call_mode )
    {
        if (mission_suport_.Active)
        {
            mission_suport_.Delete();
        }

        call_heli_mode = call_mode;
        // Turning heli on clears the quiet flag and shows rendezvous and landing zones with the
        // kLanding camera mask.
        if (call_heli_mode)
        {
            icon_manager.BuddyLayerFullTimeActive( false );
            call_quiet_mode = false;
            
            icon_manager.SnipePointActive(false);
            icon_manager.RendezvousPointActive(true);
            icon_manager.LandingZoneActive(true);
            view_manager_.ChangeCameraMaskType(CameraMaskType.kLanding);
        }
        else
        {
            icon_manager.LandingZoneActive(false);
            view_manager_.ChangeCameraMaskType(CameraMaskType.kNon);
        }

        if ( null != call_heli_mode_change_ )
        {
            call_heli_mode_change_( call_heli_mode );
        }
    }
    /// <summary>
    /// Cancels a pending delayed switch to kNon before queuing the new area; both coroutines are
    /// started and stopped by name, which Unity requires for StopCoroutine by string to work.
    /// </summary>
    public void ChangeMapArea( MapAreaType area )
    {
        StopCoroutine("FadeInWaitCoroutine");
        StartCoroutine("ChangeAreaCoroutineWait", area);
    }

    /// <summary>
    /// Sets the map type explicitly; kAreat and kDeath record the type even with no area loaded,
    /// and ChangeAreaCoroutine starts their heat map load once an area is entered.
    /// </summary>
    public void ChangeMapType( RadarMapType change_map )
    {
        switch (change_map)
        {
            case RadarMapType.kNormal:
                heat_map_.gameObject.SetActive(false);
                current_map_type    = (int)RadarMapType.kNormal;
                if ( (MapAreaType.kNon != current_area_type) && ( map_pool_.MapType != MapType.kHeight ) )
                {
                    map_pool_.ChangeMapType(MapType.kHeight);
                }
                // current_map_type was just set to kNormal, so this always passes false.
                icon_manager.SetRouteMaterialPhoto(current_map_type == (int)RadarMapType.kPhoto);
                break;

            case RadarMapType.kAreat:
                current_map_type = (int)RadarMapType.kAreat;
                if (MapAreaType.kNon != current_area_type)
                {
                    if (map_pool_.MapType != MapType.kHeight)
                    {
                        map_pool_.ChangeMapType(MapType.kHeight);
                    }
                    IndicatorOn();
                    heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.alert);
                }
                break;

            case RadarMapType.kDeath:
                current_map_type = (int)RadarMapType.kDeath;
                if (MapAreaType.kNon != current_area_type)
                {
                    if (map_pool_.MapType != MapType.kHeight)
                    {
                        map_pool_.ChangeMapType(MapType.kHeight);
                    }
                    IndicatorOn();
                    heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.death);
                }
                break;

            case RadarMapType.kPhoto:
                heat_map_.gameObject.SetActive(false);
                // When photo maps are disabled in settings the request is ignored and the current
                // type stays, but listeners are still notified below.
                if (map_photo_load_)
                {
                    current_map_type    = (int)RadarMapType.kPhoto;
                    if ((MapAreaType.kNon != current_area_type) && ( map_pool_.MapType != 0 ) )
                    {
                        map_pool_.ChangeMapType(MapType.kPhoto);
                    }
                    icon_manager.SetRouteMaterialPhoto( true );
                }
                break;
        }

        if ( null != map_type_change_ )
        {
            map_type_change_((RadarMapType)current_map_type);
        }

    }

    /// <summary>
    /// Cycles to the next map type, wrapping at kMax; if the next value is kPhoto and photo maps
    /// are disabled, it falls back to kNormal.
    /// </summary>
    public void ChangeMapType()
    {
        current_map_type++;
        if (current_map_type == (int)RadarMapType.kMax)
        {
            current_map_type = (int)RadarMapType.kNormal;
        }
        else if (current_map_type == (int)RadarMapType.kPhoto)
        {
            if ( !map_photo_load_ )
            {
                current_map_type = (int)RadarMapType.kNormal;
            }
        }

        // With no area loaded only the stored type changes; the matching visuals are applied when
        // ChangeAreaCoroutine next runs.
        if (MapAreaType.kNon != current_area_type)
        {
            switch ((RadarMapType)current_map_type)
            {
                case RadarMapType.kNormal:
                    heat_map_.gameObject.SetActive(false);
                    if ( map_pool_.MapType != MapType.kHeight )
                    {
                        map_pool_.ChangeMapType(MapType.kHeight);
                    }
                    icon_manager.SetRouteMaterialPhoto( false );
                    break;

                case RadarMapType.kAreat:
                    IndicatorOn();
                    heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.alert);
                    break;

                case RadarMapType.kDeath:
                    IndicatorOn();
                    heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.death);
                    break;

                case RadarMapType.kPhoto:
                    heat_map_.gameObject.SetActive(false);
                    map_pool_.ChangeMapType(MapType.kPhoto);
                    icon_manager.SetRouteMaterialPhoto( true );
                    break;
            }
        }

        if ( null != map_type_change_ )
        {
            map_type_change_((RadarMapType)current_map_type);
        }

    }

    /// <summary>
    /// Maps the trail rank to a depth per area: in kAfgh rank 5 or more gives kC, 3 or 4 gives kB,
    /// below gives kA; in kMafr the limits are 7 and 5. For example rank 4 gives kB in kAfgh but kA
    /// in kMafr; any other area returns the stored depth.
    /// </summary>
    public AnimalTrailDepth GetAnimalTrailDepth()
    {
        if ( MapAreaType.kAfgh == current_area_type )
        {
            if (animal_trail_rank_ >= 5)
            {
                return AnimalTrailDepth.kC;
            }
            else if (animal_trail_rank_ >= 3)
            {
                return AnimalTrailDepth.kB;
            }

            return AnimalTrailDepth.kA;
        }
        else if (MapAreaType.kMafr == current_area_type)
        {
            if (animal_trail_rank_ >= 7)
            {
                return AnimalTrailDepth.kC;
            }
            else if (animal_trail_rank_ >= 5)
            {
                return animal_trail_depth_ = AnimalTrailDepth.kB;
            }
            return AnimalTrailDepth.kA;
        }

        return animal_trail_depth_;
    }

    /// <summary>
    /// Filled in Awake with one status object per MapAreaType value.
    /// </summary>
    List<AreaStatus> area_status_list=new List<AreaStatus>();

    public void ChangeQualityType(MapQualityType quality)
    {
        map_pool_.ChangeMapQuality(quality);
    }

    /// <summary>
    /// Clears building icons with a null update, then reads the area's JSON array of base entries
    /// and passes each dictionary to the icon manager; areas other than kAfgh and kMafr end up with
    /// no buildings.
    /// </summary>
    void BuildingLoad(MapAreaType area)
    {
        TextAsset building_file = null;
        icon_manager.BuildIconUpdate(null);
        if (area == MapAreaType.kAfgh)
        {
            building_file = Instantiate(Resources.Load("MapBaseData/afgh_data")) as TextAsset;
        }
        else if (area == MapAreaType.kMafr)
        {
            building_file = Instantiate(Resources.Load("MapBaseData/mafr_data")) as TextAsset;
        }

        if (null != building_file)
        {
            IList MasterIconListPanel = (IList)Json.Deserialize(building_file.text);
            foreach (IDictionary base_Info in MasterIconListPanel)
            {
                icon_manager.BuildIconUpdate(base_Info);
            }
        }
    }

    public void ChangeMapPosition(Vector3 move_pos)
    {
        map_pool_.ChangeMapPosition(move_pos);
    }

    public void PlayerChaseChange(bool chase)
    {
        if (null != player_chase_change_ )
        {
            player_chase_change_(chase);
        }
    }


    public void MapViewChange(bool view_)
    {
        if (null != map_view_change_)
        {
            map_view_change_(view_);
        }
    }

    /// <summary>
    /// The agree callback ignores the bool it receives and always asks the companion to disconnect.
    /// </summary>
    public void InvalidDataError()
    {
        DialogManager dialog = Common.Instance().GetManager<DialogManager>();
        dialog.action_agree = delegate (bool agreed)
        {
            companion_manager .GetCompanion.RequestDisconnect(true);
        };
        dialog.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA);
    }

    /// <summary>
    /// Commands arriving while the map is fading are dropped, not queued.
    /// </summary>
    public void MapIconUpdate(string cmd, IDictionary JSON)
    {
        if ( !map_fade_.is_fade )
        {
            StartCoroutine(RadarSystemUpdate(cmd, JSON));
        }
    }

    /// <summary>
    /// Started when a mission flag carries kFadeOut; unless ChangeMisson or ChangeMapArea stops it
    /// first, the map switches to kNon after 1.5 seconds.
    /// </summary>
    IEnumerator FadeInWaitCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        ChangeMapArea( MapAreaType.kNon );
    }

    /// <summary>
    /// Waits until no map loading is in progress, then returns without change if the map pool is
    /// mid-change or the area is already current, so repeated requests for the same area do
    /// nothing.
    /// </summary>
    IEnumerator ChangeAreaCoroutineWait(MapAreaType area)
    {
        while (MapLoadingControlHigh.MapLoading)
        {
            yield return null;
        }


        if (map_pool_.isMapChange)
        {
            yield break;
        }

        if (current_area_type == area)
        {
            yield break;
        }


        // Mission support state belongs to the old area, so it is cleared before fading out.
        if (mission_suport_.Active)
        {
            mission_suport_.Delete();
        }


        map_fade_.FadeOut();

        // Recorded before the fade completes, so a second request for the same area during the
        // fade returns early above.
        current_area_type = area;

        // Waits one frame before polling is_busy, then until the fade-out is no longer busy.
        yield return null;

        while (map_fade_.is_busy)
        {
            yield return null;
        }

        StartCoroutine(ChangeAreaCoroutine(area));

    }

    /// <summary>
    /// Rebuilds everything tied to an area, then waits for the map pool and map loading to finish
    /// before zooming, fading in and sending requests.
    /// </summary>
    IEnumerator ChangeAreaCoroutine( MapAreaType area )
	{
        // camera_reset_ is set only when the new real area differs from the last one: kAfgh to
        // kNon to kAfgh keeps the camera, while kAfgh to kNon to kMafr resets it.
        if (MapAreaType.kNon != current_area_type)
        {
            if (current_area_type != active_area_type)
            {
                camera_reset_ = true;
            }
            active_area_type = current_area_type;
        }


        desc_manager.Delete();

        map_area_manager_.AllAreaReset();

        // Camera movement is locked while the area is rebuilt.
        move_camera_system_.CameraMoveRock = true;
        dd_logo_.SetActive( false );
        CameraMaskType set_camera = CameraMaskType.kNon;
        switch (current_area_type)
        {
            case MapAreaType.kAfgh:
                current_location = (long)LocationId.AFGH;
                info_ctrl_.SetArea(LocationId.AFGH);
                break;

            case MapAreaType.kMafr:
                current_location = (long)LocationId.MAFR;
                info_ctrl_.SetArea(LocationId.MAFR);
                break;

            case MapAreaType.kMyBase:
                current_location = (long)LocationId.MTBS;
                info_ctrl_.SetArea(LocationId.MTBS);
                break;

            // kNon and any other area show the logo and the kDemo camera mask; no location is
            // stored for them.
            default:
                info_ctrl_.SetArea(LocationId.INIT);
                set_camera = CameraMaskType.kDemo;
                dd_logo_.SetActive( true );
                break;
        }
        view_manager_ .ChangeCameraMaskType(set_camera);


        // Trail depth is cached here so RadarSystemUpdate can tell later whether a new rank moves
        // it into another band.
        animal_trail_depth_ = GetAnimalTrailDepth();
        heat_map_.SetHeatMapAreaSize(area_status_list[(int)current_area_type].GetMapSize());
        heat_map_.gameObject.SetActive(false);
        if (MapAreaType.kNon != current_area_type)
        {
            if (GetMapType == RadarMapType.kAreat)
            {
                heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.alert);
            }
            else if (GetMapType == RadarMapType.kDeath)
            {
                heat_map_.StartHeatMapTextureLoad(companion_manager.GetMissionInfo, HeatMapType.death);
            }
        }
        else
        {
            heat_map_.gameObject.SetActive(false);
        }

        // Consumes the reset flag from a mission change or area change; it is cleared two lines
        // below so the next area switch starts without a reset.
        move_camera_system_.CameraLiset( camera_reset_ );
        icon_manager.SetAreaRatate(area_status_list[(int)current_area_type].GetMapNorthTopRotate());
        BuildingLoad( current_area_type );

        camera_reset_ = false;
		map_pool_.ChangeMapArea();
        while (map_pool_.isMapChange || MapLoadingControlHigh.MapLoading)
        {
            yield return null;
        }
        
        // Zoom magnification is -1440 divided by the zoom value times 42; a zoom of 4 gives -360 *
        // 42 = -15120. The division is in float, so a zoom of 0 yields negative infinity.
        move_camera_system_.SetCameraZoomMagnification(-1440.0f / companion_manager.GetOtherInfo.zoom_ * 42);

        map_fade_.FadeIn();
        if (MapAreaType.kNon != current_area_type)
        {
            // SendRequests runs one second after fade-in, and only for real areas.
            yield return new WaitForSeconds(1.0f);
            send_json_manager_.SendRequests();
        }
	}

    /// <summary>
    /// Routes one companion command; a null payload is ignored.
    /// </summary>
    IEnumerator RadarSystemUpdate(string cmd, IDictionary command)
    {
        if ( null == command )
        {
            yield break;
        }
        switch (cmd)
        {
            case "MISSION_AREA":
                {
                    // Passes only when every flag bit other than kMissinFailed is clear: flag 2
                    // passes, flag 3 (kDemo with kMissinFailed) gives 1 and fails, and the initial
                    // -1 gives -3 and fails.
                    if ((current_game_flag&(~((int)MissionFlag.kMissinFailed)))==(int)MissionFlag.kNon)
                    {
                        map_area_manager_.MissionAreaUpdata(command);
                    }
                }
                break;

            case "SAFETY_AREA":
                {
                    if ((current_game_flag & (~((int)MissionFlag.kMissinFailed))) == (int)MissionFlag.kNon)
                    {
                        map_area_manager_.SafeAreaUpdata(command);
                    }
                }
                break;

            case "SPY_MISSION_INFO_COLLECTING":
                {
                    if (null != command["r"])
                    {
                        // Integer values from the JSON parser arrive boxed as long, so they are
                        // unboxed as long before narrowing to int.
                        int cmd_rank = (int)((long)command["r"]);
                        if (animal_trail_rank_ != cmd_rank)
                        {
                            animal_trail_rank_ = cmd_rank;
                            {
                                // The new rank is saved at once so Start restores it on the next
                                // run.
                                TPPSetting setting = Common.Instance().setting;
                                setting.animal_trail_rank_ = animal_trail_rank_;
                                setting.Save();
                            }
                            // Only when the rank moves into another depth band and the height map
                            // is showing is ChangeMapType called again with the same kHeight type.
                            if (animal_trail_depth_ != GetAnimalTrailDepth())
                            {
                                if (map_pool_.MapType == MapType.kHeight)
                                {
                                    map_pool_.ChangeMapType(MapType.kHeight);
                                }
                            }
                        }
                    }
                }
                break;

            // All other commands go to the icon manager, but only while a real area is shown.
            default:
                {
                    if (current_area_type != MapAreaType.kNon)
                    {
                        icon_manager.IconsUpdate(cmd, command);
                    }
                }
                    yield break;
        }
    }

    /// <summary>
    /// A heli call is available when action menu entry 4 is on and the landing zone is active; a
    /// quiet call is available when entry 2 or 3 is on. Modes that are no longer available are
    /// switched off, and an active quiet mode refreshes its snipe points and camera mask.
    /// </summary>
    private void MapActioMenuUpdate(MapActionMenuInfo info_)
    {
        bool heli_active_ = info_.action_menu_active_[4]
                            && GetIconManager.GetLandingZoneActive;
        
        bool quiet_active_ = info_.action_menu_active_[2]
                            || info_.action_menu_active_[3];

        if ( !heli_active_ && GetCallHeliMode)
        {
            ChangeHeliMode(false);
        }
        if (GetCallQuietMode)
        {
            if (!quiet_active_)
            {
                ChangeQuietMode(false);
            }
            else
            {
                icon_manager.SnipePointActive(info_.action_menu_active_[3]);


                if (!info_.action_menu_active_[2])
                {
                    view_manager_.ChangeCameraMaskType(CameraMaskType.kSnipe);
                }
                else
                {
                    view_manager_.ChangeCameraMaskType(CameraMaskType.kQuiet);
                }
            }
        }

        if ( null != heli_and_quiet_active_change_ )
        {
            heli_and_quiet_active_change_(heli_active_, quiet_active_);
        }
    }

    private void OtherInfo(OtherInfo info)
    {

        // Float comparison against the cached value avoids recomputing the zoom on every info
        // update; the formula matches ChangeAreaCoroutine's.
        if ( current_info_zoom != info.zoom_ )
        {
            current_info_zoom = info.zoom_;
            move_camera_system_.SetCameraZoomMagnification(-1440.0f / current_info_zoom * 42);
        }
        
        int mission_time = info.msnTime_;
        // Seconds are turned into whole minutes by integer division: 125 gives 2.
        info_ctrl_.SetTime( mission_time/60 );

        int player_time = info.time;
        // A player time of zero or less stops the time display from updating and shows 0.
        if ( 0 < player_time )
        {
            player_info_.SetTimeUpdate( true );

            player_info_.Time = player_time / 60;
        }
        else
        {
            player_info_.SetTimeUpdate( false );
            player_info_.Time = 0;
        }
        player_info_.RefreshTime();

    }
    private void OtherInfo2(OtherInfo2 info)
    {
        player_info_.Gmp = info.Gmp_;
        player_info_.Heroizm = info.Heroizm_;
        player_info_.Heroic = info.Heroic_;
        player_info_.Fulton = info.Fulton_;

        player_info_.RefreshGmp();
        player_info_.RefreshHeroism();
        player_info_.RefreshFulton();

        icon_manager.OkbSetActive(info.isOkbBlock);
    }


    /// <summary>
    /// Refreshes mother base parameters only while kMyBase is shown; the JSON string is not read
    /// here.
    /// </summary>
    void MbStage(string json)
    {
        if (MapAreaType.kMyBase == current_area_type)
        {
            map_pool_.UpdateMatherBaseParam();
        }
    }

    /// <summary>
    /// Bit flags combined in the mission game flag: kDemo is 1, kMissinFailed 2, kResult 4 and
    /// kFadeOut 8, so 5 means kDemo plus kResult.
    /// </summary>
    enum MissionFlag
    {
        kNon = 0,
        kDemo = 1 << 0,
        kMissinFailed = 1 << 1,
        kResult = 1 << 2,
        kFadeOut = 1 << 3
    }

    /// <summary>
    /// Loads mission and safety area shapes for a mission from one shared JSON resource keyed by
    /// mission id as text; a missing mission entry or a missing key sets that area to null.
    /// </summary>
    void AreaDataLoad(int mission_id)
    {
        TextAsset building_file = null;
        map_area_manager_.AllAreaReset();

        building_file = Instantiate(Resources.Load("MissionAreaData/mission_area_data")) as TextAsset;

        // Ids from 11000 to 11999 share data with the id 1000 lower: 11043 looks up 10043.
        if ((11000 <= mission_id) && (mission_id < 12000))
        {
            mission_id = mission_id - 1000;
        }

        if (null != building_file)
        {
            IDictionary mission_store = (IDictionary)Json.Deserialize(building_file.text);

            if (null != mission_store[mission_id.ToString()])
            {
                IDictionary data = (IDictionary)mission_store[mission_id.ToString()];

                if (null != data["missionArea2"])
                {
                    map_area_manager_.MissionAreaDataSet((IDictionary)data["missionArea2"]);
                }
                else
                {
                    map_area_manager_.MissionAreaDataSet(null);
                }

                if (null != data["safetyArea2"])
                {
                    map_area_manager_.SafeAreaDataSet((IDictionary)data["safetyArea2"]);
                }
                else
                {
                    map_area_manager_.SafeAreaDataSet(null);
                }
            }
            else
            {
                map_area_manager_.MissionAreaDataSet(null);
                map_area_manager_.SafeAreaDataSet(null);
            }
        }
    }

    /// <summary>
    /// Handles each mission info update: language, mission data, mission text window and heat map
    /// are refreshed first, then area and call mode changes run only when the game flag or location
    /// differ from the last applied values.
    /// </summary>
    void ChangeMisson(MissionInfo info)
    {

        int location = info.location_;

        MGGZ_LANG lang = (MGGZ_LANG)info.langage_;
        text_manager_.SetLanguage(ToSystemLanguageInt.MgsLangToSystemLangInt(lang));

        {
            // A new mission reloads its area shapes and marks the camera for reset on the next
            // area change.
            if (mission != info.mission_)
            {
                camera_reset_ = true;
                mission = info.mission_;
                AreaDataLoad(mission);
            }
        }

        if (info.sub_!=null)
        {
            info_ctrl_.MissionWindowActive(true);
            info_ctrl_.SetText(info.main_);
            info_ctrl_.SetSubText(info.sub_);
        }
        else
        {
            info_ctrl_.MissionWindowActive(false);
        }


        // The heat map is reloaded when it shows another mission or is hidden, and only in the
        // kAreat or kDeath map types.
        if (heat_map_.Mission != info.mission_ || !heat_map_.gameObject.activeSelf)
        {
            if (GetMapType == RadarMapType.kAreat)
            {
                heat_map_.StartHeatMapTextureLoad(info, HeatMapType.alert);
            }
            else if (GetMapType == RadarMapType.kDeath)
            {
                heat_map_.StartHeatMapTextureLoad(info, HeatMapType.death);
            }
        }
        int game_flag_ = info.game_flag_;
        if ( current_game_flag != game_flag_ || current_location != location )
        {
            // Any flag or location change cancels active heli and quiet calls before the area is
            // re-evaluated.
            if ( call_heli_mode )
            {
                ChangeHeliMode(false);
            }
            if ( call_quiet_mode )
            {
                ChangeQuietMode( false );
            }
            if (((int)MissionFlag.kFadeOut & game_flag_) != (int)MissionFlag.kNon)
            {
                StartCoroutine("FadeInWaitCoroutine");
            }
            else
            {
                // Without kFadeOut, any pending delayed switch to kNon is cancelled.
                StopCoroutine("FadeInWaitCoroutine");
                if (((int)MissionFlag.kMissinFailed & game_flag_ )!= (int)MissionFlag.kNon)
                {
                    icon_manager.PlayerDead();
                }
                // && binds tighter than ||, so this is true for a mission id from 40000 to 49999,
                // or for any flag with kResult set; both clear the map to kNon.
                if ((50000 > mission) && (mission >= 40000) || (((int)MissionFlag.kResult & game_flag_) != (int)MissionFlag.kNon))
                {
                    ChangeMapArea(MapAreaType.kNon);
                }
                else
                {
                    // Outside the cleared cases, kDemo hides the main icon camera and its absence
                    // shows it again.
                    if (((int)MissionFlag.kDemo & game_flag_) != (int)MissionFlag.kNon)
                    {
                        move_camera_system_.GetViewManager.main_icon_camera_.enabled = false;
                    }
                    else
                    {
                        move_camera_system_.GetViewManager.main_icon_camera_.enabled = true;
                    }

                    switch ((LocationId)location)
                    {
                        case LocationId.AFGH:
                            ChangeMapArea(MapAreaType.kAfgh);
                            break;
                        case LocationId.MAFR:
                            ChangeMapArea(MapAreaType.kMafr);
                            break;
                        case LocationId.MTBS:
                            ChangeMapArea(MapAreaType.kMyBase);
                            break;
                        default:
                            ChangeMapArea(MapAreaType.kNon);
                            // Locations 30 and 55 have no map but still name CYPR in the mission
                            // info panel.
                            if ( location == 30 || location == 55 )
                            {
                                info_ctrl_.SetArea(LocationId.CYPR);
                            }
                            break;
                    }

                }
            }
            // Stored last so the comparison above sees the previous values.
            current_location = location;
            current_game_flag = game_flag_;
        }
    }
    /// <summary>
    /// Awake runs before Start, so the status list exists when Start sizes the heat map from it.
    /// </summary>
    void Awake()
    {
        offlined_delta = 0;
        area_status_list.Add(new QubaAreaStatuss());
        area_status_list.Add(new AfghAreaStatus());
        area_status_list.Add(new MafrAreaStatus());
        area_status_list.Add(new FlykAreaStatus());
        area_status_list.Add(new MyBaseAreaStatuss());
        area_status_list.Add(new NonAreaStatuss());
    }

    /// <summary>
    /// Removes every handler Start added, so a disabled radar no longer receives companion updates.
    /// </summary>
    void OnDisable()
    {
        offlined_delta = 0;
        companion_manager.OnUpdateIcon        -= MapIconUpdate;
        companion_manager.OnUpdateMissionInfo -= ChangeMisson;
        companion_manager.OnUpdateOtherInfo   -= OtherInfo;
        companion_manager.OnUpdateOtherInfo2  -= OtherInfo2;
        
        companion_manager.OnUpdateMatherBase  -= MbStage;

        companion_manager.OnUpdateMapActionMenuInfo -= MapActioMenuUpdate;

        if ( indicator_on )
        {
            indicator_on = false;
            indicator_.IndicatorActive(false);
        }
    }

    private void Start ()
    {
        offlined_delta = 0;
		name = "RadarSystem";
        Common common = Common.Instance();
            // Combines the two icon layers into one mask.
            IconLayerMask |= ( 1 << LayerMask.NameToLayer( "MapIcon" ) );
            IconLayerMask |= ( 1 << LayerMask.NameToLayer( "MapIconFullTimeActive" ) );

            transform.position    = Vector3.zero;

        companion_manager = common.GetManager<CompanionManager>();
        indicator_        = common.GetManager<IndicatorManager>();

        companion_manager.OnUpdateIcon        += MapIconUpdate;
        companion_manager.OnUpdateMissionInfo += ChangeMisson;
        companion_manager.OnUpdateOtherInfo   += OtherInfo;
        companion_manager.OnUpdateOtherInfo2  += OtherInfo2;

        companion_manager.OnUpdateMatherBase  += MbStage;

        // Registers this instance with the companion object.
        companion_manager.GetCompanion.SetRadarSystem = this;

        companion_manager.OnUpdateMapActionMenuInfo += MapActioMenuUpdate;
        
        // Applies the current action menu state once; both call modes are still false here, so
        // neither ChangeHeliMode nor ChangeQuietMode runs and only the availability callback fires
        // if set.
        MapActioMenuUpdate( companion_manager.GetMapActionMenuInfo );

        info_ctrl_ = GameObject.Find("MissionInfoController").GetComponent<MissionInfoController>();
        info_ctrl_.MissionWindowActive(false);

        TPPSetting setting = common.setting;
        map_high_load_     = ( 2 == setting.map_ );
        map_photo_load_    = setting.map_photo_;
        animal_trail_rank_ = setting.animal_trail_rank_;
        text_manager_      = common.GetManager<TextManager>();

        // The camera system is initialised before the icon manager, which receives it, and
        // SendJsonManager is built before mission support, which receives it.
        move_camera_system_.Init(icon_manager);

        icon_manager.Init(move_camera_system_, text_manager_);

        send_json_manager_ = new SendJsonManager(icon_manager, companion_manager.GetCompanion);

        mission_suport_    .Init(this, send_json_manager_ );
        view_manager_      = move_camera_system_.GetComponent<CameraViewManager>();

        // current_area_type is still kNon here, so the heat map is sized from that area's status.
        heat_map_.SetHeatMapAreaSize(area_status_list[(int)current_area_type].GetMapSize());
        player_info_ = GameObject.Find("PlayerInfo").GetComponent<PlayerInfo>();


        // Measured once from the main camera, so the indicator position does not follow later
        // camera moves.
        indicator_pos = Camera.main.WorldToViewportPoint( GameObject.Find("Blue_Line").transform.position );

        // Applies the companion's current info so the display is filled without waiting for the
        // next update events.
        OtherInfo( companion_manager.GetOtherInfo );
        OtherInfo2( companion_manager.GetOtherInfo2 );
        MbStage( companion_manager.GetMatherBaseJson );
    }

    void Update()
    {

        if (debug_json)
        {
            debug_json = false;
            TextAsset json_data = Instantiate(Resources.Load("debug_test_0")) as TextAsset;
            companion_manager = Common.Instance().GetManager<CompanionManager>();
            companion_manager.Deserializing(json_data.text);
        }

        // The indicator stays on only while map loading or heat map loading is in progress.
        if (indicator_on && !MapLoadingControlHigh.MapLoading && !heat_map_.isLoading )
        {
            indicator_on = false;
            indicator_.IndicatorActive(false);
        }
    }

}
