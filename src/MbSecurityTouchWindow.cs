/*
 * Detects taps outside a dialog using Unity touch input. When a touch begins, it raycasts to see
 * whether the dialog collider _HitCol was hit. When the touch ends, it calls OnTapScreen only if
 * neither the start nor the end hit that collider. It reacts only after SetEnable(true).
 */
using UnityEngine;

/// <summary>
/// 防衛グラフ用のウィンドウ内でタッチすること防止クラス
/// </summary>
public class MbSecurityTouchWindow : MonoBehaviour
{
	/// <summary>タッチ外をクリックするとこれが呼ばれる</summary>
	public System.Action OnTapScreen;

	/********[SerializeField 変数]********/
	/// <summary>ダイアログの全体コライダー</summary>
	[SerializeField]
	private BoxCollider _HitCol = null;

	/********[変数]********/
	/// <summary>ダイアログの全体コライダー</summary>
	private BoxCollider touch_colilider_ = null;
	/// <summary>タッチを有効にするかどうか</summary>
	private bool is_touch_ = false;

	/// <summary>
	///こいつの制御
	/// </summary>
	public void SetEnable(bool is_enable)
	{
		is_touch_ = is_enable;
	}

	/// <summary>
	/// タッチした際の処理
	/// </summary>
	private void TouchScreen(Vector3 pos)
	{
		// 当たり判定を取る
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit[] hit = Physics.RaycastAll(ray);

		// 当たってない
		touch_colilider_ = null;
		// The start marker is cleared before the check, so a press outside leaves it null.
		if(null == hit || 0 >= hit.Length)
		{
			return;
		}

		// 当たる
		for(int i = 0; i < hit.Length ; i++)
		{
			// Other colliders on the ray are skipped, so only _HitCol counts as inside.
			if(hit[i].collider != _HitCol)
			{
				continue;
			}

			// タッチ開始
			touch_colilider_ = _HitCol;
			return;
		}
	}
	/// <summary>
	/// アップした際の処理
	/// </summary>
	/// <param name="pos"></param>
	private void ReleaseScreen(Vector3 pos)
	{
		// 当たり判定を取る
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit[] hit = Physics.RaycastAll(ray);

		// 当たってるかどうか
		bool is_hit = false;
		if(null != hit && 0 < hit.Length)
		{
			for(int i = 0; i < hit.Length ; i++)
			{
				if(hit[i].collider != _HitCol)
				{
					continue;
				}

				is_hit = true;
				break;
			}
		}

		// 当たってるかタッチ開始がダイアログ内ならキャンセルしない
		if(is_hit || touch_colilider_ == _HitCol)
		{
			// A press inside that is released outside, or a press outside that is released inside,
			// does not count as an outside tap.
			return;
		}

		// Reached only when both the press and the release missed the dialog.
		OnTapScreen();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if(false == is_touch_)
		{
			return;
		}

		if(0 >= Input.touchCount)
		{
			return;
		}

		// Each active touch is handled, so several fingers can each trigger a callback in one
		// frame.
		for(int i = 0 ; i < Input.touches.Length ;i++)
		{
			Touch temp = Input.touches[i];
			if(TouchPhase.Began == temp.phase)
			{
				TouchScreen(temp.position);
			}
			else if(TouchPhase.Ended == temp.phase)
			{
				ReleaseScreen(temp.position);
			}
		}
	}
}
