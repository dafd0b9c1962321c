using UnityEngine;

/// <summary>
/// アニメーションのデータ.
/// </summary>
public class ExListAnimData : ScriptableObject {

	/// <summary>
	/// 表示するウィンドウの数.
	/// </summary>
	public int WindowCount { get { return _WindowCount; } }

	/// <summary>
	/// ウィンドウのスケール時間,ウィンドウ背景のフェード時間.
	/// </summary>
	public float WindowScaleTime { get { return _WindowScaleTime / _TimeScale; } }

	/// <summary>
	/// ウィンドウのスケールが始まるまでの遅延時間.
	/// </summary>
	public float WindowScaleStartDelay { get { return (_WindowFadeInTime +_WindowFadeDelay) / _TimeScale; } }

	/// <summary>
	/// ウィンドウの残像の拡大開始遅延時間.
	/// </summary>
	public float WindowScaleUpDelay { get { return _WindowScaleUpDelay / _TimeScale; } }

	/// <summary>
	/// ウィンドウの残像の縮小開始遅延時間.
	/// </summary>
	public float WindowScaleDownDelay { get { return _WindowScaleDownDelay / _TimeScale; } }

	/// <summary>
	/// ウィンドウの縮小時のアルファ値.
	/// </summary>
	public float WindowScaleDownAlpha { get { return _WindowScaleDownAlpha; } }

	/// <summary>
	/// ウィンドウのフェードイン時間.
	/// </summary>
	public float WindowFadeInTime { get { return _WindowFadeInTime / _TimeScale; } }

	/// <summary>
	/// ウィンドウのフェードアウト時間.
	/// </summary>
	public float WindowFadeOutTime { get { return _WindowFadeOutTime / _TimeScale; } }

	/// <summary>
	/// ウィンドウのフェード開始遅延時間.
	/// </summary>
	public float WindowFadeDelay { get { return _WindowFadeDelay / _TimeScale; } }

	/// <summary>
	/// ウィンドウの背景が表示される直前のリストのフェード.
	/// </summary>
	public float WindowBGFadeInDelay { get { return (WindowCount == 0 ? ListFirstFadeTime + ListFirstFadeDelay : 0f) / _TimeScale; } }

	/// <summary>
	/// リスト1回目のフェード時間.
	/// </summary>
	public float ListFirstFadeTime { get { return _ListFirstFadeTime / _TimeScale; } }

	/// <summary>
	/// リスト1回目のフェード開始遅延時間.
	/// </summary>
	public float ListFirstFadeDelay { get { return _ListFirstFadeDelay / _TimeScale; } }

	/// <summary>
	/// リスト2回目のフェード時間.
	/// </summary>
	public float ListSecondFadaTime {get{ return _ListSecondFadaTime / _TimeScale; } }

	/// <summary>
	/// リスト2回目のフェード開始遅延時間.
	/// </summary>
	public float ReverseListSecondFadeDelay { get { return (_WindowCount - 1) * _WindowScaleDownDelay / _TimeScale; } }

	/// <summary>
	/// 背景マスクのアルファ値.
	/// </summary>
	public float BGMaskAlpha { get { return _BGMaskAlpha; } }

	/// <summary>
	/// 背景マスクのフェード時間.
	/// </summary>
	public float BGMaskFadeTime { get { return _BGMaskFadeTime / _TimeScale; } }

	/// <summary>
	/// 小骨のフェード時間.
	/// </summary>
	public float BoneFadeTime { get { return _BoneFadeTime / _TimeScale; } }

	/// <summary>
	/// 小骨のフェードイン遅延時間.
	/// </summary>
	public float BoneFadeInDelay { get { return _BoneFadeInDelay / _TimeScale; } }

	/// <summary>
	/// 小骨の	フェードアウト遅延時間.
	/// </summary>
	public float BoneFadeOutDelay { get { return _BoneFadeOutDelay / _TimeScale; } }

	/// <summary>
	/// 表示するウィンドウの数.
	/// </summary>
	[SerializeField, Range(0, 5), Tooltip("表示するウィンドウの数.")]
	private int _WindowCount = 3;

	/// <summary>
	/// ウィンドウのスケール時間,ウィンドウ背景のフェード時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウのスケール時間,ウィンドウ背景のフェード時間.")]
	private float _WindowScaleTime = 0.1f;

	/// <summary>
	/// ウィンドウの残像の拡大開始遅延時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウの残像の拡大開始遅延時間.")]
	private float _WindowScaleUpDelay = 0.03f;

	/// <summary>
	/// ウィンドウの残像の縮小開始遅延時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウの残像の縮小開始遅延時間.")]
	private float _WindowScaleDownDelay;

	/// <summary>
	/// ウィンドウの縮小時のアルファ値.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウの縮小時のアルファ値.")]
	private float _WindowScaleDownAlpha = 0.5f;

	/// <summary>
	/// ウィンドウのフェードイン時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウのフェードイン時間.")]
	private float _WindowFadeInTime = 0.03f;

	/// <summary>
	/// ウィンドウのフェードアウト時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウのフェードアウト時間.")]
	private float _WindowFadeOutTime = 0.03f;

	/// <summary>
	/// ウィンドウのフェード開始遅延時間.
	/// </summary>
	[SerializeField, Tooltip("ウィンドウのフェード開始遅延時間.")]
	private float _WindowFadeDelay = 0.05f;

	/// <summary>
	/// リスト1回目のフェード時間.
	/// </summary>
	[SerializeField, Tooltip("リスト1回目のフェード時間.")]
	private float _ListFirstFadeTime = 0.02f;

	/// <summary>
	/// リスト1回目のフェード開始遅延時間.
	/// </summary>
	[SerializeField, Tooltip("リスト1回目のフェード開始遅延時間.")]
	private float _ListFirstFadeDelay = 0.07f;

	/// <summary>
	/// リスト2回目のフェード時間.
	/// </summary>
	[SerializeField, Tooltip("リスト2回目のフェード時間.")]
	private float _ListSecondFadaTime = 0.1f;

	/// <summary>
	/// 背景マスクのアルファ値.
	/// </summary>
	[SerializeField, Tooltip("背景マスクのアルファ値.")]
	private float _BGMaskAlpha = 0.5f;

	/// <summary>
	/// 背景マスクのフェード時間.
	/// </summary>
	[SerializeField, Tooltip("背景マスクのフェード時間.")]
	private float _BGMaskFadeTime = 0.02f;

	/// <summary>
	/// 小骨のフェード時間.
	/// </summary>
	[SerializeField, Tooltip("小骨のフェード時間.")]
	private float _BoneFadeTime = 0.03f;

	/// <summary>
	/// 小骨のフェードイン遅延時間.
	/// </summary>
	[SerializeField, Tooltip("小骨のフェードイン遅延時間.")]
	private float _BoneFadeInDelay;

	/// <summary>
	/// 小骨のフェードアウト遅延時間.
	/// </summary>
	[SerializeField, Tooltip("小骨のフェードアウト遅延時間.")]
	private float _BoneFadeOutDelay = 0.05f;

	/// <summary>
	/// トータルの時間変更用.
	/// </summary>
	[SerializeField, Range(0.01f, 3f), Tooltip("トータルの時間変更用.")]
	private float _TimeScale = 1f;
}
