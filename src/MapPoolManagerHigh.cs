/*
 * Manages the radar map: a grid of pooled map chips, the asset bundle they draw from, and an
 * optional mother-base model. The public Change methods start coroutines that share the map_change
 * flag. Area and position changes return at once while it is set, while type and quality changes
 * wait for it to clear. An area change unloads assets and disables and despawns chips, then either
 * builds the mother base or spawns map_scale² chips and lays them out. Position and quality
 * changes recompute the top-left chip index and reassign sprite IDs, positions and name lists to
 * every chip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

// エリア切り替えを含む、マップ生成ロジック全体。
public class AreaNameList
{
	/// <summary>
	/// Asset name prefixes for the photo and height images of one area at one quality level.
	/// </summary>
	public string photo_name;
	public string height_name;
	public MapAreaType area_type = MapAreaType.kNon;
}


public class MapPoolManagerHigh : MonoBehaviour
{
	// Inspector
	[SerializeField] private int 	init_sprite_;								/// 初期化スプライトID
	[SerializeField] private Transform	    map_camera_;							/// マップ上右端
	[SerializeField] private GameObject	    trigger_obj;							/// 移動さらせる額縁上のトリガ
	/// <summary>
	/// Only element 0 is read, as an offset added to every move position.
	/// </summary>
	[SerializeField] private List<Vector3>	map_zero_pos_list = new List<Vector3>();/// マップ位置情報座標
	[SerializeField] private RadarSystem	radar_system;							/// レーダー更新
	[SerializeField] private Transform      spawn_prefab;
	[SerializeField] private GameObject     my_base_prefab;

	float	Map_Size											= 1000.0f;				/// マップサイズ
	List<Transform>	map_transform_list							= new List<Transform>();/// マップ管理
	List<MapLoadingControlHigh> map_load_list					= new List<MapLoadingControlHigh>();
	private List<AreaNameList>	area_name_lists_quba_			= new List<AreaNameList>();
	/// <summary>
	/// These lists hold three entries each, looked up by (int)map_quality_type_.
	/// </summary>
	private List<AreaNameList>	area_name_lists_afgh_			= new List<AreaNameList>();
	private List<AreaNameList>	area_name_lists_mafr_			= new List<AreaNameList>();

	MapAssetBundleLoader	map_aseet_loader_;       // アセットバンドルからのロード

	MapType map_type	= MapType.kHeight;			/// マップタイプ
	/// <summary>
	/// Also the row stride used when numbering sprite IDs in MoveMapImageOject.
	/// </summary>
	int total_map_scale	= 32;						/// マップ全体のマス数
	float map_chipe_size = 250f;					/// 全体を縮尺した（実際のサイズ）とてのマップの大きさ
	/// <summary>
	/// Chips per side of the visible grid; map_scale² chip objects are spawned.
	/// </summary>
	int map_scale = 8;
	/// <summary>
	/// Trigger frame scale per quality, indexed by (int) of the quality type; MapPositionSet also
	/// uses it to scale the top-left offset.
	/// </summary>
	Vector3[] trriger_scale_list = new Vector3[]
	{
		new Vector3(1.0f, 1.0f, 1.0f),
		new Vector3(2.0f, 2.0f, 1.0f),
		new Vector3(4.0f, 4.0f, 1.0f),
	};

	Vector3 topleft_pos = new Vector3(-155.0f, 155.0f, 0f);	

	GameObject			my_base_obj			= null;	// 表示中のマザーベースGameObject

	PathologicalGames.SpawnPool spawn_pool;

	MapAreaType map_area_type;
	public  bool		isMapChange{ get { return map_change; } }
	/// <summary>
	/// Set while an area, type or position change runs. Quality and type coroutines wait on it, and
	/// MapPositionSet clears it when the layout is done.
	/// </summary>
	bool	map_change;
	/// <summary>
	/// Makes a second CreateMatherBase wait until the running one finishes.
	/// </summary>
	bool	mb_create;

	public MapType MapType
	{
		get { return map_type; }
		set { map_type = value; }
	}

	MapQualityType		map_quality_type_;

	AreaStatus  area_status;	// エリアの定義が入った箱
	Transform map_zero_ts;		// マップ上の基準座標
	
	void Start()
	{
		// Without high loading the quality starts at medium; otherwise the field keeps its default
		// value.
		if(!radar_system.MapHighLoad) 
		{
			map_quality_type_ = MapQualityType.kMedium;
		}
		
		AreaNameListInitialization();

		area_status     = radar_system.GetAreaStatus;
		map_area_type   = area_status.GetAreaType();
		total_map_scale = area_status.GetMapTotalScale();
		map_scale       = area_status.GetMapScale();
		Map_Size        = area_status.GetMapSize();

		// Needs scene objects named "MapZeroPoint" and "AssetBundleLoader"; if either is absent,
		// Find returns null and the member access throws.
		map_zero_ts     = GameObject.Find("MapZeroPoint").transform;

		map_aseet_loader_ = GameObject.Find("AssetBundleLoader").GetComponent<MapAssetBundleLoader>();	

		spawn_pool		  = GetComponent<PathologicalGames.SpawnPool>();
	}

	// ================================================================= //

	private void AreaNameListInitialization()
	{
		// Quba has a single entry, and MoveMapImageOject always uses index 0 for it.
		area_name_lists_quba_.Add( new AreaNameList() );
		area_name_lists_quba_[0].photo_name		= "StMapSample";
		area_name_lists_quba_[0].height_name	= "MapSample";
		area_name_lists_quba_[0].area_type		= MapAreaType.kQubaBase;

		for(int i=0; i<=2; i++)
		{
			area_name_lists_afgh_.Add( new AreaNameList() );
			area_name_lists_afgh_[i].area_type	= MapAreaType.kAfgh;
		}
		// MoveMapImageOject picks entries by (int)map_quality_type_, so indices 0, 1 and 2 carry
		// the HIGH, medium and low names.
		area_name_lists_afgh_[0].photo_name		= "map_afgh_photo_HIGH-";
		area_name_lists_afgh_[0].height_name	= "map_afgh_height_HIGH-";
		area_name_lists_afgh_[1].photo_name		= "map_afgh_photo_medium-";
		area_name_lists_afgh_[1].height_name	= "map_afgh_height_medium-";
		area_name_lists_afgh_[2].photo_name		= "map_afgh_photo_low-";
		area_name_lists_afgh_[2].height_name	= "map_afgh_height_low-";

		for(int i=0; i<=2; i++)
		{
			area_name_lists_mafr_.Add( new AreaNameList() );
			area_name_lists_mafr_[i].area_type	= MapAreaType.kMafr;
		}
		area_name_lists_mafr_[0].photo_name		= "map_mafr_photo_HIGH-";
		area_name_lists_mafr_[0].height_name	= "map_mafr_height_HIGH-";
		area_name_lists_mafr_[1].photo_name		= "map_mafr_photo_medium-";
		area_name_lists_mafr_[1].height_name	= "map_mafr_height_medium-";
		area_name_lists_mafr_[2].photo_name		= "map_mafr_photo_low-";
		area_name_lists_mafr_[2].height_name	= "map_mafr_height_low-";
	}

	// 基地/エリアを変更する
	// ex) ベース→カラベリオ・ミッション地下
	//     ベース→アフガニスタン
	public void ChangeMapArea()
	{
		if (map_change) { return; }
		if(map_area_type == radar_system.GetAreaStatus.GetAreaType()) 	{ return;	}
		// ChangeMapQualityCoroutine is started by name, which is what lets it be stopped by name;
		// an area change thus cancels a pending quality change.
		StopCoroutine("ChangeMapQualityCoroutine");
		StartCoroutine( ChangeMapAreaCoroutine() );
	}

	public void ChangeMapType(MapType change_type)
	{
        if (map_area_type == MapAreaType.kMyBase)
            return;

		// map_type is set before the coroutine runs. ChangeMapTypeCoroutine compares against it
		// after waiting, so among queued requests only those matching the latest value proceed.
		map_type	= change_type;
		StartCoroutine( ChangeMapTypeCoroutine(change_type) );
	}

	public void ChangeMapQuality(MapQualityType quality)
	{
        // Relies on enum order: kMyBase and every area type after it skip quality changes.
        if (map_area_type >= MapAreaType.kMyBase)
            return;

		if (map_quality_type_ == quality) { return; }

		StopCoroutine("ChangeMapQualityCoroutine");
		// Started by name so a newer request can stop an older one still waiting on map_change.
		StartCoroutine("ChangeMapQualityCoroutine", quality);
	}

	public void ChangeMapPosition(Vector3 move_pos)
	{
		if (map_area_type >= MapAreaType.kMyBase) { return;  }
		if (map_change) { return;  }
		StopCoroutine("ChangeMapQualityCoroutine");
		StartCoroutine( ChangeMapPositionCoroutine(move_pos) );
	}

	public MapQualityType GetMapQualityType()
	{
		return map_quality_type_;
	}

	#region MB関連 
	public void UpdateMatherBaseParam()
	{
		StartCoroutine( CreateMatherBase() );
	}

	public IEnumerator CreateMatherBase()
	{
		
		radar_system.IndicatorOn();

		// Waits out a running build, so two mother bases are not built at the same time.
		while(mb_create) { yield return null; }

		mb_create = true;

		DestroyMatherBase();     
		
		string mb_json = radar_system.mb_json;

		if (!string.IsNullOrEmpty(mb_json))                       
		{
			// ネットワークにリクエストを送ってから帰ってくるまで時間が掛かるので、ゲームオブジェクトにしておいて、表示・非表示の管理を行う。
			my_base_obj = (GameObject)Instantiate(my_base_prefab);
			MbMotherBase mb   = my_base_obj.GetComponent<MbMotherBase>();
			
			IDictionary dict = (Json.Deserialize(mb_json)) as IDictionary;
			IList list = dict["data"] as IList;
			MbsParam mbs_param = new MbsParam ();

			// SetProperty 開始
			// MBの上がり方 
			mbs_param.m_topologyType = (ushort)(long)dict["lyt"];
		


	   		// MBの内容クラスター状態
			foreach(IDictionary data_dict in list)
			{
				#region クラスターの情報セット
				var cluster_category = (TPP.MB.ClusterCategory)(byte)(long)data_dict["clst"];
				var cluster_grade	 = (TPP.MB.ClusterGrade)(byte)(long)data_dict["grd"];
				var cluster_build    = (TPP.MB.ClusterBuildStatus)(byte)(long)data_dict["bld"];
				var sp_step 	     = (TPP.MB.SpecialPlatformStep)(byte)(long)data_dict["spcl"];
				// Only these seven categories reach SetClusterParam; any other value is skipped.
				switch(cluster_category)
				{
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND :
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMBAT :
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_DEVELOP :
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_BASE_DEV :
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_SUPPORT :
				    case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_SPY :
					case TPP.MB.ClusterCategory.CLUSTER_CATEGORY_MEDICAL :
							mbs_param.SetClusterParam(cluster_category,
													  cluster_grade,
													  cluster_build,
													  sp_step);
							break;
				}
				#endregion クラスターの情報セット
			}


			MbStage.is_show_all_ = false;
			mb.Initialize(map_zero_ts, Vector3.zero, mbs_param);
			mb.Show ();
			mb.transform.localScale = new Vector3(100 / IconManager.Reduced_Scale, 100 / IconManager.Reduced_Scale, 1);
		}
		
		// One frame passes before the flag clears.
		yield return null;
		mb_create = false;

	}

	public void DestroyMatherBase()
	{
		// Only an active mother base is destroyed; an inactive one stays and my_base_obj keeps
		// referring to it.
		if( my_base_obj != null  && my_base_obj.activeSelf )
		{
		   DestroyImmediate(my_base_obj);
		   my_base_obj = null;
		}
	}
	#endregion MB関連

	#region Async 位置コントロール
	IEnumerator ChangeMapPositionCoroutine(Vector3 move_pos)
	{
		map_change = true;
		yield return StartCoroutine( MapPositionSet(move_pos) );
		map_change = false;
	}
	#endregion

	#region Async 基地/エリアを移動する
	/// 基地/エリアを移動する
	/// ex) ベース→カラベリオ・ミッション地下
	///     ベース→アフガニスタン
	IEnumerator ChangeMapAreaCoroutine()
	{	
		// エリア切り替え中のフラグ
		map_change		= true;

		// エリアの定義
		area_status		= radar_system.GetAreaStatus;

		// いろいろ設定しなおす　カメラを画像上に映すか映さないか
		map_type		= radar_system.GetMapType == RadarMapType.kPhoto ? MapType.kPhoto : MapType.kHeight;
		
		// エリアの種類
		map_area_type   = area_status.GetAreaType();
		// マップの設定
		map_quality_type_ = (radar_system.MapHighLoad) ? MapQualityType.kHigh : MapQualityType.kMedium;
		// The Quba base always uses high quality, whatever the radar setting.
		if(map_area_type == MapAreaType.kQubaBase){	map_quality_type_	= MapQualityType.kHigh;	}


		// マップは幅と高さの比率を同じにする設定
		total_map_scale = area_status.GetMapTotalScale();
		map_scale       = area_status.GetMapScale();
		Map_Size        = area_status.GetMapSize();

		// アセットバンドルのロードとアンロード
		map_aseet_loader_.AssetsUnload();       // Unload

		// Every chip drops its image before the pool is emptied.
		yield return DisableMapCoroutine();
		
		spawn_pool.DespawnAll();                                                    // 全部消す	

		// MB以外のエリアへの移動	
		if     (map_area_type == MapAreaType.kMyBase) {                             // 	MBだったら
			yield return StartCoroutine( CreateMatherBase() );
		} else if(map_area_type == MapAreaType.kNon) {			                    // 	kNonだったら
			DestroyMatherBase();
			// For kNon the flag clears and the coroutine ends here, leaving CameraMoveRock as it
			// was.
			map_change = false;
			yield break;
		} else {
			DestroyMatherBase();
			// アセットバンドルからロード
			if(map_area_type < MapAreaType.kMyBase) {
				map_aseet_loader_.ChangeAssetBundle(true);
				MapLoadingControlHigh.asset_Bundle = map_aseet_loader_.GetAssetBundleMap;
			}

			// MapQualityに合わせてマップの分割数と全体サイズを計算
			SetMapScale(map_quality_type_);

			yield return StartCoroutine( MapListSetCoroutine() );
		}
		
		map_change = false;
		
		// カメラのロックを解除する
		radar_system.GetMoveCameraSystem.CameraMoveRock = false;
	}

	IEnumerator ChangeMapTypeCoroutine(MapType change_map)
	{	
		// 途中で邪魔されないように、マップが変更中だったら待機
		while(map_change) { yield return null; }
		// If another ChangeMapType call changed map_type while this one waited, this request is
		// dropped.
		if(map_type != change_map) { yield break; }
		map_change = true;

		// =========================================================//
		map_aseet_loader_.AssetsUnload();
		map_aseet_loader_.ChangeAssetBundle(true);
		MapLoadingControlHigh.asset_Bundle = map_aseet_loader_.GetAssetBundleMap;

		// マップのタイプを変えるときにも、一個一個交代するように
		int count = 0;
		radar_system.IndicatorOn();

		foreach(MapLoadingControlHigh map_ in map_load_list)
		{
			map_.SetTotalMapScaleSize	= total_map_scale;
			map_.MapChange(map_type);
			
			++count;
			// Four chips change per frame, so 64 chips take 16 frames.
			if(count %4 == 0)
			{
				yield return null;
			}
		}

		yield return StartCoroutine( MapLoadingControlHigh.UnloadUnusedCoroutine() );
		System.GC.Collect();

		map_change = false;
	}

	IEnumerator ChangeMapQualityCoroutine(MapQualityType quality)
	{	
		while(map_change) { yield return null; }

		if(map_area_type == MapAreaType.kQubaBase)	{ map_quality_type_	= MapQualityType.kHigh; }
		else										{ map_quality_type_	= quality; }
	
		// クオリティが下がるときは、1枚のマップチップの大きさを半分にする
		// (2のL乗)の繰り返し処理　　全体マスに　クオリティを足したの乗数のべき乗
		int n = (int)Mathf.Log(area_status.GetMapTotalScale(), 2) - (int)map_quality_type_;
		total_map_scale = Mathf.Max(Mathf.Min((int)Mathf.Pow(2, n), area_status.GetMapTotalScale()),1);

		// マップ画像を解放
		yield return StartCoroutine(DisableMapCoroutine());

		SetMapScale(map_quality_type_);

		// 全体compositetextureを再度生成する必要がある
		if(map_area_type != MapAreaType.kQubaBase) 
		{
			map_aseet_loader_.ChangeAssetBundle(true);

			// Polls each frame until the loader exposes a bundle.
			while(map_aseet_loader_.GetAssetBundleMap==null) {  yield return 0; }

			MapLoadingControlHigh.asset_Bundle = map_aseet_loader_.GetAssetBundleMap;
		}

		// マップのタイプを変えるときにも、一個一個交代するようにしといた
		yield return StartCoroutine(MapPositionSet(map_camera_.localPosition));
	}


		IEnumerator MapListSetCoroutine()
		{
			// クオリティが下がるときは、1枚のマップチップの大きさを半分にする
			// (2のL乗)の繰り返し処理　　全体マスに　クオリティを足したの乗数のべき乗
			int n = (int)Mathf.Log(area_status.GetMapTotalScale(), 2) - (int)map_quality_type_;
			// Same chips-per-row formula as in ChangeMapQualityCoroutine.
			total_map_scale = Mathf.Max(Mathf.Min((int)Mathf.Pow(2, n), area_status.GetMapTotalScale()),1);

			// 全体compositetextureを再度生成する必要がある
			// キャンバスサイズと下の名前は、map_quuality_typeによって変わる
			trigger_obj.SetActive(false);

			// マップ画像を元にMap画像生成
			yield return StartCoroutine( CreateMapImageOject() );

			yield return StartCoroutine(MapPositionSet(map_camera_.localPosition));

			map_change = false;
		}

		IEnumerator CreateMapImageOject()
		{
			//　Spawnプールから新しい画像を入れる
			map_transform_list.Clear();
			map_load_list.Clear();
			
			// Spawns map_scale × map_scale chips, 64 for a map_scale of 8. It yields after indices
			// 0, 4, 8 and so on, so only a few spawn per frame.
			for(int i = 0; i< map_scale*map_scale ; i++)
			{ 
				map_transform_list.Add (spawn_pool.Spawn(spawn_prefab));
				// Each spawned chip needs a MapLoadingControlHigh in its children; this list stays
				// index-aligned with map_transform_list.
				map_load_list.Add(map_transform_list[map_transform_list.Count-1].gameObject.GetComponentInChildren<MapLoadingControlHigh>());
	
				if (i %4 == 0)
				{
					yield return 0;
				}
			}
		}

		IEnumerator MapPositionSet(Vector3 move_pos)
		{
			// With map_scale 8 this is (-155, 155) × 7/8 = (-135.625, 135.625); the conversion to
			// Vector2 drops z.
			Vector2 topleft      = topleft_pos / map_scale * (map_scale - 1);
			// Turns the position into columns of width map_chipe_size / map_scale; a chip size of
			// 250 and a map_scale of 8 give 31.25 units per column.
			float  x_count      = (move_pos.x + map_zero_pos_list[0].x + topleft.x * trriger_scale_list[(int)map_quality_type_].x - area_status.GetSpriteZeroPos().x) / (map_chipe_size / map_scale);
			float  y_count      = -(move_pos.y + map_zero_pos_list[0].y + topleft.y * trriger_scale_list[(int)map_quality_type_].y - area_status.GetSpriteZeroPos().y) / (map_chipe_size / map_scale);
			if(y_count < 0) {	y_count = 0f;	}	// 端数の誤差対策
			// x is rounded and y floored. With x_count 2.4, y_count 3.7 and total_map_scale 16
			// this gives 2 + 3 × 16 = 50, the sprite of the top-left chip.
			init_sprite_         = Mathf.RoundToInt(x_count) + Mathf.FloorToInt(y_count) * total_map_scale;
			yield return StartCoroutine(MoveMapImageOject(move_pos + map_zero_pos_list[0], Mathf.RoundToInt(x_count), Mathf.FloorToInt(y_count)));
			map_change = false;
		}

		IEnumerator MoveMapImageOject(Vector3 move, int x, int y)
		{
			// カメラの動きを止めるのと、LaodingCircleを表示するかを判別するのに、switch文つかってます
			
			radar_system.IndicatorOn();
			
			switch (map_area_type)						// もっと上でも良さそうなものだが
			{			
				case MapAreaType.kQubaBase:					// QubaBaseは16枚なので、スコープトリガーは隠す
					trigger_obj.SetActive(false);
					break;
					
				case MapAreaType.kAfgh:				
					if (map_quality_type_ == MapQualityType.kLow) { trigger_obj.SetActive(false); }	// kLowの時はもちろんEventTriggerも非表示
					else { trigger_obj.SetActive(true); }
					break;
				case MapAreaType.kMafr:	
					if (map_quality_type_ == MapQualityType.kLow) { trigger_obj.SetActive(false); }
					else { trigger_obj.SetActive(true); }
					break;
					
				default:
					trigger_obj.SetActive(true);
					break;
			}


			MapLoadingControlHigh.asset_Bundle = map_aseet_loader_.GetAssetBundleMap;

			// マップ分割数によって、ChipのDisplay表示数も増減させる　LowだったらActiveに
			transform.localPosition = new Vector3(map_chipe_size / map_scale / 2 + area_status.GetSpriteZeroPos().x, -map_chipe_size / map_scale / 2 + area_status.GetSpriteZeroPos().y, 0);   // 左上を0にした表示エリアの座標


			int pos_x = 0;
			int pos_y = 0;
			int sprite_count = 0;

			// At low quality the grid starts at column 0, row 0 and sprite 0 rather than at the
			// computed offset.
			if(map_quality_type_ != MapQualityType.kLow)
			{
				pos_x = x;
				pos_y = y;
				sprite_count = init_sprite_;
			}

			MapLoadingControlHigh ctrl = null;
			int count_ = 0;
			Vector3 tmp_pos = Vector3.zero;
			for(int i = 0; i < map_scale; i++)
			{	
				for(int j = 0; j < map_scale; j++)
				{
					// Reads map_scale² entries, so CreateMapImageOject must have run with the
					// current map_scale.
					map_load_list[count_].gameObject.SetActive(true);
					ctrl = map_load_list[count_];
					ctrl.SetMapInterval			= map_chipe_size;			// 配置する間隔ごとにカメラサイズ割る？
					ctrl.SetMapType				= map_type;					// 画像のタイプ
					ctrl.SetTotalMapScaleSize	= total_map_scale;		// 全体ののscale

					// クオリティによって多少使うファイル形式を変える
					switch (map_area_type)
					{
						// Area types not listed leave each chip's previous name list in place.
						case MapAreaType.kQubaBase:	ctrl.SetAreaNameList = area_name_lists_quba_[0];	break;
						case MapAreaType.kAfgh:		ctrl.SetAreaNameList = area_name_lists_afgh_[(int)map_quality_type_];	break;
						case MapAreaType.kMafr:		ctrl.SetAreaNameList = area_name_lists_mafr_[(int)map_quality_type_];	break;
					}

					// Sprite IDs run row by row across the whole area, starting at init_sprite_
					// unless quality is low.
					ctrl.SpriteID = sprite_count++;		// ローディングで置いてるやつの数計算　同じ番号だとファイル読み込みで干渉起きる どのイメージを取ってくるかの最初から

					// 作成マップの位置計算				chipのサイズ割るどのチップか
					tmp_pos.x   = map_chipe_size / map_scale * (j + pos_x);
					tmp_pos.y   = -map_chipe_size / map_scale * (i + pos_y);
					// オブジェクトの位置
					map_transform_list[count_].localPosition = tmp_pos;
					// 1枚の大きさを再計算
					ctrl.SetMapScale(map_chipe_size / map_scale, map_scale);
					count_++;

					if (count_ %4 == 0)
					{
						yield return 0;
					}
				}


				// Skips the columns outside the visible grid, so the next row starts under the
				// first chip. With start 50, total 16 and map_scale 8, row 0 ends at 58, and
				// adding 8 gives 66 = 50 + 16.
				sprite_count += total_map_scale - map_scale;          // W端にきたら、全体scale増やして
			}

			ctrl = null;

			// 全体像の表示
			radar_system.GetMoveCameraSystem.CameraMoveRock = false;
		}

		IEnumerator DisableMapCoroutine()
		{
			foreach(MapLoadingControlHigh map_ in map_load_list)
			{
				// Each chip releases its image first; unused assets are then unloaded and a
				// garbage collection is forced.
				map_.MapDisable();
			}
			yield return StartCoroutine( MapLoadingControlHigh.UnloadUnusedCoroutine() );
			System.GC.Collect();
		}

		// MapQualityによって自信を調整する
		void	SetMapScale(MapQualityType type)
		{
			// With Map_Size 1000 a chip covers 250, 500 or 1000 units at high, medium or low
			// quality; the Quba base always uses the full size.
			if(map_area_type != MapAreaType.kQubaBase) {
				switch (type)
				{
					case MapQualityType.kHigh:	map_chipe_size = Map_Size / 4;	break;
					case MapQualityType.kMedium:map_chipe_size = Map_Size / 2;	break;
					case MapQualityType.kLow:	map_chipe_size = Map_Size;		break;
					default:	break;
				}
			} else {
				map_chipe_size = Map_Size;
			}

			// Indexed by (int)type, so the quality value must be 0, 1 or 2.
			trigger_obj.transform.localScale = trriger_scale_list[(int)type];
		}
		

#endregion
}
