/*
 * Places an enemy-colored map icon from server data and pulses its alpha in a two-second loop
 * until a remaining time runs out. At that point it disables its collider and stops. Reset reads
 * the position, the rotation and an optional fade time. Update counts that time down only when the
 * time came from the data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LastDeadIconControl : MonoBehaviour {
	private tk2dSprite _Sprite;

	public Transform tf_;

	[SerializeField] private float fade_rest;

	private bool fade_start;
	public bool FadeStart{
		set { fade_start = value; }
	}

	private bool fade_active = true;
	public bool FadeActive{
		set { fade_active = value; }
	}

	private float normalize = 1.0f;						//落下地点用 0～1を循環

	private Color init_color = Color.clear;

	public void Reset(IDictionary data, PositionConverter position_converter_){
		if(data["fr"]!= null){
    	// "fr" is milliseconds held as a long, so 5000 gives 5 seconds. Without it the 180-second
    	// value is never counted down, so the pulse keeps repeating.
    	SetFadeReset((float)(long)data["fr"] / 1000.0f);
			FadeStart = true;
		}else{
			SetFadeReset (180.0f);
			FadeStart = false;
		}

		tf_.localPosition = position_converter_.PositionConvert(data);
		// The server angle is negated for the z rotation and shifted by the converter's icon
		// adjustment.
		short angle = (short)(long)data["r"];
		tf_.eulerAngles = new Vector3(0.0f, 0.0f, -angle + position_converter_.IconAdjustRotate);
	}

	///<summary>
	///落下予定地 / 輸送位置のフェードリセット処理		
	///Message:MGO-490 @date 2014/08/08			
	///</summary>
	public void SetFadeReset(float fade_r){
		Init();
		fade_rest = fade_r;		
    // A zero or negative time hides the icon at once, with alpha 0 and no collider.
    if(fade_rest <= 0.0f){
			fade_active = false;
			GetComponent<Collider>().enabled = false;
			_Sprite.color = new Color(init_color.r, init_color.g, init_color.b, 0.0f);
		}else{
			GetComponent<Collider>().enabled = true;
		}
	}

	private void Production(){
		_Sprite.color = new Color(init_color.r, init_color.g, init_color.b, init_color.a * normalize);
		// Once alpha has run past zero, the loop restarts while time remains; otherwise the icon
		// stops animating and can no longer be hit.
		if(normalize < 0.0f){
			if(fade_rest > 0.0f){
				normalize = 1.0f;
			}else{
				GetComponent<Collider>().enabled = false;
				fade_active = false;
			}
		}
	}

	private void Start(){
		Init ();
	}

	private void Update () {
		if(fade_active){
			normalize -= Time.deltaTime / 2.0f;
			if(fade_start){
				fade_rest -= Time.deltaTime;
			}
			Production();
		}
	}

	private void Init(){
		// Color.clear marks the not-yet-initialized state; replacing it with ENEMY_COLOR makes
		// this block run only once.
		if(init_color == Color.clear){
			_Sprite = gameObject.GetComponent<tk2dSprite>();
			_Sprite.SortingOrder = 101;
      init_color = MapIconColor.ENEMY_COLOR;
		}
	}

	private void Awake(){
		if(tf_ == null){
			tf_ = gameObject.transform;
		}
	}
}
