/*
 * Starts loading save data and, in a coroutine, polls every frame until the SaveManager is no
 * longer busy. It then goes to Title if the agreement flag is set, or calls the Agreement level
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zip;
using Ionic.Zlib;
using UnityEngine;

public class SceneSplash : SceneBase
{
	public SceneSplash()
	{
	}

	protected override void Start()
	{
		base.Start();
		base.StartCoroutine(ShowSplash());
		common_.GetManager<SaveManager>().DoLoad();
	}

	private IEnumerator ShowSplash()
	{
		// The do-while yields before its first check. As a result, DoLoad, which is called after
		// the coroutine starts, is already running when IsBusy is first read.
		do
		{
			yield return 0;
		}
		while (common_.GetManager<SaveManager>().IsBusy());

		if (common_.gamedata.agreement)
		{
			common_.GetManager<LoadLevelManager>().GotoLevel("Title");
		}
		else
		{
			common_.GetManager<LoadLevelManager>().CallLevel("Agreement");
		}
	}
}
