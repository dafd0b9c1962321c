/*
 * Scrolls a text renderer to the left in a loop with iTween when it is wider than the allowed
 * length. StartScroll sets a target just past the text's width and starts a delayed move. Each
 * finished move calls ReStartScroll, which jumps back to the right limit and moves again.
 * StopScroll resets x to 0 and stops the tween.
 */
using UnityEngine;
using System.Collections;

public class TextScroll : MonoBehaviour {

	[SerializeField]
	private float _MoveSpeed = 0.001f;
	[SerializeField]
	private float _MoveLength = 40.0f;
	private Vector3 target_pos_ = Vector3.zero;

	/// <summary>
	/// 流れてくる文字
	/// </summary>
	public void StartScroll()
	{
		float width = GetComponent<Renderer>().bounds.size.x; // 文字の長さを XY幅で取得
		target_pos_ = transform.localPosition;
		// The target is the current local x minus the rendered width plus 0.5.
		target_pos_.x -= width + 0.5f;
		
		// 設定値を越えていなければ流れない
		if( (_MoveLength * transform.lossyScale.x) >= width ){
			return;
		}
		Hashtable param = new Hashtable();
		param["position"] = target_pos_;
		param["speed"] = _MoveSpeed;
		param["islocal"] = true;
		param["delay"] = 2.0f;
		param["easetype"] = iTween.EaseType.linear;
		// iTween calls this method by name on oncompletetarget, so renaming ReStartScroll silently
		// breaks the loop.
		param["oncomplete"] = "ReStartScroll";
		param["oncompletetarget"] =  gameObject;
		iTween.MoveTo(gameObject, param);
	}
	
	public void StopScroll()
	{
		Vector3 pos = transform.localPosition;
		pos.x = 0;
		transform.localPosition = pos;
		iTween.Stop( gameObject ) ;
	}
	
	void ReStartScroll()
	
	{
		Vector3 pos = transform.localPosition;
		// Restarts from the right limit with no delay and reuses target_pos_ from StartScroll.
		pos.x = _MoveLength * transform.lossyScale.x;
		transform.localPosition = pos;
		
		Hashtable param = new Hashtable();
		param["position"] = target_pos_;
		param["speed"] = _MoveSpeed;
		param["islocal"] = true;
		param["easetype"] = iTween.EaseType.linear;
		param["oncomplete"] = "ReStartScroll";
		param["oncompletetarget"] =  gameObject;
		iTween.MoveTo(gameObject, param);
	}
}
