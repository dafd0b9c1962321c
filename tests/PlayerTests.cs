using UnityEngine;
using Xunit;

// The start as the program joins it: the Player's own start builds Common from its prefab table
// and loads a scene from its scene table.
[Collection("engine")]
public class PlayerTests
{
	[Fact]
	public void BootBuildsCommonAndEndsInTheErrorDialogWithoutAnAccount()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteKey(string.Empty);	// the settings: no account signed in
		Player.Start("Boot");
		for (int i = 0; i < 60; i++) EngineHost.Frame();

		Transform common = Common.Instance().transform;
		string[] managers = { "LoadLevelManager", "SaveManager", "FadeManager", "GyroManager", "TextManager",
			"CommonUIManager", "DialogManager", "SchemeManager", "AssetBundleLoadManager", "SoundEffectService",
			"StencilManager", "MotherBaseSystemManager", "IndicatorManager", "WebViewManager", "CompanionManager" };
		Assert.Equal(managers.Length, common.childCount);
		for (int i = 0; i < managers.Length; i++) Assert.Equal(managers[i], common.GetChild(i).name);
		Assert.Equal("Boot", Application.loadedLevelName);

		// SceneBoot's first step finds no account and opens the error dialog, its text by key.
		Assert.True(Common.Instance().GetManager<DialogManager>().isOpen);
		Assert.Equal("No account is signed in. Sign in from Settings.",
			GameObject.Find("main_info_text").GetComponent<TextMesh>().text);
	}
}
