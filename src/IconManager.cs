/*
 * Keeps the map's icon GameObjects in step with keyed data commands. IconsUpdate routes each
 * command string to a per-category update. Most updates follow the same cycle: every icon in the
 * category's list is marked inactive, each incoming entry either moves the icon whose id or number
 * matches it or spawns a new one from the spawn pool, and icons left inactive are then despawned.
 * Awake registers every category list with its own parent transform and, for most lists, with the
 * billboard list. Init must run before any update, because it fetches the pool, the position
 * converter and the camera and text managers. The current billboard angles and camera zoom scale
 * are stored here and applied to every icon created later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconManager : MonoBehaviour
{
	/// <summary>
	/// Separates a name key from the id or number in icon and collider names. For example,
	/// "marker_info_enemy" and id "12" give "marker_info_enemy:12".
	/// </summary>
	public const string SplitString = ":";			//文字列の区切り文字
	[SerializeField] private MapMeshManager route_manager_;					//ルート表示
	MoveCameraSystem meve_camera_;
	PathologicalGames.SpawnPool map_Pool;
	TextManager text_manager_;
	public static float Reduced_Scale = 800;							//マップ縮小割合
	PositionConverter position_converter_;
	ListConector list_conector_;
	IntelligenceCirclManager inteligence_circl_manager_;

	[SerializeField]
	private GameObject Icon_;
	[SerializeField]
	private GameObject Player_Icon_;
	[SerializeField]
	private GameObject Marker_Icon_;
	[SerializeField]
	private GameObject LastDead_;
	[SerializeField]
	private GameObject Landing_Zone_;
	[SerializeField]
	private GameObject Building;
	[SerializeField]
	private GameObject Collection_System_;
	[SerializeField]
	private Transform icon_zero_point;
	[SerializeField]
	private float icon_scale = 1.0f;	//複数生成する際の基準
	[SerializeField]
	private FootPrintView _FootPrintView;

	[SerializeField]
	private GameObject LastKnown_;
	/// <summary>
	/// Returns the live marker list held by this manager, so callers see later additions and
	/// removals.
	/// </summary>
	public List<MarkerIconControl> GetMarkerList {get {return marker_list_;}}
	public List<BuildIconControl> GetBuildList {get {return building_list_;}}
	/// <summary>
	/// Reports false whenever no player icon is spawned, as well as when the spawned icon is
	/// inactive.
	/// </summary>
	public bool GetPlayerActibeSelf { get { return ( player_obj ) ? player_obj.activeSelf : false; } }
	public Vector3 GetPlayerPosition
	{
		get
		{
			// With no player icon this returns Vector3.zero, which a caller cannot tell apart from
			// a real position at the origin.
			if ( player_ctrl != null )
			{
				return player_ctrl.PlayerLastPosition;
			}
			else
			{
				return Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Gets the get landing zone active.
	/// LandingZoneの存在チェックフラグ取得関数
	/// 地形調整の為に、LZに制御を渡しているか取得する。
	/// </summary>
	/// <value>The get landing zone active.</value>
	public bool GetLandingZoneActive { get { return landing_zone_list_.Count > 0; } }
	/// <summary>
	/// Returns the live list that DescriptionListSet fills and that the DESCRIPTION command clears.
	/// </summary>
	public List<DescriptionList> GetDescriptionList { get { return description_list_; } }
	PlayerIconControl player_ctrl;
	GameObject player_obj;

	LastDeadIconControl last_dead_ctrl;

	/// <summary>
	/// Positions the convert to string.
	/// Vector3をマップ表示の位置に変換して、文字列で返す。
	/// </summary>
	/// <returns>The convert to string.</returns>
	/// <param name="position">Position.</param>
	public string PositionConvertToString(Vector3 position)
	{
		// The Vector3 is passed to the converter as-is, so it must already be local to the map's
		// icon frame.
		return position_converter_.PositionConvert(position);
	}

	/// <summary>
	/// Adds the base.
	/// ワールド座標を、マップ表示に合わせて変換して、文字列で返す。
	/// </summary>
	/// <returns>The base.</returns>
	/// <param name="position">Position.</param>
	public string WorldPositionConvertToString(Vector3 position)
	{
		// The world position is first brought into icon_zero_point's local frame, so it gets the
		// same conversion as an icon's local position.
		return position_converter_.PositionConvert(icon_zero_point.InverseTransformPoint(position));
	}

	/// <summary>
	/// Landings the zone active.
	/// LandingZoneレイヤーのオンオフ切り替え
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void LandingZoneActive(bool active)
	{
		// The player icon's collider is turned off exactly while the landing zone layer is shown
		// and back on when the layer is hidden.
		if ( player_obj != null )
		{
			player_obj.collider.enabled = ! active;
		}
		// This indexing needs Awake to have registered landing_zone_list_; otherwise it throws
		// KeyNotFoundException.
		zero_points_dic[landing_zone_list_].gameObject.SetActive(active);
	}

	public void RendezvousPointActive( bool active)
	{
		// The rendezvous parent lives in the marker dictionary because rendezvous icons are
		// MarkerIconControls. Unlike the landing zone and snipe toggles, this one leaves the
		// player collider alone.
		zero_points_dic_marker[rendezvous_list_].gameObject.SetActive(active);
	}
	public void SnipePointActive(bool active)
	{
		if ( player_obj != null )
		{
			// Same collider rule as LandingZoneActive: the player icon can't be hit while snipe
			// points are shown.
			player_obj.collider.enabled = ! active;
		}
		zero_points_dic[snipe_point_list_].gameObject.SetActive(active);
	}

	/// <summary>
	/// Buddies the layer full time active.
	/// バディアイコンを常時表示するか
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void BuddyLayerFullTimeActive(bool active)
	{
		// Only buddy_list_ icons are moved between layers; buddy destination icons keep whatever
		// layer they already have.
		int layer;
		if(active){
			layer = LayerMask.NameToLayer("MapIconFullTimeActive");
		}else{
			layer = LayerMask.NameToLayer("MapIcon");
		}
		foreach(var icon in buddy_list_){
			icon.SetLayer(layer);
		}
	}

	/// <summary>
	/// Sets if route is photo mt.
	/// ルート線の選択関数。
	/// </summary>
	/// <param name="is_photo">If set to <c>true</c> is photo.</param>
	public void SetRouteMaterialPhoto(bool is_photo)
	{
		route_manager_.SetRouteMaterialPhoto( is_photo );
	}

	/// <summary>
	/// Sets the area ratate.
	/// エリア一つのローテート値保存
	/// </summary>
	/// <param name="rot">Rot.</param>
	public void SetAreaRatate(float rot)
	{
		// All icons are cleared before the rotation changes, so none stays placed with the old
		// rotation. The next updates re-place them through the converter using the new value.
		IconControlInitialization();
		position_converter_.IconAdjustRotate = rot;
	}

	/// <summary>
	/// Icons the control initialization.
	/// アイコンのリセット
	/// </summary>
	public void IconControlInitialization()
	{
		// Empties every registered icon list and marker list back into the pool. Buildings in
		// building_list_ and the description entries are left as they are.
		foreach(List<IconControl> list_ in all_Icon_List)
		{
			ListClear(list_);
		}
		foreach(List<MarkerIconControl> list_ in all_marker_Icon_List)
		{
			ListClear(list_);
		}
		ListClear(collection_system_list_);
		// The last-known marker is a fixed scene object, not a pooled one, so it is only hidden
		// here.
		LastKnown_.SetActive(false);
		if (last_dead_ctrl != null)
		{
			// The fade flags are cleared before despawning, so a later respawn of this pooled
			// object does not start out fading.
			last_dead_ctrl.FadeStart = false;
			last_dead_ctrl.FadeActive = false;
			map_Pool.Despawn(last_dead_ctrl.tf_);
			last_dead_ctrl = null;
		}
		// player_ctrl is cleared first; the despawn below goes through player_obj, which is
		// cleared after it.
		player_ctrl = null;
		if ( player_obj != null )
		{
			map_Pool.Despawn( player_obj.transform );
			player_obj = null;
		}
		// Routes, intelligence circles and footprints are owned by other components, so each is
		// asked to reset itself.
		route_manager_.RouteCrear();
		inteligence_circl_manager_.IntelligenceCirclCrear();
		_FootPrintView.Reset();
	}

	/// <summary>
	/// Iconns the scale set.
	/// アイコンのスケールを設定
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void IconnScaleSet(float scale)
	{
		// Unlike the creation paths, which fix z at 1, this applies the scale to all three axes.
		// With icon_scale 1.0 and scale 0.5 every icon becomes (0.5, 0.5, 0.5).
		Vector3 set_scale = new Vector3(icon_scale * scale, icon_scale * scale, icon_scale * scale);
		foreach(List<IconControl> list_ in all_Icon_List)
		{
			foreach(IconControl icon_ in list_)
			{
				icon_.ScaleSet(set_scale);
			}
		}
		foreach(List<MarkerIconControl> list_ in all_marker_Icon_List)
		{
			foreach(MarkerIconControl icon_ in list_)
			{
				// Marker icons take the scale through SetTargetScale rather than ScaleSet.
				icon_.SetTargetScale(set_scale);
			}
		}
		foreach(BuildIconControl icon_ in building_list_)
		{
			icon_.ScaleSet(set_scale);
		}
		// The intelligence circles get the raw zoom scale, not multiplied by icon_scale.
		inteligence_circl_manager_.InteligenceCircleScaleSet(scale);
		if ( player_ctrl != null )
		{
			player_ctrl.SetScale(set_scale);
		}
		if (last_dead_ctrl != null)
		{
			last_dead_ctrl.tf_.localScale = set_scale;
		}
		_FootPrintView.SetScale(set_scale);
	}

	/// <summary>
	/// Last billboard angles received. They are kept so icons created later face the same way as
	/// icons rotated earlier.
	/// </summary>
	Vector3 set_angle_x = Vector3.zero;
	Vector3 set_angle_z = Vector3.zero;
	/// <summary>
	/// Icons the rotate set.
	/// アイコンをビルボードするための関数
	/// 計算した結果、IconControlsに情報を送る。
	/// </summary>
	/// <param name="angle_X">Angle x.</param>
	/// <param name="angle_z">Angle z.</param>
	public void IconRotateSet(Vector3 angle_X, Vector3 angle_z)
	{
		// The single | evaluates both comparisons but gives the same result as ||. Unity's Vector3
		// != compares approximately, so very small angle changes do not trigger a re-rotation.
		if ( angle_X != set_angle_x | angle_z != set_angle_z )
		{
			set_angle_x = angle_X;
			set_angle_z = angle_z;
			// Only runs when an angle actually changed, so repeated calls with the same angles do
			// not walk every icon list.
			IconesRotate();
		}
	}

	/// <summary>
	/// Sets the marker.
	/// priority_icon想定の、マーカー設置関数
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetMarker(Vector3 pos)
	{
	}

	List<GameObject> debug_name_list = new List<GameObject>();
	GameObject debug_parent;

	/// <summary>
	/// Icons the update.
	/// 各情報を、リストで受け取り、アイコンアップデート関数の呼び出しと役割に沿って、
	/// 関数の呼び出しや、直接アップデートを行う。
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	/// <param name="command">Command.</param>
	public void IconsUpdate(string cmd, IDictionary command)
	{
		// The "data" value follows one convention throughout: null means remove every icon of that
		// category, otherwise it holds the category's entries. Unknown command strings and "CRACK"
		// do nothing.
		switch (cmd) {
		case "PLAYER":			//プレイヤー
			PlayerIconUpdate(command);
                break;
		case "ENEMY":			//敵
				if (command["data"] == null)
				{
					ListClear(enemy_list_);
				}
				else
				{
					// Enemy data goes through the list connector first. If the connector returns
					// null, EnemyIconUpdate does nothing and the current enemy icons stay.
					EnemyIconUpdate(list_conector_.ListConection(command, ListConector.ConectionType.kEnemy));
				}
				break;
		case "HOSTAGE":		//人質
				// The third argument becomes the icon name prefix before ":" and the id. That
				// happens unless IconControlSetType reports it has named the icon itself.
				DefaultIconUpdate(command, hostage_list_, "marker_hostage", MapIconSpriteName.RadarMapIcon_Person.ToString(), IconDrowOrder.kHostage);
				break;
		case "HELI":			//ヘリ
				DefaultIconUpdate(command, heli_list_, "marker_info_heli", MapIconSpriteName.RadarMapIcon_Heli.ToString(), IconDrowOrder.kHeli);
				break;
		case "VEHICLE":		//車両
				DefaultIconUpdate(command, vehicle_list_, "marker_info_vehicle_4wd", MapIconSpriteName.RadarMapIcon_Vehicle.ToString(), IconDrowOrder.kVehicle);
				break;
		case "EMPLACEMENT":		//設置兵器
				DefaultIconUpdate(command, emplacement_list_, "EMPLACEMENT", MapIconSpriteName.RadarMapIcon_Material.ToString(), IconDrowOrder.kEmplacement);
				break;
		case "MARKER":		//マーカー
				MarkerIconUpdate(command);
				break;
		case "LASTKNOWN":		//最終地点
				LastKnownIconUpdate(command);
				break;
		case "TARGET":		//目的地
				TargetIconUpdate(command);
				break;
		case "CAMERA":		//カメラ
				DefaultIconUpdate(command, camera_list_, "marker_info_Surveillance_camera", MapIconSpriteName.RadarMapIcon_Material.ToString(), IconDrowOrder.kCamera);
				break;
		case "LASTDEAD":		//死体
				LastDeadIconUpdate(command);
				break;
		case "DESCRIPTION":		//検問
				if (command["data"] == null)
				{
					// Description entries are plain data objects, not pooled icons, so clearing
					// the list is enough.
					description_list_.Clear();
				}
				else
				{
					DescriptionListSet( list_conector_.ListConection(command, ListConector.ConectionType.kDescription) );
				}
				break;
		case "SPECIAL":		//特殊
				DefaultIconUpdate(command, special_list_, "marker_info_unknown", MapIconSpriteName.RadarMapIcon_Special.ToString(), IconDrowOrder.kSpecial);
				break;
		case "ANIMAL":			//動物
				DefaultIconUpdate(command, animal_list_, "ANIMAL", MapIconSpriteName.RadarMapIcon_Animal.ToString(), IconDrowOrder.kAnimal);
				break;
		case "CBOX":
				DefaultIconUpdate(command, cbox_list_, "marker_supply", MapIconSpriteName.RadarMapIcon_SupplyDropPoint.ToString(), IconDrowOrder.kCbox);
				break;
		case "BUDDY":
				DefaultIconUpdate(command, buddy_list_, "BUDDY", MapIconSpriteName.RadarMapIcon_Buddy.ToString(), IconDrowOrder.kBuddy);
				break;
		case "BUDDY_DESTINATION":
				// Buddy destinations use the buddy sprite but a separate list, name key and draw
				// order.
				DefaultIconUpdate(command, buddy_d_list_, "NON", MapIconSpriteName.RadarMapIcon_Buddy.ToString(), IconDrowOrder.kBuddy_destination);
				break;
		case "DECOY":
				DefaultIconUpdate(command, decoy_list_, "marker_wep_decoy", MapIconSpriteName.RadarMapIcon_Person.ToString(), IconDrowOrder.kDecoy);
				break;
		case "WALKERGEAR":
				DefaultIconUpdate(command, walkergear_list_, "marker_walker_gear", MapIconSpriteName.RadarMapIcon_Vehicle.ToString(), IconDrowOrder.kWalkerGear);
				break;
		case "COLLECTION":
				DefaultIconUpdate(command, collection_list_, "marker_keyitem", MapIconSpriteName.RadarMapIcon_Special.ToString(), IconDrowOrder.kCollection);
				break;
		case "SAHELAN":
				DefaultIconUpdate(command, sahelan_list_, "marker_ene_saherantorpsch", MapIconSpriteName.RadarMapIcon_Sahelan.ToString(), IconDrowOrder.kSahelan);
				break;
		case "UAV":
				DefaultIconUpdate(command, uav_list_, "marker_UAV", MapIconSpriteName.RadarMapIcon_Material.ToString(), IconDrowOrder.kUav);
				break;
		case "CRACK":
				break;
		case "INTELLI_FILE":
			DefaultIconUpdate(command, intelli_file_list_, "marker_information", MapIconSpriteName.RadarMapIcon_Target.ToString(), IconDrowOrder.kIntelligence);
				break;
		case "LANDING_ZONE":
				LandingZoneIconUpdate(command);
				break;
		case "CAPTURE_CAGE":
				DefaultIconUpdate(command, capture_cage_list_, "marker_wep_capture_cage", MapIconSpriteName.RadarMapIcon_CaptureCage.ToString(), IconDrowOrder.kCaptureCage);
				break;
		case "COLLECTION_SYSTEM":
				if (command["data"] == null)
				{
					ListClear(collection_system_list_);
				}
				else
				{
					CollectionSystemIconUpdate(list_conector_.ListConection(command, ListConector.ConectionType.kCollectionSystem));
				}
				break;
		case "SNIPE_POINT":
				if (command["data"] == null)
				{
					ListClear(snipe_point_list_);
				}
				else
				{
					SnipePointIconUpdate(list_conector_.ListConection(command, ListConector.ConectionType.kSnipe));
				}
				break;
		case "FOB_ENE_PLAYER":
				DefaultIconUpdate(command, fob_ene_list_, "marker_info_enemy", MapIconSpriteName.RadarMapIcon_FOB_Enemy.ToString(), IconDrowOrder.kFobEnemy);
				break;
		case "PICKABLE":
				DefaultIconUpdate(command, pickble_list_, "PIKABLE", MapIconSpriteName.RadarMapIcon_Special.ToString(), IconDrowOrder.kPickble);
				break;
		case "MB_SPOT":
				DefaultIconUpdate(command, fob_practice_list_, "mb_fob_practice", MapIconSpriteName.RadarMapIcon_Practice.ToString(), IconDrowOrder.kPractice);
				break;
		case "THROW_MARKER":
				SupplyPointIconUpdate(command);
				break;
		case "QUEST_AREA":
				QuestAreaUpdate(command);
				break;
		case "CRACK_POINT":
				// Crack points are matched by their numeric "n" field, not by "id", through the
				// serial-number path.
				SerialNumberIconUpdate(command, crack_list_, "marker_crack", MapIconSpriteName.RadarMapIcon_Crack.ToString(), IconDrowOrder.kCrack);
				break;
		case "ENEMY_ROUTE":
				// Route data is handled entirely by the route manager; no icon list here changes.
				route_manager_.EnemyRouteUpdate(command);
				break;
		case "INTELLIGENCE":
				// The converter, current zoom and billboard angles are passed so new circles are
				// placed, sized and rotated like the existing icons.
				inteligence_circl_manager_.IntelligenceCircleUpdate(command, position_converter_, meve_camera_.GetZoomScale, set_angle_x, set_angle_z);
				break;
		case "FOB_WORMHOLE":
				DefaultIconUpdate(command, worm_hole_list_, "marker_wormhole", MapIconSpriteName.RadarMapIcon_Wormhole.ToString(), IconDrowOrder.kFobWormHole);
				break;
		case "COMMON":			//特殊
				DefaultIconUpdate(command, common_list_, "COMMON", MapIconSpriteName.RadarMapIcon_Special.ToString(), IconDrowOrder.kSpecial);
				break;
		case "MINE":		//地雷
			DefaultIconUpdate(command, mine_list_, "marker_area_mine", MapIconSpriteName.RadarMapIcon_Mine.ToString(), IconDrowOrder.kMine);
			break;
		default:
				break;
		}
	}

	/// <summary>
	/// Visibility wanted for the building that Reset flags. It is remembered so that a flagged
	/// building spawned later gets the same setting.
	/// </summary>
	bool okb_ = false;
	BuildIconControl okb_zero_ctrl_;
	/// <summary>
	/// Oks the set active.
	/// Okbマーカーの表示、非表示設定
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void OkbSetActive(bool active)
	{
		okb_ = active;
		if ( okb_zero_ctrl_ != null )
		{
			// If no flagged building exists yet, only the flag is stored; BuildIconUpdate applies
			// it when one appears.
			okb_zero_ctrl_.ActiveLayer = okb_;
		}
	}
	/// <summary>
	/// Parent for building icons, created on first use. It is not in zero_points_dic, so
	/// IconControlInitialization and IconnScaleSet's list loops do not reach it; buildings have
	/// their own list and loops.
	/// </summary>
	GameObject build_icon_zeropoint_;

	/// <summary>
	/// Builds the icon update.
	/// データを受け取って、建造物アイコンのリスト作成
	/// </summary>
	/// <param name="command">Command.</param>
	public void BuildIconUpdate(IDictionary command)
	{
		// A null command clears the building set; each entry of the area's file adds its buildings.
		if ( command == null )
		{
			// The only place building_list_ is emptied. The building parent object is kept for
			// reuse.
			ListClear(building_list_);
			okb_zero_ctrl_ = null;
		}
		else
		{
			// Building entries are appended without being matched against existing buildings, so
			// they add to whatever is already listed.
			foreach (IDictionary obj in (IList)command["data"])
			{
				GameObject ins_obj = map_Pool.Spawn( Building.transform ).gameObject;
				if( build_icon_zeropoint_ == null )
				{
					build_icon_zeropoint_ = ZeroPointSet( "BUILD" );
				}

				BuildIconControl ctrl = ins_obj.GetComponent<BuildIconControl>();
				ctrl.tf_.parent = build_icon_zeropoint_.transform;

				building_list_.Add(ctrl);
				// Reset returns true for the building that becomes the visibility-controlled one.
				// If several entries return true, the last one processed wins.
				if ( ctrl.Reset(obj, position_converter_) )
				{
					okb_zero_ctrl_ = ctrl;
					okb_zero_ctrl_.ActiveLayer = okb_;
				}

				float scale = meve_camera_.GetZoomScale;
				// New buildings use the current zoom, with z fixed at 1 like the other creation
				// paths.
				Vector3 set_scale = new Vector3(icon_scale * scale, icon_scale * scale, 1.0f);
				ctrl.tf_.localScale = set_scale;
				// The current billboard angles are applied so a building added after the last
				// rotation still faces the camera like the rest.
				ctrl.SetIconRotateBase( set_angle_x, set_angle_z );
			}
		}
	}

	/// <summary>
	/// Players the dead.
	/// プレイヤー死亡時の、プレイヤー位置表示を変更する。
	/// </summary>
	public void PlayerDead()
	{
		if ( player_ctrl != null )
		{
			// Does nothing when no player icon exists.
			player_ctrl.PlayerDead();
		}
	}

	/// <summary>
	/// Players the icon update.
	/// Playerアイコンの更新
	/// </summary>
	/// <param name="command">Command.</param>
	void PlayerIconUpdate(IDictionary command)
	{
		// An entry with the same "id" and "t" as the current player icon only moves it; any other
		// entry replaces the icon. For example, with an icon of id "A" and name_Num 5, data {id
		// "A", t 5} updates the position, while {id "A", t 6} despawns the icon and spawns a fresh
		// one.
		if (command["data"] != null)
		{
			IDictionary data = (IDictionary)(command["data"]);

			long time = 0;
			// A missing "t" counts as 0, and the value must arrive as a boxed long for the cast to
			// succeed.
			if ( data["t"] != null ) { time = (long)(data["t"]);}

			if ( player_ctrl != null && (string)data["id"] == player_ctrl.player_ID && time == player_ctrl.name_Num )
			{
				player_ctrl.SetLastPlayerPosition(data, position_converter_);
			}
			else
			{
				// An entry without an "id" removes the player icon instead of creating one.
				if ( data["id"] == null )
				{
					if ( player_obj != null )
					{
						// player_obj and player_ctrl are always set and cleared together here, so
						// player_ctrl is non-null whenever player_obj is.
						map_Pool.Despawn( player_ctrl.tf_ );
						player_obj = null;
					}
					player_ctrl = null;
				}
				else
				{
					if ( player_obj != null )
					{
						map_Pool.Despawn( player_obj.transform );
					}
					// The icon is spawned from the pool under icon_zero_point, and Reset receives
					// the converter so it can place itself.
					Transform tf = map_Pool.Spawn( Player_Icon_.transform );
					tf.parent = icon_zero_point;
					player_obj = tf.gameObject;
					player_ctrl = player_obj.GetComponent<PlayerIconControl>();
					player_ctrl.Reset(data, position_converter_);
				}
			}
		}
		else
		{
			if ( player_ctrl != null )
			{
				// The id on the control is cleared before the object returns to the pool.
				player_ctrl.player_ID = null;
			}
			if ( player_obj != null )
			{
				map_Pool.Despawn( player_ctrl.tf_ );
				player_obj = null;
			}
			player_ctrl = null;
		}

		if ( null != player_ctrl )
		{
			// The footprint trail follows the player icon after every update that leaves one in
			// place.
			_FootPrintView.UpdateFoot( player_ctrl.GetPos() );
		}
	}

	/// <summary>
	/// Quests the area update.
	/// QuestAreaIconUpdate関数の呼び出し制御
	/// QuestAreaが存在しない、もしくは、アクティブではないアイコンが来たら、消す。
	/// </summary>
	/// <param name="command">Command.</param>
	void QuestAreaUpdate(IDictionary command)
	{
		// Uses the mark-and-sweep cycle described in IconUpdate, applied to quest area markers.
		if (command["data"] != null)
		{
			foreach (MarkerIconControl icon_ in quest_area_list_)
			{
				icon_.active_ = false;
			}
			foreach (IDictionary obj in (IList)command["data"])
			{
				// Quest ids arrive as numbers and are matched in string form by
				// ActiveQuestAreaPositionSet.
				if ( ! ActiveQuestAreaPositionSet(obj, quest_area_list_ ) )
				{
					MarkerIconControl ctrl = CreateMarkerIconControl(obj, quest_area_list_);

					Vector3 position = position_converter_.PositionConvert(obj);
					// Quest areas sit at a fixed local depth of 0.3, which
					// ActiveQuestAreaPositionSet reapplies on every move; player markers use -0.5.
					position.z = 0.3f;
					ctrl.LocalPosition = position;
					string text = (string)obj["text"];

					// A radius is only set when "r" is present and greater than zero.
					if ( obj["r"] != null && (long)obj["r"] > 0 )
					{
						ctrl.SetTargetRadius( (long)( obj["r"]) );
					}

					ctrl.name = "QUEST" + IconManager.SplitString + text;
					ctrl.SetNameCollider( "QUEST" + IconManager.SplitString + text );
					ctrl.SetIconKind( MarkerIconControl.IconKind.kTarget_OffFlag );
					// "imp" set to true gives IMPORTANT_COLOR; false or a missing field gives
					// IMPORTANT_QUEST_COLOR.
					if ( obj["imp"] != null )
					{
						if( (bool)(obj["imp"]) )
						{
							ctrl.SonerColorSet( MapIconColor.IMPORTANT_COLOR);
						}
						else
						{
							ctrl.SonerColorSet( MapIconColor.IMPORTANT_QUEST_COLOR);
						}
					}
					else
					{
						ctrl.SonerColorSet( MapIconColor.IMPORTANT_QUEST_COLOR);
					}
					ctrl.NewFlagCheck(obj);
				}
			}
			// Despawns quest areas that no entry in this command matched.
			CheckListDestroyValue(quest_area_list_);
		}
		else
		{
			ListClear(quest_area_list_);
		}
	}

	/// <summary>
	/// Markers the icon update.
	/// マーカーアイコンの更新
	/// </summary>
	/// <param name="command">Command.</param>
	void MarkerIconUpdate(IDictionary command)
	{
		// Player markers follow the mark-and-sweep cycle. They are matched by "n" when present,
		// otherwise by "id".
		if (command["data"] != null)
		{
			foreach (MarkerIconControl icon_ in marker_list_)
			{
				icon_.active_ = false;
			}
			foreach (IDictionary obj in (IList)command["data"])
			{
				if ( ! ActiveObjectPositionSet(obj, marker_list_ ) )
				{
					MarkerIconControl ctrl = CreateMarkerIconControl(obj, marker_list_);

					Vector3 position = position_converter_.PositionConvert(obj);
					// Player markers sit at a fixed local depth of -0.5, but
					// ActiveObjectPositionSet does not reapply it when a marker moves.
					position.z = -0.5f;
					ctrl.LocalPosition = position;
					ctrl.SetIconKind( MarkerIconControl.IconKind.kMarker );

					if ( obj["n"] != null )
					{
						ctrl.number_ = (long)( obj["n"] );
						// The number is stored as a long and cut to int for the letter lookup and
						// the name.
						int isnum = (int)ctrl.number_;
						// upperAlphabets holds the 26 letters A to Z, so n 1 shows "A" and n 26
						// shows "Z". An n of 0 or 27 shows no letter but still names the marker
						// with its number, e.g. "marker_info_my_marker:27".
						if( 0 < isnum && isnum <= upperAlphabets.Count)
						{
							ctrl.SetMarkerCharacter( upperAlphabets[isnum - 1] );
						}
						ctrl.name = "marker_info_my_marker" + IconManager.SplitString + isnum.ToString();
						ctrl.SetNameCollider( "marker_info_my_marker" + IconManager.SplitString + isnum.ToString() );
					}
					else
					{
						// Without a number the id string becomes the name suffix.
						ctrl.name = "marker_info_my_marker" + IconManager.SplitString + (string)obj["id"];
						ctrl.SetNameCollider( "marker_info_my_marker" + IconManager.SplitString + (string)obj["id"] );
					}

					// Existing markers are only re-rotated by IconesRotate, so new ones take the
					// current angles here.
					ctrl.SetIconRotate(set_angle_x, set_angle_z);
					ctrl.NewFlagCheck(obj);
				}
			}
			CheckListDestroyValue(marker_list_);
		}
		else
		{
			ListClear(marker_list_);
		}
	}

	/// <summary>
	/// Targets the icon update.
	/// ターゲットアイコンの更新
	/// </summary>
	/// <param name="command">Command.</param>
	void TargetIconUpdate(IDictionary command)
	{
		// Targets follow the mark-and-sweep cycle, matched by "id".
		if (command["data"] != null)
		{
			foreach (MarkerIconControl icon_ in target_list_)
			{
				icon_.active_ = false;
			}
			foreach (IDictionary obj in (IList)command["data"])
			{
				if ( ! ActiveObjectPositionSet(obj, target_list_ ) )
				{
					MarkerIconControl ctrl = CreateMarkerIconControl(obj, target_list_);
					ctrl.LocalPosition = position_converter_.PositionConvert(obj);
					ctrl.TargetFlagCheck(obj);
					string name_key = "marker_info_mission_target";
					// A "rad" above zero switches to the area name key. A "rad" of zero or less
					// keeps the point key but still sets that radius.
					if ( obj["rad"] != null )
					{
						if ( (long)(obj["rad"]) > 0 )
						{
							name_key = "marker_info_mission_targetArea";
						}
						ctrl.SetTargetRadius( (long)(obj["rad"]) );
					}

					ctrl.name = name_key + IconManager.SplitString + (string)obj["id"];
					ctrl.SetNameCollider( name_key + IconManager.SplitString + (string)obj["id"] );
					// Marks the new target as matched; CreateMarkerIconControl has already done
					// so.
					ctrl.active_ = true;
				}
			}
			CheckListDestroyValue(target_list_);
		}
		else
		{
			ListClear(target_list_);
		}
	}


	/// <summary>
	/// Landings the zone icon update.
	/// 回収地点/狙撃地点アイコンの更新
	/// </summary>
	/// <param name="command">Command.</param>
	void LandingZoneIconUpdate(IDictionary command)
	{
		// Landing zones are matched by their numeric "n" through the mission-support path. They
		// also decide which rendezvous marker is shown.
		if (command["data"] != null)
		{
			foreach (IconControl icon_ in landing_zone_list_)
			{
				icon_.active_ = false;
		    }

			bool rendezvous_checker = false;
			foreach (IDictionary obj in (IList)command["data"])
			{
				// New landing zones get the landing sprite only when created. Matched zones keep
				// theirs and get their flags re-read.
				if ( ! ActiveMissionSupportSystemMarkerPositionSet(obj, landing_zone_list_ ) )
				{
					IconControl ctrl = CreateMissionSupportSystemMarker(obj, landing_zone_list_);
					ctrl.sprite_.spriteId = ctrl.sprite_.GetSpriteIdByName( MapIconSpriteName.RadarMapIcon_Landing_In.ToString() );
				}

				// The "sel" check runs for every entry, matched or new. Each selected entry passes
				// through RendezvousIconUpdate, so when several are selected the last one not
				// already shown ends up as the rendezvous.
				if ( obj["sel"] != null )
				{
					if( (bool)( obj["sel"] ) == true )
					{
						rendezvous_checker = true;
						RendezvousIconUpdate( obj );
					}
				}
			}
			// With no selected landing zone in this command, any rendezvous marker is removed.
			if ( ! rendezvous_checker )
			{
				ListClear(rendezvous_list_);
			}
			CheckListDestroyValue(landing_zone_list_);
		}
		else
		{
			ListClear(landing_zone_list_);
		}
	}

	/// <summary>
	/// Rendezvouses the icon update.
	/// ランデブーポイントのアイコンの更新 > マーカー制御
	/// </summary>
	/// <param name="data">Data.</param>
	void RendezvousIconUpdate(IDictionary data)
	{
		// A rendezvous whose id already matches is only moved. Otherwise the list is emptied
		// before the new marker is created, so it never holds more than one marker.
		if ( ! ActiveObjectPositionSet(data, rendezvous_list_) )
		{
			ListClear( rendezvous_list_ );
			MarkerIconControl ctrl = CreateMarkerIconControl( data, rendezvous_list_ );
			ctrl.LocalPosition = position_converter_.PositionConvert(data);
			// Sets the id directly, the same value CreateMarkerIconControl has already copied for
			// this list.
			ctrl.id_ = (string)data["id"];
			ctrl.SetIconKind( MarkerIconControl.IconKind.kRendezvous );

			ctrl.NewFlagCheck(data);
			ctrl.RendezvousFlagCheck(data);
		}
	}

	/// <summary>
	/// Supplies the point update.
	/// 物資投下アイコンのアップデート
	/// </summary>
	/// <param name="command">Command.</param>
	void SupplyPointIconUpdate(IDictionary command)
	{
		// Supply points follow the mark-and-sweep cycle, matched by "id".
		if (command["data"] != null)
		{
			foreach (IconControl icon_ in supply_point_list_)
			{
				icon_.active_ = false;
		    }

			foreach (IDictionary obj in (IList)command["data"])
			{
				if ( ! ActiveObjectPositionSet(obj, supply_point_list_ ) )
				{
					MarkerIconControl ctrl = CreateMarkerIconControl( obj, supply_point_list_ );
					ctrl.LocalPosition = position_converter_.PositionConvert(obj);
					ctrl.SetIconKind( MarkerIconControl.IconKind.kSupply );
					string name_key = "marker_supply_point";
					// "t" from 0 to 3 picks the inner sprite and the collider name key. For
					// example, t 2 gives the footprints sprite and "marker_attack_point:" plus the
					// id. A missing or out-of-range "t" keeps "marker_supply_point" and sets no
					// inner sprite.
					if ( obj["t"] != null )
					{
						long supply_number = (long)(obj["t"]);
						if(0 <= supply_number && supply_number <= 3){
							switch(supply_number)
							{
							case 0:
								ctrl.SetInsideSprite( MapIconSpriteName.RadarMapIcon_SupplyDropPoint );
								break;
							case 1:
								ctrl.SetInsideSprite( MapIconSpriteName.RadarMapIcon_Buddy );
								name_key = "marker_buddy_drop";
								break;
							case 2:
								ctrl.SetInsideSprite( MapIconSpriteName.RadarMapIcon_Footprints );
								name_key = "marker_attack_point";
								break;
							case 3:
								ctrl.SetInsideSprite( MapIconSpriteName.RadarMapIcon_Buddy );
								name_key = "marker_vehicle_drop";
								break;
							}
						}
					}
					// Only the collider name is set; the GameObject's own name is left unchanged
					// here.
					ctrl.SetNameCollider( name_key + IconManager.SplitString + (string)obj["id"] );
					ctrl.NewFlagCheck(obj);
				}
			}
			CheckListDestroyValue(supply_point_list_);
		}
		else
		{
			ListClear(supply_point_list_);
		}
	}

	/// <summary>
	/// Lasts the known icon update.
	/// 最終地点アイコンのアップデート
	/// </summary>
	/// <param name="command">Command.</param>
	void LastKnownIconUpdate(IDictionary command)
	{
		// The last-known marker is one fixed object, so null data just hides it.
		if (command["data"] == null)
		{
			LastKnown_.SetActive(false);
		}
		else
		{
			// It is shown even when the list is empty, in which case it keeps its previous
			// position.
			LastKnown_.SetActive(true);
			foreach (IDictionary obj in (IList)command["data"])
			{
				// With several entries the last one's position wins, since each overwrites the
				// same transform.
				LastKnown_.transform.localPosition = position_converter_.PositionConvert(obj);
			}
		}
	}

	/// <summary>
	/// Lasts the dead icon update.
	/// 最終地点(遺体)アイコンのアップデート
	/// </summary>
	/// <param name="command">Command.</param>
	void LastDeadIconUpdate(IDictionary command)
	{
		// There is only one last-dead icon. The first entry spawns it, and any later entries, in
		// this call or later calls, move it.
		if (command["data"] != null)
		{
			foreach (IDictionary obj in (IList)command["data"])
			{
				if(last_dead_ctrl == null)
				{
					GameObject ins_obj = map_Pool.Spawn( LastDead_.transform ).gameObject;

					last_dead_ctrl = ins_obj.GetComponent<LastDeadIconControl>();
					last_dead_ctrl.tf_.parent = icon_zero_point;
					last_dead_ctrl.FadeActive = true;
					// The name ends with the separator and has no id after it.
					ins_obj.name = "marker_info_lastdeadpoint" + IconManager.SplitString;

					float scale = meve_camera_.GetZoomScale;
					Vector3 set_scale = new Vector3(icon_scale * scale, icon_scale * scale, 1.0f);
					last_dead_ctrl.tf_.localScale = set_scale;
					// Reset places the new icon from the entry; the scale is set just before it.
					last_dead_ctrl.Reset(obj, position_converter_);
				}
				else
				{
					last_dead_ctrl.tf_.localPosition = position_converter_.PositionConvert(obj);
					if ( obj["fr"] != null )
					{
						last_dead_ctrl.FadeActive = true;
						last_dead_ctrl.FadeStart = true;
						// "fr" is in milliseconds and becomes seconds; 2500 gives 2.5f. It also
						// restarts the fade.
						last_dead_ctrl.SetFadeReset(((long)obj["fr"]) / 1000.0f);
					}
				}
	        }
		}
		else
		{
			// Null data despawns the icon, but the fade flags on the pooled object are left as
			// they were.
			if(last_dead_ctrl != null)
			{
				map_Pool.Despawn(last_dead_ctrl.tf_);
				last_dead_ctrl = null;
			}
		}
	}

	/// <summary>
	/// Defaults the icon update.
	/// 各アイコンの制御にまとめた関数に、パラメータを送って呼び出す関数。
	/// </summary>
	/// <param name="command">Command.</param>
	/// <param name="list_">List.</param>
	/// <param name="name">Name.</param>
	/// <param name="sprite_name">Sprite name.</param>
	/// <param name="order">Order.</param>
	void DefaultIconUpdate(IDictionary command, List<IconControl> list_, string name, string sprite_name, IconDrowOrder order)
	{
		// Wrapper for the common categories: the entries go to IconUpdate, and null data empties
		// the category.
		if (command["data"] != null)
		{
			IconUpdate((IList)command["data"], list_, name, sprite_name, order);
		}
		else
		{
			ListClear(list_);
		}
	}

	/// <summary>
	/// Same as DefaultIconUpdate, but icons are matched on the numeric "n" field instead of "id".
	/// </summary>
	void SerialNumberIconUpdate(IDictionary command, List<IconControl> list_, string name, string sprite_name, IconDrowOrder order)
	{
		if (command["data"] != null)
		{
			IconUpdateForSerialNumber((IList)command["data"], list_, name, sprite_name, order);
		}
		else
		{
			ListClear(list_);
		}
	}

	/// <summary>
	/// Enemies the icon update.
	/// 共通処理をまとめた、アップデート関数に、パラメータを送って呼び出す関数。（敵用）
	/// </summary>
	/// <param name="data_list">Data list.</param>
	void EnemyIconUpdate(List<IDictionary> data_list)
	{
		// A null list from the connector leaves the current enemy icons untouched instead of
		// clearing them.
		if ( data_list != null )
		{
			IconUpdate(data_list, enemy_list_, "marker_info_enemy", MapIconSpriteName.RadarMapIcon_Person.ToString(), IconDrowOrder.kEnemy);
		}
	}

	/// <summary>
	/// Collections the system icon update.
	/// 集約兵器のアイコンの制御
	/// </summary>
	/// <param name="data_list">Data list.</param>
	void CollectionSystemIconUpdate(List<IDictionary> data_list)
	{
		// Each entry is identified by its "i" index, and its "t" type chooses the sprite and
		// display text. Icons for indices absent from later commands are never removed here; only
		// null data clears the list.
		if ( data_list != null )
		{
			foreach (IDictionary obj in data_list)
			{
				// "i" and "t" must both be present as longs, and "d" is optional and defaults to
				// shown.
				long index = (long)( obj["i"] );
				long type = (long)( obj["t"] );
				bool display = true;
				if ( obj["d"] != null ) { display = (bool)( obj["d"] ); }
				string name_ = "COLLECTION_SYSTEM" + IconManager.SplitString;
				string sprite_name = string.Empty;
				if ( type == (long)CollectionSystemTypeKeyName.target )
				{
					// A hidden target is skipped before any icon lookup, so an existing icon with
					// that index keeps its last state.
					if ( ! display ) { continue; }
					name_ += text_manager_.Get( ( (CollectionSystemTypeKeyName)type).ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Delivery.ToString();
				}
				else if ( (long)CollectionSystemTypeKeyName.small_animal >= type
				         && type >= (long)CollectionSystemTypeKeyName.huge_animal
				         )
				{
					name_ += text_manager_.Get( ( (CollectionSystemTypeKeyName)type).ToString() ).text_;
					// Animal sprites are named by appending the type number, so a type of 7 would
					// give "RadarMapIcon_Herb_7".
					sprite_name = MapIconSpriteName.RadarMapIcon_Herb_.ToString() + type;
				}
				else if ( (long)CollectionSystemTypeKeyName.metal_deposit >= type )
				{
					name_ += text_manager_.Get( CollectionSystemTypeKeyName.resource_c_metal.ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Resouses_CM.ToString();
				}
				else if ( (long)CollectionSystemTypeKeyName.sub_soil_web >= type )
				{
					name_ += text_manager_.Get( CollectionSystemTypeKeyName.resource_m_metal.ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Resouses_MM.ToString();
				}
				else if ( (long)CollectionSystemTypeKeyName.process_metal >= type )
				{
					name_ += text_manager_.Get( CollectionSystemTypeKeyName.resource_p_metal.ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Resouses_PM.ToString();
				}
				else if ( (long)CollectionSystemTypeKeyName.crude_oil >= type )
				{
					name_ += text_manager_.Get( CollectionSystemTypeKeyName.resource_fuel.ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Resouses_FR.ToString();
				}
				else if ( (long)CollectionSystemTypeKeyName.biological_resource_spore >= type )
				{
					name_ += text_manager_.Get( CollectionSystemTypeKeyName.resource_bio.ToString() ).text_;
					sprite_name = MapIconSpriteName.RadarMapIcon_Resouses_BR.ToString();
				}

				IconControl ctrl = null;
				foreach(IconControl tmp in collection_system_list_)
				{
					// The whole list is scanned; if two icons share an index, the later one is
					// used.
					if ( tmp.number_ == index ) { ctrl = tmp; }
				}
				if ( ctrl == null )
				{
					GameObject ins_obj = map_Pool.Spawn( Collection_System_.transform ).gameObject;
					ctrl = ins_obj.GetComponent<IconControl>();
					// collection_system_list_ is registered in Awake, so its own parent is
					// normally used and icon_zero_point is only the fallback.
					if ( zero_points_dic.ContainsKey(collection_system_list_) )
					{
						ctrl.tf_.parent = zero_points_dic[collection_system_list_];
					}
					else
					{
						ctrl.tf_.parent = icon_zero_point;
					}
					ctrl.Reset();
					collection_system_list_.Add(ctrl);
				}
				ctrl.active_ = true;
				ctrl.number_ = index;
				ctrl.tf_.localPosition = position_converter_.PositionConvert( obj );
				ctrl.sprite_.spriteId = ctrl.sprite_.GetSpriteIdByName( sprite_name );
				// A shown non-target entry gets the "mb_marker_have" text and the NEUTRAL_COLOR_a
				// tint. Targets, which only get this far when shown, always get NEUTRAL_COLOR.
				if ( display
				    && type != (long)CollectionSystemTypeKeyName.target )
				{
                    name_ += text_manager_.Get( "mb_marker_have" ).text_;
					ctrl.sprite_.color = MapIconColor.NEUTRAL_COLOR_a;
				}
				else
				{
					ctrl.sprite_.color = MapIconColor.NEUTRAL_COLOR;
				}

				ctrl.name = name_;
				// Scale and rotation are reapplied on every update here, not only when the icon is
				// created.
				float scale = meve_camera_.GetZoomScale;
				Vector3 set_scale = new Vector3(icon_scale * scale, icon_scale * scale, 1.0f);
				ctrl.tf_.localScale = set_scale;
				ctrl.SetIconRotate(set_angle_x, set_angle_z);
			}
		}
	}
	/// <summary>
	/// Snipe points are matched by "i". There is no mark-and-sweep pass, so only null data removes
	/// them.
	/// </summary>
	void SnipePointIconUpdate(List<IDictionary> data_list)
	{
		if ( data_list != null )
		{
			foreach (IDictionary obj in data_list)
			{
				if ( ! ActiveMissionSupportSystemMarkerPositionSet(obj, snipe_point_list_) )
				{
					IconControl ctrl = CreateMissionSupportSystemMarker(obj, snipe_point_list_);
					ctrl.sprite_.spriteId = ctrl.sprite_.GetSpriteIdByName( MapIconSpriteName.RadarMapIcon_Snipe.ToString() );
					// The angle "r", the name and the visibility "v" are only read when the point
					// is created; later entries only move it and re-read its flags.
					ctrl.snipe_angle_ = (int)(long)obj["r"];
					ctrl.name = "marker_snipe_point_candidate" + IconManager.SplitString + ( (long)obj["i"] );
					if ( obj["v"] != null ) { ctrl.gameObject.SetActive( (bool)obj["v"] ); }
				}
			}
		}
	}

	/// <summary>
	/// Icons the update.
	/// 送られてきた辞書のリストを元に、リストからアイコンを探して、
	/// データを送信する関数。ここではFor文での探索を使用。（低容量リスト向け）
	/// </summary>
	/// <param name="data_list">Data list.</param>
	/// <param name="list">List.</param>
	/// <param name="set_name">Set name.</param>
	/// <param name="sprite_name">Sprite name.</param>
	/// <param name="order">Order.</param>
	void IconUpdate(IList data_list, List<IconControl> list, string set_name, string sprite_name, IconDrowOrder order)
	{
		// Core mark-and-sweep update. Every icon is marked inactive, each entry either moves the
		// icon with the same "id" or creates one, and icons still inactive are despawned. For
		// example, icons A and B with data B and C: B moves, C is created and A is despawned.
		bool bilboad_checker = false;
		// Decides once per call whether new icons in this list must be turned to the current
		// billboard angles.
		if ( bilboad_Icon_List.Contains(list) )
		{
			bilboad_checker = true;
		}
		foreach (IconControl icon_ in list)
		{
			icon_.active_ = false;
		}
		foreach (IDictionary obj in data_list)
		{
			if ( ! ActiveObjectPositionSet(obj, list ) )
			{
				IconControl ctrl = CreateIconControl(obj, list);
				ctrl.drowOrder_ = order;
				// Element 0 is true when IconControlSetType named the icon and element 1 when it
				// set the colour. Each false element makes this method apply its default.
				bool[] set_type_result = ctrl.IconControlSetType( obj );
				if ( ! set_type_result[0] )
				{
					ctrl.name = set_name + IconManager.SplitString + (string)obj["id"];
				}
				if ( ! set_type_result[1] )
				{
					ctrl.IconColorSet(sprite_name, order, obj);
				}
				ctrl.AllFlagCheck(obj);
				// Only the mine category flags its icons as mines.
				ctrl.SetMine( order == IconDrowOrder.kMine );
				// Icons in billboard lists are re-rotated by IconesRotate, so new ones take the
				// current angles at creation.
				if( bilboad_checker )
				{
					ctrl.SetIconRotate(set_angle_x, set_angle_z);
				}
			}
		}
		// Despawns icons no entry matched, including the whole category when the data list is
		// empty.
		CheckListDestroyValue(list);
	}

	/// <summary>
	/// Icons the update for serial number.
	/// 番号指定アイコン<クラック回線>
	/// </summary>
	/// <param name="data_list">Data list.</param>
	/// <param name="list">List.</param>
	/// <param name="set_name">Set name.</param>
	/// <param name="sprite_name">Sprite name.</param>
	/// <param name="order">Order.</param>
	void IconUpdateForSerialNumber(IList data_list, List<IconControl> list, string set_name, string sprite_name, IconDrowOrder order)
	{
		// Same cycle as IconUpdate, but matching and naming use the numeric "n" field instead of
		// "id".
		bool bilboad_checker = false;
		if ( bilboad_Icon_List.Contains(list) )
		{
			bilboad_checker = true;
		}
		foreach (IconControl icon_ in list)
		{
			icon_.active_ = false;
		}
		foreach (IDictionary obj in data_list)
		{
			if ( ! ActiveObjectPositionSetForSerialNumber(obj, list ) )
			{
				IconControl ctrl = CreateIconControl(obj, list);
				// The layer is set to MapIcon explicitly instead of being left to
				// IconControlSetType.
				ctrl.SetLayer( LayerMask.NameToLayer("MapIcon") );

				// Each entry must carry "n" as a long, since both the name and the matching unbox
				// it.
				ctrl.name = set_name + IconManager.SplitString + (long)obj["n"];
				ctrl.IconColorSet(sprite_name, order, obj);
				ctrl.NewFlagCheck(obj);

				if( bilboad_checker )
				{
					ctrl.SetIconRotate(set_angle_x, set_angle_z);
				}
			}
		}
		CheckListDestroyValue(list);
	}

	/// <summary>
	/// 検問リストの作成        
	/// </summary>
	/// <param name="data_list">Data list.</param>
	void DescriptionListSet(List<IDictionary> data_list)
	{
		// Adds or updates description entries by "id". Entries missing from later commands stay
		// until null data clears the list.
		if ( data_list != null )
		{
			foreach (IDictionary obj in data_list)
			{
				bool add_check = false;
				foreach (DescriptionList list_ in description_list_)
				{
					// Every entry with a matching id is updated, not only the first.
					if( list_.id_ == (string)obj["id"] )
					{
						add_check = true;
						if( (string)obj["desc"] != null )
						{
							list_.desc_ = (string)obj["desc"];
						}
						// When both "desc" and "d" are present, "d" wins because it is assigned
						// second.
						if( (string)obj["d"] != null )
						{
							list_.desc_ = (string)obj["d"];
						}
					}
				}
				if ( ! add_check )
				{
					description_list_.Add( new DescriptionList() );
					if( (string)obj["desc"] != null )
					{
						description_list_[ description_list_.Count - 1 ].desc_ = (string)obj["desc"];
					}
					if( (string)obj["d"] != null )
					{
						description_list_[ description_list_.Count - 1 ].desc_ = (string)obj["d"];
					}
					// The id is stored last; it may be null if the entry had none.
					description_list_[ description_list_.Count - 1 ].id_ = (string)obj["id"];
				}
			}
		}
   	}

	/// <summary>
	/// Actives the object position set.
	/// For文でリスト探索し、アイコン情報を更新する関数。
	/// </summary>
	/// <returns><c>true</c>, if object position set was actived, <c>false</c> otherwise.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	bool ActiveObjectPositionSet(IDictionary data, List<IconControl> list)
	{
		// Scans the whole list, so duplicates with the same id are all moved and reactivated. The
		// return value tells the caller whether to create a new icon.
		bool check = false;
		foreach(IconControl ctrl in list)
		{
			if( (string)data["id"] == ctrl.id_ )
			{
				check = true;
				ctrl.tf_.localPosition = position_converter_.PositionConvert( data );
				// The type is only re-applied when "n" changes from the value the icon was typed
				// with.
				if ( data["n"] != null && (long)data["n"] != ctrl.data_name )
				{
					ctrl.IconControlSetType( data );
				}
				ctrl.AllFlagCheck(data);
				ctrl.active_ = true;
			}
		}
		return check;
	}
	bool ActiveObjectPositionSetForSerialNumber(IDictionary data, List<IconControl> list)
	{
		// "n" must be present; a null value cannot be unboxed to long.
		bool check = false;
		foreach(IconControl ctrl in list)
		{
			if( (long)data["n"] == ctrl.number_ )
			{
				check = true;
				ctrl.tf_.localPosition = position_converter_.PositionConvert( data );
				ctrl.AllFlagCheck(data);
				ctrl.active_ = true;
			}
		}
		return check;
	}

	/// <summary>
	/// Actives the object position set.
	/// For文でリスト探索し、マーカーアイコン情報を更新する関数。
	/// </summary>
	/// <returns><c>true</c>, if object position set was actived, <c>false</c> otherwise.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	bool ActiveObjectPositionSet(IDictionary data, List<MarkerIconControl> list)
	{
		bool check = false;

		// Player markers are matched on the numeric "n" field, or on the string "id" when "n" is
		// missing; every other marker list is matched on the string "id".
		if( list == marker_list_)
		{
			foreach(MarkerIconControl ctrl in list)
			{
				if( data["n"] != null ? (long)data["n"] == ctrl.number_ : (string)data["id"] == ctrl.id_ )
				{
					check = true;
					Vector3 position =  position_converter_.PositionConvert( data );
					ctrl.LocalPosition = position;
					ctrl.active_ = true;
				}
			}
		}
		else
		{
			// All other marker lists that use this path re-read both the new and rendezvous flags
			// on every match.
			foreach(MarkerIconControl ctrl in list)
			{
				if( (string)data["id"] == ctrl.id_ )
				{
					check = true;
					ctrl.LocalPosition = position_converter_.PositionConvert( data );
					ctrl.NewFlagCheck(data);
					ctrl.RendezvousFlagCheck(data);
					ctrl.active_ = true;
				}
			}
		}
		return check;
	}

	/// <summary>
	/// Actives the object position set.
	/// For文でリスト探索し、エリアアイコン情報を更新する関数。
	/// </summary>
	/// <returns><c>true</c>, if object position set was actived, <c>false</c> otherwise.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	bool ActiveQuestAreaPositionSet(IDictionary data, List<MarkerIconControl> list)
	{
		bool check = false;

		// Quest ids arrive as boxed longs and are compared in decimal string form, so 42 is
		// compared as "42".
		string id_ = ((long)data["id"]).ToString();
		foreach(MarkerIconControl ctrl in list)
		{
			if( id_ == ctrl.id_ )
			{
				check = true;
				// Applies the same 0.3 depth as on creation, so moved quest areas stay at that
				// depth.
				Vector3 position =  position_converter_.PositionConvert( data );
				position.z = 0.3f;
				ctrl.LocalPosition = position;
				ctrl.active_ = true;
			}
		}

		return check;
	}

	/// <summary>
	/// Actives the mission support system marker position set.
	/// ASA付属兵器のアクティブフラグの設定
	/// </summary>
	/// <returns><c>true</c>, if mission support system marker position set was actived, <c>false</c> otherwise.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	bool ActiveMissionSupportSystemMarkerPositionSet(IDictionary data, List<IconControl> list)
	{
		// find_num is the number an icon must carry to match: "n" for landing zones, "i" for snipe
		// points. For any other list it stays 0 and matches icons numbered 0.
		bool check = false;

		long find_num = 0;
		if ( list == landing_zone_list_ )
		{
			find_num = (long)data["n"];
		}
		else if ( list == snipe_point_list_ )
		{
			find_num = (long)data["i"];
		}

		foreach(IconControl ctrl in list)
		{
			if( find_num == ctrl.number_ )
			{
				check = true;
				ctrl.tf_.localPosition = position_converter_.PositionConvert( data );
				ctrl.LandingZoneFlagCheck( data );
				ctrl.active_ = true;
			}
		}

		return check;
	}

	/// <summary>
	/// Creates the icon control.
	/// アイコンを生成する関数。（親の指定、ローカル座標の登録等）
	/// </summary>
	/// <returns>The icon control.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	IconControl CreateIconControl(IDictionary data, List<IconControl> list)
	{
		// Every new icon is spawned from the pool, placed under its category's parent and added to
		// the list. It also gets the entry's id and number when present and is scaled to the
		// current zoom.
		GameObject ins_obj = map_Pool.Spawn( Icon_.transform ).gameObject;
		IconControl ctrl = ins_obj.GetComponent<IconControl>();
		if ( zero_points_dic.ContainsKey(list) )
		{
			ctrl.tf_.parent = zero_points_dic[list];
		}
		else
		{
			ctrl.tf_.parent = icon_zero_point;
		}
		// The position is taken from the entry before Reset runs, and id_ and number_ are assigned
		// after it.
		ctrl.tf_.localPosition = position_converter_.PositionConvert( data );
		ctrl.Reset();
		list.Add(ctrl);
		if ( data["id"] != null ) { ctrl.id_ = (string)data["id"]; }
		if ( data["n"] != null ) { ctrl.number_ = (long)data["n"]; }

		ctrl.active_ = true;
		float scale = meve_camera_.GetZoomScale;
		Vector3 set_scale = new Vector3(icon_scale * scale, icon_scale * scale, 1.0f);
		ctrl.tf_.localScale = set_scale;

		return ctrl;
	}

	/// <summary>
	/// Creates the mission support system marker.
	/// ASA付属兵器の生成
	/// </summary>
	/// <returns>The mission support system marker.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	IconControl CreateMissionSupportSystemMarker(IDictionary data, List<IconControl> list)
	{
		// Landing zones and snipe points share the Landing_Zone_ prefab; the caller picks the
		// sprite.
		GameObject ins_obj = map_Pool.Spawn( Landing_Zone_.transform ).gameObject;
		IconControl ctrl = ins_obj.GetComponent<IconControl>();
		if ( zero_points_dic.ContainsKey(list) )
		{
			ctrl.tf_.parent = zero_points_dic[list];
		}
		else
		{
			ctrl.tf_.parent = icon_zero_point;
		}
		ctrl.Reset();
		list.Add(ctrl);

		if ( list == landing_zone_list_ )
		{
			ctrl.number_ = (long)data["n"];
		}
		else if ( list == snipe_point_list_ )
		{
			ctrl.number_ = (long)data["i"];
		}
		// The converter overload takes ctrl.snipe_height_ by reference, and its result becomes the
		// local position. Unlike the other creation paths, no zoom scale is applied here.
		ctrl.tf_.localPosition = position_converter_.PositionConvert( data, ref ctrl.snipe_height_ );
		ctrl.LandingZoneFlagCheck( data );
		ctrl.active_ = true;

		return ctrl;
	}

	/// <summary>
	/// Creates the marker icon control.
	/// マーカー用のアイコンの作成
	/// </summary>
	/// <returns>The marker icon control.</returns>
	/// <param name="data">Data.</param>
	/// <param name="list_">List.</param>
	MarkerIconControl CreateMarkerIconControl(IDictionary data, List<MarkerIconControl> list)
	{
		// The target scale is worked out before spawning and passed through SetTargetScale.
		float scale = meve_camera_.GetZoomScale;
		Vector3 icon_scale_ = new Vector3(icon_scale * scale, icon_scale * scale, 1.0f);

		GameObject ins_obj = map_Pool.Spawn( Marker_Icon_.transform ).gameObject;
		MarkerIconControl ctrl = ins_obj.GetComponent<MarkerIconControl>();
		if ( zero_points_dic_marker.ContainsKey(list) )
		{
			ctrl.tf_.parent = zero_points_dic_marker[list];
		}
		else
		{
			ctrl.tf_.parent = icon_zero_point;
		}
		list.Add(ctrl);
		if ( list == marker_list_ )
		{
			// Player markers go on the MapIcon layer, while the rendezvous marker below uses the
			// always-visible layer.
			ctrl.SetLayer(LayerMask.NameToLayer("MapIcon"));
			ctrl.id_ = (string)data["id"];
		}
		else if( list == rendezvous_list_ )
		{
			ctrl.id_ = (string)data["id"];
			ctrl.SetLayer( LayerMask.NameToLayer("MapIconFullTimeActive") );
		}
		else
		{
			ctrl.SetLayer(LayerMask.NameToLayer("MapIcon"));
			// For other marker lists a non-string "id", such as a quest area's numeric id, throws
			// InvalidCastException. The exception is caught, so id_ is not assigned here.
			try{
				ctrl.id_ = (string)data["id"];
			}catch(System.InvalidCastException){}
		}
		ctrl.SetTargetScale(icon_scale_);
		ctrl.active_ = true;

		return ctrl;
	}

	/// <summary>
	/// Iconeses the rotate.
	/// 指定された全てのアイコンに、ビルボード情報を渡して、
	/// 回転処理を再度期待する関数。
	/// </summary>
	void IconesRotate()
	{
		// Billboard lists, buildings and player markers are re-rotated. The other marker lists are
		// not walked here.
		foreach(List<IconControl> list_ in bilboad_Icon_List)
		{
			foreach(IconControl ctrl in list_)
			{
				ctrl.SetIconRotate(set_angle_x, set_angle_z);
			}
		}
		foreach(BuildIconControl ctrl in building_list_)
		{
			ctrl.SetIconRotateBase(set_angle_x, set_angle_z);
		}
		foreach(MarkerIconControl ctrl in marker_list_)
		{
			ctrl.SetIconRotate(set_angle_x, set_angle_z);
		}
	}

	/// <summary>
	/// Lists the clear.
	/// リストのクリア（アイコン版、マーカー版、建造物アイコン版）
	/// 建造物は独自リストの為
	/// </summary>
	/// <param name="list_">List.</param>
	void ListClear(List<IconControl> list)
	{
		// Each overload despawns every icon back to the pool before emptying its list, so no
		// pooled object is left orphaned.
		foreach(IconControlBase tmp in list)
		{
			map_Pool.Despawn(tmp.tf_);
		}
		list.Clear();
	}
	void ListClear(List<BuildIconControl> list)
	{
		foreach(IconControlBase tmp in list)
		{
			map_Pool.Despawn(tmp.tf_);
		}
		list.Clear();
	}
	void ListClear(List<MarkerIconControl> list)
	{
		foreach(IconControlBase tmp in list)
		{
			map_Pool.Despawn(tmp.tf_);
		}
		list.Clear();
	}

	void CheckListDestroyValue(List<IconControl> list)
	{
		// The loop runs backwards so RemoveAt does not shift unvisited items. With inactive items
		// at 1 and 2 of 3, index 2 goes first and then index 1, leaving item 0.
		for(var i = list.Count - 1; i >= 0; i--)
		{
			if( ! list[i].active_ )
			{
				map_Pool.Despawn(list[i].tf_);
				list.RemoveAt(i);
			}
		}
	}

	void CheckListDestroyValue(List<MarkerIconControl> list)
	{
		for(var i = list.Count - 1; i >= 0; i--)
		{
			if( ! list[i].active_ )
			{
				map_Pool.Despawn(list[i].tf_);
				list.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Registers a category for reset and scaling and gives it its own parent. Lists are keyed by
	/// reference, and registering one twice makes Dictionary.Add throw ArgumentException.
	/// </summary>
	void IconListAdd(List<IconControl> list, string set_name)
	{
		all_Icon_List.Add(list);
		GameObject zero_point = ZeroPointSet(set_name);
		zero_points_dic.Add(list, zero_point.transform);
	}

	void MarkerIconListAdd(List<MarkerIconControl> list, string set_name)
	{
		all_marker_Icon_List.Add(list);
		GameObject zero_point = ZeroPointSet(set_name);
		zero_points_dic_marker.Add(list, zero_point.transform);
	}

	/// <summary>
	/// Zeros the point set.
	/// アイコン、マーカーの親オブジェクトの作成
	/// </summary>
	/// <returns>The point set.</returns>
	/// <param name="set_name">Set name.</param>
    public GameObject ZeroPointSet(string set_name)
	{
		// The object sits at the zero point's origin, so its children share icon_zero_point's
		// frame.
		GameObject zero_pint = new GameObject();
		zero_pint.transform.parent = icon_zero_point;
		zero_pint.transform.localPosition = Vector3.zero;
		// The name is upper-cased, so "special" becomes "SPECIAL_icons".
		set_name = set_name.ToUpper();
		zero_pint.name = set_name + "_icons";
		return zero_pint;
	}

	/// <summary>
	/// One list of pooled icon controls per map category, filled by the update paths that
	/// IconsUpdate picks.
	/// </summary>
	List<IconControl> enemy_list_ = new List<IconControl>();		//敵
	List<IconControl> hostage_list_ = new List<IconControl>();		//人質
	List<IconControl> heli_list_ = new List<IconControl>();			//ヘリ
	List<IconControl> vehicle_list_ = new List<IconControl>();			//車両
	List<IconControl> emplacement_list_ = new List<IconControl>();			//設置兵器
	List<IconControl> camera_list_ = new List<IconControl>();			//カメラ
	List<IconControl> special_list_ = new List<IconControl>();			//特殊
	List<IconControl> animal_list_ = new List<IconControl>();			//動物
	List<IconControl> cbox_list_ = new List<IconControl>();
	List<IconControl> buddy_list_ = new List<IconControl>();
	List<IconControl> buddy_d_list_ = new List<IconControl>();
	List<IconControl> decoy_list_ = new List<IconControl>();
	List<IconControl> walkergear_list_ = new List<IconControl>();
	List<IconControl> collection_list_ = new List<IconControl>();
	List<IconControl> sahelan_list_ = new List<IconControl>();
	List<IconControl> uav_list_ = new List<IconControl>();
	List<IconControl> crack_list_ = new List<IconControl>();
	List<IconControl> intelli_file_list_ = new List<IconControl>();
	List<IconControl> capture_cage_list_ = new List<IconControl>();
	List<IconControl> fob_ene_list_ = new List<IconControl>();
	List<IconControl> pickble_list_ = new List<IconControl>();
	List<IconControl> worm_hole_list_ = new List<IconControl>();
	List<IconControl> fob_practice_list_ = new List<IconControl>();
	List<IconControl> landing_zone_list_ = new List<IconControl>();
	List<IconControl> snipe_point_list_ = new List<IconControl>();
	List<IconControl> common_list_ = new List<IconControl>();
	List<IconControl> mine_list_ = new List<IconControl>();
	List<IconControl> collection_system_list_ = new List<IconControl>();

	/// <summary>
	/// Every registered IconControl list, used for resets and scaling.
	/// </summary>
	List<List<IconControl>> all_Icon_List = new List<List<IconControl>>();
	/// <summary>
	/// Lists whose icons turn to face the camera angles. It holds the same list objects as
	/// all_Icon_List, plus the intelligence circle list added in Init.
	/// </summary>
	List<List<IconControl>> bilboad_Icon_List = new List<List<IconControl>>();
	/// <summary>
	/// Buildings have their own list type and are handled separately in the scale and rotation
	/// loops.
	/// </summary>
	List<BuildIconControl> building_list_ = new List<BuildIconControl>();

	/// <summary>
	/// Maps each registered list, by reference, to the parent transform its new icons are placed
	/// under.
	/// </summary>
	Dictionary<List<IconControl>, Transform> zero_points_dic = new Dictionary<List<IconControl>, Transform>();

	List<MarkerIconControl> quest_area_list_ = new List<MarkerIconControl>();
	List<MarkerIconControl> marker_list_ = new List<MarkerIconControl>();
	List<MarkerIconControl> target_list_ = new List<MarkerIconControl>();
	List<MarkerIconControl> rendezvous_list_ = new List<MarkerIconControl>();
	List<MarkerIconControl> supply_point_list_ = new List<MarkerIconControl>();

	/// <summary>
	/// Every registered marker list and its parent; rendezvous toggling reads this dictionary.
	/// </summary>
	List<List<MarkerIconControl>> all_marker_Icon_List = new List<List<MarkerIconControl>>();
	Dictionary<List<MarkerIconControl>, Transform> zero_points_dic_marker = new Dictionary<List<MarkerIconControl>, Transform>();

	List<DescriptionList> description_list_ = new List<DescriptionList>();//各検問の情報

	/// <summary>
	/// Letters for player markers, filled in Init; empty until then.
	/// </summary>
	List<string> upperAlphabets = new List<string>();

	/// <summary>
	/// Awake this instance.
	/// 途中で作りだしだリストの登録漏れ以外はStartで処理を行わない。
	/// </summary>
	void Awake()
	{
		// Awake registers every list and creates its parent before any command can arrive. Lists
		// registered here are found in zero_points_dic by the creation paths.
		IconListAdd(enemy_list_, "ENEMY");						//敵のリスト
		IconListAdd(fob_ene_list_, "FOB_ENEMY");
		IconListAdd(hostage_list_, "HOSTAGE");					//人質のリスト
		IconListAdd(heli_list_, "HELI");						//ヘリのリスト
		IconListAdd(vehicle_list_, "VEHICLE");						//車両歩哨のリスト
		IconListAdd(emplacement_list_, "GIMMICK");					//設置兵器のリスト
		IconListAdd(camera_list_, "CAMERA");					//カメラ監視のリスト
		IconListAdd(special_list_, "special");					//特殊ユニットのリスト
		IconListAdd(common_list_, "common");					//特殊ユニットのリスト
		IconListAdd(animal_list_, "ANIMAL");						//動物のリスト
		IconListAdd(cbox_list_, "CBOX");
		IconListAdd(buddy_list_, "BUDDY");
		IconListAdd(buddy_d_list_, "BUDDY_D");
		IconListAdd(decoy_list_, "DECOY");
		IconListAdd(walkergear_list_, "walkergear");
		IconListAdd(collection_list_, "collection");
		IconListAdd(sahelan_list_, "sahelan");
		IconListAdd(pickble_list_, "pickble");
		IconListAdd(worm_hole_list_, "worm_hole");
		IconListAdd(fob_practice_list_, "fob_practice");
		IconListAdd(uav_list_, "uav");
		IconListAdd(crack_list_, "crack_name");
		IconListAdd(intelli_file_list_, "intelli_file");
		IconListAdd(capture_cage_list_, "capture_cage");
		IconListAdd(snipe_point_list_, "snipe_point");
		// The snipe and landing zone parents start hidden until SnipePointActive or
		// LandingZoneActive shows them.
		zero_points_dic[snipe_point_list_].gameObject.SetActive(false);
		IconListAdd(landing_zone_list_, "landing_zone");
		zero_points_dic[landing_zone_list_].gameObject.SetActive(false);

		IconListAdd(collection_system_list_, "collection_system");

		IconListAdd(mine_list_, "mine");

		MarkerIconListAdd(marker_list_, "marker");				//マーカーリスト（比較作成の為、独自処理の無い領域別と一緒に併記
		MarkerIconListAdd(target_list_, "target");				//目的地のアイコンリスト
		MarkerIconListAdd(quest_area_list_, "quast_area");		//領域別の結界のアイコンリストを生成 ※作り方違うので注意※
		MarkerIconListAdd(rendezvous_list_, "rendezvous");				//目的地のアイコンリスト
		MarkerIconListAdd(supply_point_list_, "Supply");		//目的地のアイコンリスト

		//ビルボード処理を行うアイコン管理リスト群
        bilboad_Icon_List.Add(enemy_list_);						//敵のリスト
        bilboad_Icon_List.Add(fob_ene_list_);
        bilboad_Icon_List.Add(hostage_list_);					//人質のリスト
		bilboad_Icon_List.Add(heli_list_);						//ヘリのリスト
		bilboad_Icon_List.Add(vehicle_list_);						//車両歩哨のリスト
		bilboad_Icon_List.Add(emplacement_list_);					//設置兵器のリスト
		bilboad_Icon_List.Add(camera_list_);					//カメラ監視のリスト
		bilboad_Icon_List.Add(special_list_);					//特殊ユニットのリスト
		bilboad_Icon_List.Add(common_list_);					//ギミックのリスト
		bilboad_Icon_List.Add(mine_list_);					//地雷のリスト
		bilboad_Icon_List.Add(animal_list_);						//動物のリスト
		bilboad_Icon_List.Add(capture_cage_list_);
		bilboad_Icon_List.Add(cbox_list_);
		bilboad_Icon_List.Add(buddy_list_);
		bilboad_Icon_List.Add(buddy_d_list_);
		bilboad_Icon_List.Add(decoy_list_);
		bilboad_Icon_List.Add(walkergear_list_);
		bilboad_Icon_List.Add(collection_list_);
		bilboad_Icon_List.Add(sahelan_list_);
		bilboad_Icon_List.Add(pickble_list_);
		bilboad_Icon_List.Add(worm_hole_list_);
		bilboad_Icon_List.Add(fob_practice_list_);
		bilboad_Icon_List.Add(uav_list_);
		bilboad_Icon_List.Add(crack_list_);
		bilboad_Icon_List.Add(collection_system_list_);
		bilboad_Icon_List.Add(intelli_file_list_);
		bilboad_Icon_List.Add(landing_zone_list_);
		bilboad_Icon_List.Add(snipe_point_list_);
	}

	public void Init( MoveCameraSystem camera, TextManager text_manager )
	{
		// Must be called before IconsUpdate, since every update path uses the pool, the converter
		// and the camera's zoom.
		meve_camera_ = camera;
		text_manager_ = text_manager;
		list_conector_ = new ListConector();
		map_Pool = gameObject.GetComponent<PathologicalGames.SpawnPool>();
		position_converter_ = gameObject.GetComponent<PositionConverter>();
		inteligence_circl_manager_ = gameObject.GetComponent<IntelligenceCirclManager>();
		inteligence_circl_manager_.Init( this );
		// The circle list is added to the billboard list, so IconesRotate and IconUpdate's
		// billboard check also cover intelligence circles.
		bilboad_Icon_List.Add( inteligence_circl_manager_.InteliCircleList );

		//最終地点初期化
		if( LastKnown_ != null )
		{
			LastKnown_.name = "marker_info_lost_position:P";
			LastKnown_.SetActive(false);
		}


		// The inclusive bound gives 26 entries; the post-increment adds 'A' first and ends at 'Z'.
		int capacity = 25;
		char a = 'A';
		for(var i = 0; i <= capacity; i++)
		{
			upperAlphabets.Add( a++.ToString() );
		}
	}
}
