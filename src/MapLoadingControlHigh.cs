/*
 * A map tile that steps one interval when a collider tagged Top, Under, Right or Left enters its
 * trigger. It then shifts its tile id by a row or a column and loads the matching texture from a
 * shared AssetBundle. Tiles share static state: the list of loading tiles behind MapLoading, and a
 * load counter that pauses every tile while a garbage collection and unused-asset unload runs.
 * ResetTexture restores the default texture and hides the map object before each new load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapLoadingControlHigh : MonoBehaviour {

	public Transform tf_;

	[SerializeField]
	private string read_faile = string.Empty;											//読み込んだファイル名

	[SerializeField]
	private int sprite_id_num;															//読み込んだ番号から取得したID	
	public int SpriteID{ get {return sprite_id_num;} set{sprite_id_num = value;} }

	[SerializeField]
	private MapType map_type = MapType.kHeight;
	public MapType SetMapType{set{ map_type = value;}}
	
	[SerializeField]
	private GameObject map_obj_;

	private const int InvalidCountNum = -1;				//非有効値
	private const int MaxReadCountNum = 192;			//n回テクスチャを読んだら解放する
	private static List<MapLoadingControlHigh> loading_count_list = new List<MapLoadingControlHigh>();	//読み込み中を知る
	/// <summary>
	/// This counts loads since the last unload, and InvalidCountNum marks an unload in progress.
	/// </summary>
	private static int read_counter_ = 0;
	private static MapLoadingControlHigh unload_owner_ = null;							//解放処理を開始したタイル

	private Vector3 default_scalle = Vector3.zero;										//　通常の大きさ

	int TotalMapScaleSize = 32;															//トータルで表示する場合の大きさ

	[SerializeField]
	private Texture2D defalt_texture;

	private Material main_material_;

	private AreaNameList area_name_list;													//　エリアの名前が入ったタイプ
	public AreaNameList	SetAreaNameList{set{area_name_list = value;}}

	// ---------------------------

	public int SetTotalMapScaleSize{ set{ TotalMapScaleSize = value;} }
	public static AssetBundle asset_Bundle = null;

	private float map_scale = -1.0f;

	// ---------------------------

	public static bool MapLoading { get { return loading_count_list.Count > 0;} }

	// ---------------------------

	private float map_Interval;
	public float SetMapInterval{ set{map_Interval = value;} }



	// ---------------------------

	public void MapChange(MapType type)
	{
		map_type = type;
		ResetTexture();
		SetTexture ();
	}

	// --------------------------------

	public void SetMapScale(float map_scale_, float scale) 
	{
		// The first argument scales the tile, and the second is the step used for tile ids.
		map_scale = scale;
		tf_.localScale = new Vector3(map_scale_, map_scale_, 1.0f);
		ResetTexture();
		SetTexture ();
	}

	// --------------------------------

	public void MapDisable() 
	{
		tf_.localScale = default_scalle;
		ResetTexture();
	}

	// --------------------------------

	public static IEnumerator UnloadUnusedCoroutine() {
		System.GC.Collect();
		yield return Resources.UnloadUnusedAssets();
		// Three more frames pass before the counter reset lets waiting tiles load again.
		int wait_frame = 3;
		while (wait_frame > 0) {
			yield return null;
			--wait_frame;
		}
		read_counter_ = 0;
	}

	// ----------------------------

	private void MapMoveOut(bool vertical , bool plus){

		ResetTexture();

		if (vertical) 
		{
			if (plus) 
			{
				tf_.Translate(Vector3.down* map_Interval);
				// With TotalMapScaleSize 32 and map_scale 1, Top adds 32 to the id and Right
				// subtracts 1.
				sprite_id_num += (int)(TotalMapScaleSize * map_scale);
			} else 
			{
				tf_.Translate (Vector3.up * map_Interval);
				sprite_id_num -= (int)(TotalMapScaleSize * map_scale);
			}
		}else {

			if(plus) 
			{
				tf_.Translate (Vector3.left * map_Interval); 
				sprite_id_num -= (int)map_scale;

			} else 
			{
				tf_.Translate (Vector3.right * map_Interval);
				sprite_id_num += (int)map_scale;
			}
		}
		SetTexture ();
	}

	private void SetTexture()
	{
		bool ret_check = false;

		//単純なf行列で行けるかの判別
		if (sprite_id_num < 0)
		{
			// Ids outside 0 to TotalMapScaleSize² - 1 (0 to 1023 for 32), or a position past the
			// left, right or bottom edge, stop here and leave the tile hidden.
			ret_check = true;
		}else if((TotalMapScaleSize * TotalMapScaleSize) <= sprite_id_num)
		{
			ret_check = true;
		}else 
		{
			float self_scale = tf_.localScale.x;
			Vector3 self_tf = tf_.localPosition;
			if(self_tf.x <= - self_scale)
			{	//左
				ret_check = true;
			}else if(self_tf.x >= self_scale * TotalMapScaleSize)
			{	//右
				ret_check = true;
			}else if(self_tf.y <= -self_scale * TotalMapScaleSize)
			{	//下
				ret_check = true;
			}
		}
		
		//画面外なら読みに行かない
		if(ret_check){
			return;
		}

		if (area_name_list == null)
		{
			map_obj_.SetActive(false);
			return;
		}

		//文字列の取得
		string get_name = string.Empty;
		// Map types other than Photo and Height leave the base name empty.
		switch(map_type)
		{
		case MapType.kPhoto: 
			get_name = area_name_list.photo_name;
			break;
		case MapType.kHeight:
			get_name = area_name_list.height_name;
			break;
		}


		//文字列の作成
		if(area_name_list.area_type == MapAreaType.kAHDS) {
			// Ids 0 to 3 and 12 and above read file 01. Other ids use the id plus one with two
			// digits, so id 5 reads name06.
			if ((sprite_id_num <= 3) || (12 <= sprite_id_num)){
				read_faile = string.Format(get_name +"{0:D2}", 1);
			}else {
				read_faile = string.Format(get_name +"{0:D2}",(sprite_id_num + 1));
			}
		}else if(area_name_list.area_type == MapAreaType.kMafr) {

			// Above a grid of 8, ids up to 47 read name0. Id 50 gives 50 % 16 = 2 and also reads
			// name0, while id 51 reads name51.
			if (TotalMapScaleSize <= 4)
			{
				read_faile = string.Format(get_name + "{0:D1}", sprite_id_num);
			}else if(TotalMapScaleSize <= 8)
			{
				if(sprite_id_num <= 7)
				{
					read_faile = string.Format(get_name + "{0:D1}", 0);
				}else if((sprite_id_num%8) <= 0)
				{
					read_faile = string.Format(get_name + "{0:D1}", 0);
				}else 
				{
					read_faile = string.Format(get_name + "{0:D1}", sprite_id_num);
				}
			}else if(sprite_id_num <= 47)
			{
				read_faile = string.Format(get_name + "{0:D1}", 0);

			}else if((sprite_id_num%16) <= 2)
			{
				read_faile = string.Format(get_name + "{0:D1}", 0);
			}else 
			{
				read_faile = string.Format(get_name + "{0:D1}", sprite_id_num);
			}

			
		}else {
			read_faile = string.Format(get_name +"{0:D1}", sprite_id_num);
		}

		StartCoroutine (SetTextureCoroutine(get_name));

	}

	private IEnumerator SetTextureCoroutine(string map_name) {
		if(!loading_count_list.Contains(this))
		{
			loading_count_list.Add (this);
		}

		// With no unload running, this load is counted and may start an unload that it then waits
		// for. Otherwise it waits each frame until the unload resets the counter. A null result
		// makes the yield wait one frame.
		if(read_counter_ != InvalidCountNum) {
			yield return UnloadCounter();
		}else
		{
			while(read_counter_ == InvalidCountNum)
			{
				yield return 0;
			}
		}

		Texture2D new_texture = null;

		// If ResetTexture ran meanwhile, read_faile is null and nothing loads. A texture missing
		// from the bundle also leaves the tile hidden.
		if (read_faile != null && asset_Bundle != null) 
		{
			new_texture = asset_Bundle.Load(read_faile, typeof(Texture2D)) as Texture2D;
			if (new_texture != null) 
			{
				map_obj_.SetActive(true);
				main_material_.mainTexture = new_texture;
			}
		}			


		if(loading_count_list.Contains(this))
		{
			loading_count_list.Remove(this);
		}

	}

	// --------------------------------

	private Coroutine UnloadCounter() {
		read_counter_++;
		// The 193rd load since the last reset starts the unload, and this tile becomes the owner
		// that OnDisable checks.
		if(read_counter_ > MaxReadCountNum){
			read_counter_ = InvalidCountNum;
			unload_owner_ = this;
			return StartCoroutine(UnloadUnusedCoroutine());
		}
		return null;
	}

	// ----------------------------

	private void ResetTexture()
	{
		Texture old_texture = main_material_.mainTexture;

		if (old_texture == null)
		{
			main_material_.mainTexture = defalt_texture;
		}else if(old_texture.name != defalt_texture.name)
		{
			main_material_.mainTexture = defalt_texture;
		}

		// Clearing the name stops a load still waiting in SetTextureCoroutine from applying an old
		// texture.
		read_faile = null;
		map_obj_.SetActive(false);

		old_texture = null;
		
	}

	// --------------------------------

	private void Awake()
	{
		tf_ = gameObject.transform;
		default_scalle = tf_.localScale;

		// Renderer.material gives this renderer its own material copy, so setting mainTexture
		// changes only this tile.
		main_material_ = map_obj_.GetComponent<Renderer>().material;
	}
	
	// ----------------------------

	private void OnTrigger(string tag){
		
		switch (tag)
		{
		case "Top":
			MapMoveOut(true, true);
			break;
		case "Under":
			MapMoveOut(true, false);
			break;
		case "Right":
			MapMoveOut(false, true);
			break;
		case "Left":
			MapMoveOut(false, false);
			break;
		default:
			break;
		}
	}

	// ----------------------------

	private void OnTriggerEnter(Collider target_collider)
	{
		OnTrigger(target_collider.tag);
		
	}



	// ----------------------------

	void OnDisable()
	{
		// Deactivating the object stops its coroutines, so the tile removes itself here or
		// MapLoading would stay true.
		if (loading_count_list.Contains(this))
		{
			loading_count_list.Remove(this);
		}
		// An unload stopped with this tile lets loads resume and is run again by the next load.
		if (unload_owner_ == this && read_counter_ == InvalidCountNum)
		{
			// The next counted load raises the counter from 192 to 193 and starts the unload
			// again.
			read_counter_ = MaxReadCountNum;
		}
	}
	private void OnDespawned()
	{
		tf_.localScale = default_scalle;
		ResetTexture();
	}
}
