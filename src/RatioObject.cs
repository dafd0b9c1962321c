/*
 * On Awake, when the screen's height-to-width ratio, rounded to two decimals, is above 0.625,
 * replaces the local position and scale with the serialized values.
 */
using UnityEngine;
using System;
	
//	オブジェクト単体の比率調整
public class RatioObject : MonoBehaviour
{
	[SerializeField]
	private Vector3 change_position_ = Vector3.zero;
	[SerializeField]
	private Vector3 change_scale_ = Vector3.one;
	
	//画面の比率が違えば
	private static bool aspect_ratio_change_ = true;
	
	private static readonly float CHANGE_ASPECT_RATIO = (float)Math.Round((double)0.625, 2);
	
	private void Awake()
	{
		if (AspectCheck()) {
			ChangePosition();
		}
	}

	///<summary>
	///	座標の変更
	///</summary>
	protected void ChangePosition()
	{
		transform.localPosition = change_position_;
		transform.localScale = change_scale_;
	}
	
	//比率チェック
	public static bool AspectCheck()
	{
		if (!aspect_ratio_change_){
			return false;
		}
		// For example, 800 high by 1280 wide rounds to exactly 0.625, so that screen is left
		// alone.
		float ratio = (float)Math.Round((double)((float)Screen.height / (float)Screen.width), 2);
		
		return (ratio > CHANGE_ASPECT_RATIO);
	}
}
