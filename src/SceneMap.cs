/*
 * Map scene. On start it turns off the common return icon, then runs the skeleton icon and the
 * entry transition when they are assigned. It sets the companion's offline display from the
 * standalone-mode setting, and on destroy it resets that flag to false.
 */
using UnityEngine;
using TPP.MB;
using TPP.MB.Unity;

public class SceneMap : SceneBase
{
	[SerializeField]
	SkeletonIcon	skeletone_icon_;
	[SerializeField]
	Transition		transition_;
	
	Companion	companion;

	/**
	 * Start
	 */
	override protected void Start()
	{
		base.Start();

		CommonUIManager	uiman = Common.Instance().GetManager<CommonUIManager>();
		if (uiman)
		{
			uiman.ReturnIconActive(false);
		}
		if (skeletone_icon_)
		{
			skeletone_icon_.SceneStartIcon();
		}
		if (transition_)
		{
			transition_.EntryAnimation();
		}

		// ガルドと同じでスタンドアローンモードの間は
		// コンパニオンアイコンを非表示にする
		bool	standalonemode = Common.Instance().setting.standalone_mode_;
		// The companion is kept in a field so that OnDestroy can put ActiveOffline back to false
		// when the scene is torn down.
		companion = Common.Instance().GetManager<CompanionManager>().GetCompanion;
		companion.ActiveOffline = standalonemode;
	}
	
	// Update is called once per frame
	override protected void Update()
	{
		base.Update();
	}

	// 破棄
	void OnDestroy()
	{
		// 前の画面のステータスに変更
		companion.ActiveOffline = false;
	}
}
