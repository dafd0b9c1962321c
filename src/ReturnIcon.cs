/*
 * A touch icon that goes back one level. A click starts the out-animation of a scene object named
 * Transition, if one exists. It then runs the optional coroutine given to SetIEnumerator before
 * asking LoadLevelManager to return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReturnIcon : ITouchIcon
{	
	public IEnumerator on_return_before_;

	// IEnumeratorセット
	public void SetIEnumerator(IEnumerator func)
	{
		this.on_return_before_ = func;
	}

	/**
	 * OnClick
	 */
	protected override void OnClick()
	{
		this.Return();
		StartCoroutine(this.ReturnLevelCoroutine());
	}

	/**
	 * 遷移呼出コルーチン
	 */
	IEnumerator ReturnLevelCoroutine()
	{
		// 待ちが入っていたら
		if(this.on_return_before_ != null)
		{
			// 待ち
			yield return StartCoroutine(this.on_return_before_);
		}
		else
		{
			yield return 0;
		}
		// The wait coroutine is used once; later clicks return without waiting unless a new one is
		// set.
		this.on_return_before_ = null;
		// 遷移リクエスト(帰る)
		LoadLevelManager level_ = Common.Instance().GetManager<LoadLevelManager>();
		level_.ReturnLevel();
	}
	
	/**
	 * 遷移アウトアニメーション再生
	 */
	private void Return()
	{
		GameObject transition =  GameObject.Find("Transition");
		if( ! transition) {
			return;
		}
		Transition ts = transition.GetComponent<Transition>();
		if(ts)
		{
			ts.OutAnimation();
		}
	}
}
