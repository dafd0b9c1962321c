/*
 * Runs the open and close animations of a list screen. It fades a background mask, asks the window
 * manager to open or close, and drives a list fade value that goes to the update_fade_ callback
 * set in Setup. It also fades the BoneListManager's items. Each phase is an iTween value tween
 * whose completion method, called by name, starts the next phase. on_end_ runs only after both the
 * window animation and the list animation have reported completion.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 一覧画面のアニメーションを実行する.
/// </summary>
public class ExListAnimation : MonoBehaviour {

	/// <summary>
	/// ウィンドウの開くアニメーションを実行する.
	/// </summary>
	/// <param name="on_end_list_fade"> リストのフェードが終わったら実行する関数. </param>
	/// <param name="on_end"> アニメーションが終わったら実行する関数. </param>
	public void Open(Action on_end_list_fade, Action on_end){
		// on_end_list_fade is invoked directly by the completion methods, so callers pass a
		// non-null delegate.
		on_end_list_fade_ = on_end_list_fade;
		on_end_ = on_end;

		FadeInBGMask();
		_WindowManager.Open(OnCompleteWindow);
		// Open sequence: the list value goes 1→0 after ListFirstFadeDelay, on_end_list_fade runs,
		// then 0→1 over ListSecondFadaTime, and that end counts as the list's completion. The
		// bones fade out at the same time.
		FisrstFadeList();

		if (null != _BoneManager){
			_BoneManager.FadeOut(null);
		}
	}
	
	/// <summary>
	/// ウィンドウの閉じるアニメーションを実行する.
	/// </summary>
	/// <param name="on_end_list_fade"> リストのフェードが終わったら実行する関数. </param>
	/// <param name="on_end"> アニメーションが終わったら実行する関数. </param>
	public void Close(Action on_end_list_fade, Action on_end){
		on_end_list_fade_ = on_end_list_fade;
		on_end_ = on_end;

		_WindowManager.Close(OnCompleteWindow);
		// Close sequence: the list value goes 1→0 after ReverseListSecondFadeDelay,
		// on_end_list_fade runs, then 0→1, while the background mask fades out and the bones fade
		// in.
		SecondReverseFadeList();
	}

	/// <summary>
	/// 初期設定.
	/// </summary>
	public void Setup(Action<float> update_fade)
	{
		update_fade_ = update_fade;
	}

	// 背景マスクのフェードイン.
	private void FadeInBGMask(){
		if(null == _BGMask){
			return;
		}

		// The renderer is turned on before the alpha tween so the mask is visible as it fades in;
		// OnCompleteFadeOutBGMask turns it off again.
		_BGMask.GetComponent<Renderer>().enabled = true;
		Fade("BGMaskFade", 0, _AnimData.BGMaskAlpha, _AnimData.BGMaskFadeTime, 0, "OnUpdateBGFade", null);
	}

	// 背景マスクのフェードアウト.
	private void FadeOutBGMask() {
		if(null == _BGMask){
			return;
		}
		Fade("BGMaskFade", _AnimData.BGMaskAlpha, 0, _AnimData.BGMaskFadeTime, 0, "OnUpdateBGFade", "OnCompleteFadeOutBGMask");
	}

	// 背景マスクフェード処理.
	private void OnUpdateBGFade(float value)
	{
		var color = _BGMask.color;
		color.a = value;
		_BGMask.color = color;
	}

	// 背景マスクのフェードアウトが終わったら非表表示にする.
	private void OnCompleteFadeOutBGMask(){
		_BGMask.GetComponent<Renderer>().enabled = false;
	}

	//-----------------------------------------------
	// リスト.
	//-----------------------------------------------

	// 1回目のリストのフェードイン.
	private void FisrstFadeList()
	{
		Fade("ListFade", 1, 0, _AnimData.ListFirstFadeTime, _AnimData.ListFirstFadeDelay, "OnUpdateFadeList", "OnCompleteFirstFadeList");
	}

	// リストのフェードアウト.
	private void ReverseFadeOutList()
	{
		Fade("ListFade", 0, 1, _AnimData.ListFirstFadeTime, 0, "OnUpdateFadeList", "OnCompleteList");
	}

	// リストのフェードアウト.
	private void SecondFadeList()
	{
		Fade("ListFade", 0, 1, _AnimData.ListSecondFadaTime, 0, "OnUpdateFadeList", "OnCompleteList");
	}

	/// <summary>
	/// 2回目のリストのフェードアウト(逆周り).
	/// </summary>
	private void SecondReverseFadeList()
	{
		Fade("ListFade", 1, 0, _AnimData.ListSecondFadaTime, _AnimData.ReverseListSecondFadeDelay, "OnUpdateFadeList", "OnCompleteSecondReverseFadeList");
	}

	// リストフェード処理.
	private void OnUpdateFadeList(float value)
	{
		if (null != update_fade_){
			update_fade_(value);
		}
	}

	// リスト1回目のフェード完了時.
	private void OnCompleteFirstFadeList(){
		// Starts the second list fade only after the caller's mid-point callback has run.
		on_end_list_fade_();
		SecondFadeList();
	}

	// リスト2回目のフェード完了時.
	private void OnCompleteSecondReverseFadeList(){
		on_end_list_fade_();
		ReverseFadeOutList();
		FadeOutBGMask();
		
		// 小骨をフェードイン.
		if(null != _BoneManager){
			_BoneManager.FadeIn(null);
		}
	}

	// リストのフェードアウト.
	private void Fade(string anim_name, float start, float end, float time, float delay, string on_update, string on_complete)
	{
		var param = new Hashtable();
		param["name"] = anim_name;
		param["from"] = start;
		param["to"] = end;
		param["time"] = time;
		param["delay"] = delay;
		param["onupdate"] = on_update;
		param["onupdatetarget"] = gameObject;

		// Without a completion method name, the tween ends with no follow-up call.
		if (false == string.IsNullOrEmpty(on_complete)){
			param["oncomplete"] = on_complete;
			param["oncompletetarget"] = gameObject;
		}

		iTween.ValueTo(gameObject, param);
	}

	// リスト処理完了.
	private void OnCompleteList(){
		// The two flags form a join: whichever of the list or window parts finishes second
		// triggers OnComplete.
		end_list_anim_ = true;
		if (end_window_anim_)
		{
			OnComplete();
		}
	}

	// ウィンドウ処理完了.
	private void OnCompleteWindow(){
		end_window_anim_ = true;
		if (end_list_anim_)
		{
			OnComplete();
		}
	}

	/// <summary>
	/// 完了時.
	/// </summary>
	private void OnComplete(){
		// Both flags are reset before the callback, and on_end_ is cleared before it is called, so
		// the next Open or Close starts from a clean state and can register a new callback.
		end_list_anim_ = false;
		end_window_anim_ = false;
		if (null != on_end_){
			var on_end = on_end_;
			on_end_ = null;
			on_end();
		}
	}

	private void OnDestroy()
	{
		// Stops pending tweens and drops the callbacks so none runs on a destroyed object.
		iTween.Stop(gameObject);
		update_fade_ = null;
		on_end_list_fade_ = null;
		on_end_ = null;
	}

	//====================================================================================================
	// メンバ変数.
	//====================================================================================================
	/// <summary>
	/// アニメーションデータ.
	/// </summary>
	[SerializeField]
	private ExListAnimData _AnimData;

	/// <summary>
	/// 小骨をマネージャー.
	/// </summary>
	[SerializeField]
	BoneListManager _BoneManager;

	/// <summary>
	/// 背景マスク.
	/// </summary>
	[SerializeField]
	tk2dBaseSprite _BGMask;

	/// <summary>
	/// ウィンドウマネージャ.
	/// </summary>
	[SerializeField]
	private ListWindowManager _WindowManager;

	/// <summary>
	/// リスト更新時に呼ぶ.
	/// </summary>
	private Action<float> update_fade_;

	/// <summary>
	/// リストアニメーションが終わったときに呼ぶ.
	/// </summary>
	private Action on_end_list_fade_;

	/// <summary>
	/// アニメーションの終了時に呼ぶ.
	/// </summary>
	private Action on_end_;

	/// <summary>
	/// リストのアニメーションが終わったどうかを判定する.
	/// </summary>
	bool end_list_anim_;

	/// <summary>
	/// ウィンドウのアニメーションが終わったかどうかを判定する.
	/// </summary>
	bool end_window_anim_;
}
