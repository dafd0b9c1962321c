/*
 * Drives a map cursor that can be set up as a plain marker, a rendezvous point, a supply point or
 * a target. Each setup calls Reset, which runs the one-time Init and returns rotations, cursor
 * positions and the chase cursor to their starting state. The setup then picks which parts show,
 * along with their sprites, colors and draw order. Every frame, Update spins the rotating parts
 * and asks the camera manager for a chase position. When one is given and chasing is on, a moving
 * cursor and an arrow are shown there. Otherwise the plain cursor comes back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カーソル操作
/// </summary>
public class MarkerControl : MonoBehaviour {
	public Transform tf_;
	[SerializeField] private Transform move_cursor_tf_;				//ほぼバグ用で、実質はchara_tf_で問題ない挙動
	[SerializeField] private GameObject cursor_obj;

	[SerializeField] private Transform arrow_;				//到達地点への経路矢印

	[SerializeField] private Transform main_cursor_;				//単体用マーカー
	[SerializeField] private tk2dSprite maker_inside_sprite_;		//単体用マーカー内のsprite

	[SerializeField] private Transform chara_tf_;				//めもし
	/// <summary>
	/// GetIconVisibleは、アイコンが画面内部かを検査する判定
	/// </summary>
	public bool GetIconVisible{
		get{ return icon_visible; }
	}

	/// <summary>
	/// デバッグ等で使用
	/// </summary>
	public string SetColliderName{
		set{ main_cursor_.name = value; }
	}

	/// <summary>
	/// Corner cursors. Init captures their local positions once as the unit layout that the radius
	/// methods multiply.
	/// </summary>
	[SerializeField] private List<Transform> cursors_ = new List<Transform>();
	/// <summary>
	/// Init picks the moving, arrow and main sprites out of this list by object name. SetSprites
	/// recolors every entry.
	/// </summary>
	[SerializeField] private List<tk2dSprite> sprite_list_ = new List<tk2dSprite>();

  private Transform cursor_obj_tf;
  private List<Vector3> cursors_pos = new List<Vector3>();
  private tk2dSprite allow_sprite_;
  private tk2dSprite move_cursor_sprite_;
  private tk2dSprite main_cursor_sprite_;

  private CameraViewManager cvm_;
  private bool init_;
  private bool icon_visible;
  private bool chase_on_;

  private bool icon_rotate_;
  private bool inside_icon_roate;
  private Vector3 rotate_vec = Vector3.zero;
  /// <summary>
  /// Radius from the last SetCursorRadius call, compared with minimum_rad in SetTargetScale.
  /// </summary>
  private float set_rad;
  private float minimum_rad;
  /// <summary>
  /// Written by the camera manager through ref in IConChase.
  /// </summary>
  private Vector3 move_to_ = Vector3.zero;
  private Transform move_cursor_sprite_tf;

  ///<summary>
  ///補給ポイント用					
  ///Message:MGO-387 @date 2014/08/07			
  ///</summary>
  public void SetSupplyPoint(){
    Reset();
    CursorsActive(false);
    SetInsideSprite(MapIconSpriteName.RadarMapIcon_SupplyDropPoint);
    arrow_.gameObject.SetActive(true);
    SetSprites(IconDrowOrder.kRendezvous, MapIconColor.NEUTRAL_COLOR, MapIconSpriteName.RadarMapIcon_HeliOut);
    maker_inside_sprite_.color = MapIconColor.NEUTRAL_COLOR_a;
    move_cursor_sprite_.scale = Vector3.one * 0.6f;
    chara_tf_.gameObject.SetActive(false);
    move_cursor_tf_.gameObject.SetActive(false);
    arrow_.gameObject.SetActive(false);
  }

	/// <summary>
	/// Marker mode chases but does not spin, because SetInsideSprite is never called on this path.
	/// </summary>
	public void SetMarker(){
		Reset();
		chase_on_ = true;
		CursorsActive(false);
    cursor_obj.SetActive(true);
    SetSprites(IconDrowOrder.kMarker, MapIconColor.NEUTRAL_COLOR, MapIconSpriteName.RadarMapIcon_Marker);
    move_cursor_sprite_.scale = Vector3.one * 0.8f;
		chara_tf_.gameObject.SetActive(true);
		move_cursor_tf_.gameObject.SetActive(false);
		arrow_.gameObject.SetActive(false);
	}

	public void SetRendezvous(){
		Reset();
		SetInsideSprite(MapIconSpriteName.RadarMapIcon_Heli);
		// Only the rendezvous setup also spins the inside icon.
		inside_icon_roate = true;
		CursorsActive(false);
		arrow_.gameObject.SetActive(true);
		SetSprites(IconDrowOrder.kRendezvous, MapIconColor.NEUTRAL_COLOR, MapIconSpriteName.RadarMapIcon_HeliOut);
		maker_inside_sprite_.color = MapIconColor.NEUTRAL_COLOR_a;
		move_cursor_sprite_.scale = Vector3.one * 0.6f;
		chara_tf_.gameObject.SetActive(false);
		move_cursor_tf_.gameObject.SetActive(false);
		arrow_.gameObject.SetActive(false);
	}
	public void SetRendezvousSpriteColor(Color color){
		Color c = color;
		// Only the moving cursor gets half alpha; the arrow and the main cursor take the color
		// unchanged.
		c.a = 0.5f;
		allow_sprite_.color = color;
		move_cursor_sprite_.color = c;
		main_cursor_sprite_.color = color;
	}

	public void SetTarget(){
		Reset();
		chase_on_ = true;
		arrow_.gameObject.SetActive(true);
    SetSprites(IconDrowOrder.kTarget_Im, MapIconColor.TARGET_COLOR, MapIconSpriteName.RadarMapIcon_Target);
    move_cursor_sprite_.scale = Vector3.one * 0.8f;
		chara_tf_.gameObject.SetActive(false);
		move_cursor_tf_.gameObject.SetActive(false);
		arrow_.gameObject.SetActive(false);
	}

	public void SetInsideSprite(MapIconSpriteName sprite_name){
		// Showing an inside sprite also turns on chasing and rotation.
		chase_on_ = icon_rotate_ = true;
		maker_inside_sprite_.spriteId = maker_inside_sprite_.GetSpriteIdByName(sprite_name.ToString());
		maker_inside_sprite_.gameObject.SetActive(true);
	}

	/// <summary>
	/// 縦横比スケールを入れてください
	/// </summary>
	public void SetTargetScale(Vector3 scale){
		chara_tf_.localScale = scale;
		main_cursor_.localScale = maker_inside_sprite_.transform.localScale = scale;
		move_cursor_tf_.localScale = scale;
		// A positive radius no larger than minimum_rad, with scale.x of at least 36, grows the
		// whole cursor group instead; scale.x 72 gives factor 2. Otherwise the group returns to 1
		// and each corner takes the scale.
		if (set_rad > 0.0f && set_rad <= minimum_rad && scale.x >= 36) {
			cursor_obj_tf.localScale = Vector3.one * (scale.x / 36);
		}	else {
			cursor_obj_tf.localScale = Vector3.one;
			foreach(Transform tf in cursors_){
				tf.localScale = scale;
			}
		}
	}

	public void SetCursorRadius(float rad){
    set_rad = rad;
		if(rad > 0.0f){
			CursorsActive(true);
			Vector3 radius_vec = Vector3.zero;
			int i = 0;
			// Each corner keeps its captured z and has x and y multiplied, so (1, -1, 0) with rad
			// 3 moves to (3, -3, 0). cursors_ is indexed by this loop, so both lists must keep the
			// same count.
			foreach(Vector3 pos in cursors_pos){
				radius_vec = pos;
				radius_vec.x *= rad;
				radius_vec.y *= rad;
				cursors_[i].localPosition = radius_vec;
				i++;
			}
		}else{
			// A zero or negative radius hides the corners and shows the single main cursor
			// instead.
			CursorsActive(false);	
		}
	}

	/// <summary>
	/// Repositions the corners like SetCursorRadius, but leaves visibility and the stored set_rad
	/// unchanged.
	/// </summary>
	public void SetCursorRadiusMoving(float rad){
		Vector3 radius_vec = Vector3.zero;
		int i = 0;
		foreach(Vector3 pos in cursors_pos){
			radius_vec = pos;
			radius_vec.x *= rad;
			radius_vec.y *= rad;
			cursors_[i].localPosition = radius_vec;
			i++;
		}
	}

	public void Reset(){
		Init();
		maker_inside_sprite_.gameObject.SetActive(false);
		move_cursor_tf_.gameObject.SetActive(false);

      icon_rotate_ = false;
      inside_icon_roate = false;
      if(move_cursor_sprite_tf == null)
      {
        move_cursor_sprite_tf = move_cursor_sprite_.transform;
      }
      main_cursor_.localEulerAngles = maker_inside_sprite_.transform.localEulerAngles = move_cursor_sprite_tf.localEulerAngles = Vector3.zero;
    int i = 0;

      foreach (Vector3 pos in cursors_pos)
      {
        cursors_[i].localPosition = pos;
        i++;
      }

      move_cursor_tf_.localPosition = Vector3.zero;
      // Zero scale keeps the chase cursor unseen until SetTargetScale gives it a size.
      move_cursor_tf_.localScale = Vector3.zero;
      move_to_ = Vector3.zero;
      icon_visible = false;
	}

	private void Start(){
		Init();
	}

	private void Init(){
		if(!init_){
			// 中心マーカー ～ マーカーまで換算しているため、4倍掛け算
			minimum_rad = MarkerIconControl.radiusTable[1] * 0.25f;

			init_ = true;
			foreach(Transform tf in cursors_){
				cursors_pos.Add(tf.localPosition);
			}
			// Needs a scene object named "CameraSystem" that carries a CameraViewManager;
			// otherwise Find returns null and this line throws.
			cvm_ = GameObject.Find("CameraSystem").GetComponent<CameraViewManager>();
			foreach(tk2dSprite sprite in sprite_list_){
				// The main sprite is matched by main_cursor_'s name at Init time, so renaming it
				// through SetColliderName before Init changes which sprite matches.
				if(sprite.gameObject.name == "Move_sprite"){
					move_cursor_sprite_ = sprite;
				}else if(sprite.gameObject.name == "Arrow"){
					allow_sprite_ = sprite;
				}else if(sprite.gameObject.name == main_cursor_.name){
					main_cursor_sprite_ = sprite;
				}
			}
		}
	}

	private void Update(){
		IconRotate();
		IConChase();
	}

	private void IConChase(){
		// The camera call runs first, so move_to_ is refreshed even when chasing is off.
		if(cvm_.ScreenPossitionIconSet(tf_.position, ref move_to_) && chase_on_){
			cursor_obj.SetActive(false);
			move_cursor_tf_.gameObject.SetActive(true);
			chara_tf_.position = move_cursor_tf_.position = move_to_;
			SetAllowAngles();
			arrow_.gameObject.SetActive(true);
			if(!icon_visible){
				icon_visible = true;
			}
		}else{
			cursor_obj.SetActive(true);
			chara_tf_.localPosition = move_cursor_tf_.localPosition = Vector3.zero;
			move_cursor_tf_.gameObject.SetActive(false);
			arrow_.gameObject.SetActive(false);
			if(icon_visible){
				icon_visible = false;
			}
		}
	}

	private void IconRotate(){
		if(icon_rotate_){
			// 90 degrees per second, one full turn every four seconds.
			rotate_vec.z += Time.deltaTime * 90;
			main_cursor_.localEulerAngles = move_cursor_sprite_tf.localEulerAngles = rotate_vec;
			if(inside_icon_roate){
				maker_inside_sprite_.transform.localEulerAngles = rotate_vec;
			}
		}
	}

  private void SetAllowAngles()
  {
    // The angle points from the moving cursor toward the real icon; an icon straight above gives
    // 90 degrees.
    float X = tf_.position.x - move_cursor_tf_.position.x;
    float Y = tf_.position.y - move_cursor_tf_.position.y;
    float Rad = Mathf.Atan2(Y, X);
    arrow_.localEulerAngles = new Vector3(0.0f, 0.0f, Rad * Mathf.Rad2Deg);
  }

	private void CursorsActive(bool active_){
    foreach (Transform cursor in cursors_)
    {
      cursor.gameObject.SetActive(active_);
    }

    // The corners and the main cursor are shown in turn, never together.
    main_cursor_.gameObject.SetActive(!active_);
  }

  private void SetSprites(IconDrowOrder order_, Color color_, MapIconSpriteName unique_sprite_name)
  {
    foreach (tk2dSprite sprite in sprite_list_)
    {
      sprite.SortingOrder = (int)order_;
      sprite.color = color_;
      if (sprite == move_cursor_sprite_)
      {
        sprite.spriteId = sprite.GetSpriteIdByName(unique_sprite_name.ToString());
        Color col = sprite.color;
        col.a = 0.5f;
        sprite.color = col;
      }
      else if (main_cursor_sprite_ == sprite)
      {
        sprite.spriteId = sprite.GetSpriteIdByName(unique_sprite_name.ToString());
      }
    }
  }

  void OnEnable()
  {
    // The chase cursor is shown on enable, and the next Update hides it again unless a chase
    // position is given.
    move_cursor_tf_.gameObject.SetActive(true);
  }

  private void Awake()
  {
    // Awake fills both transforms so that Reset and SetTargetScale can be called before Start.
    if (tf_ == null)
    {
      tf_ = gameObject.transform;
    }

    if (cursor_obj_tf == null)
    {
      cursor_obj_tf = cursor_obj.transform;
    }
  }
}
