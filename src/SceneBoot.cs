/*
 * Boot scene: Start clears the level manager, shows the progress indicator at zero and runs four
 * server requests in sequence. Only when all four succeed does it hide the indicator and load the
 * scene named in goto_scene_name_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneBoot : SceneBase
{
							LoadLevelManager		level_;
							CommonUIManager			common_ui_;
							IndicatorManager		indicator_;

	/// <summary>
	/// The field is public and serialized, so a value set in the inspector replaces the "Splash"
	/// default.
	/// </summary>
	public					string					goto_scene_name_					= "Splash";

	protected override void Start ()
	{
		base.Start();

		level_ = common_.GetManager<LoadLevelManager>();
		level_.Clear();

		common_ui_ = common_.GetManager<CommonUIManager>();
		common_ui_.SetReturnFunc(OnReturnFunction());

		indicator_ = common_.GetManager<IndicatorManager>();
		indicator_.SetStateText("sys_download_ingame");
		indicator_.SetProgress = 0;
		indicator_.IndicatorActive(true);

		StartCoroutine(DownloadSaverData());
	}

	IEnumerator DownloadSaverData()
	{
		NetworkUserData network = Common.NetworkUserData;
		// Each callback writes its result into failed. The first failure ends the coroutine, which
		// leaves the indicator on screen and changes no scene.
		bool failed = false;
		yield return StartCoroutine(network.CMD_REQAUTH_HTTPS_APR((bool success) => { failed = !success; }));
		if (failed) { yield break; }

		yield return StartCoroutine(network.CMD_SET_CURRENTPLAYER((bool success) => { failed = !success; }));
		if (failed) { yield break; }
		yield return StartCoroutine(network.CMD_SYNC_SOLDIER_LIST_DOWNLOAD((bool success) => { failed = !success; }, null));
		if (failed) { yield break; }
		yield return StartCoroutine(network.CMD_GET_SECTION_OPEN((bool success) => { failed = !success; }, null));
		if (failed) { yield break; }

		Goto();
	}

	void Goto()
	{
		indicator_.SetProgress = 0;
		indicator_.IndicatorActive(false);
		level_.GotoLevel(goto_scene_name_);
	}
}
