/*
 * Option groups are switched by clicking toggles, and the test checks their effect twice: live
 * through the managers, then after a restart through the saved settings and the redrawn groups. A
 * second test saves a signed-in state, clears it from the platform tab and checks the cleared
 * settings and buttons.
 */
using UnityEngine;
using Xunit;

// Settings: the options saved, applied and shown again after a restart; the sign-in cleared.
[Collection("engine")]
public class OptionTests : UserSteps
{
	const string Options = "SceneSettings/_OptionWindow/";

	static tk2dUIToggleButtonGroup Group(string name)
	{
		return GameObject.Find(Options + name).GetComponent<tk2dUIToggleButtonGroup>();
	}

	[Fact]
	public void OptionsAreSavedAppliedAndShownAgainAfterARestart()
	{
		Player.Start("Settings");
		Frames(2);
		Assert.Equal(0, Group("_SeGroup").SelectedIndex);

		Click(Options + "_SeGroup/Off");
		Click(Options + "_GyroGroup/Off");
		Click(Options + "_TrackGroup/2");
		// The clicks take effect at once: the sound effect volume and the gyro change before
		// anything is saved or restarted.
		Assert.Equal(0f, Common.Instance().GetManager<SoundEffectService>().volume);
		Assert.False(Common.Instance().GetManager<GyroManager>().IsOn);

		// After the restart the values can only come from the settings that the clicks saved.
		Restart("Settings");
		Frames(2);
		TPPSetting setting = Common.Instance().setting;
		Assert.False(setting.se_);
		Assert.False(setting.gyro_);
		Assert.Equal(2, setting.track_);
		// The selected indices follow the saved settings, and the track index equals track_.
		Assert.Equal(1, Group("_SeGroup").SelectedIndex);
		Assert.Equal(1, Group("_GyroGroup").SelectedIndex);
		Assert.Equal(2, Group("_TrackGroup").SelectedIndex);
		Assert.Equal(0f, Common.Instance().GetManager<SoundEffectService>().volume);
	}

	[Fact]
	public void ClearingTheSignInLeavesNoPlatformAndOffersTheXboxLink()
	{
		// The sign-in is saved before the scene starts, so the clear button has an account to
		// clear.
		TPPSetting signed = TPPSetting.Load();
		signed.platform_ = TPPSetting.Platform.PS4;
		signed.user_name_ = "stand-in-user";
		signed.blow_fish_ = "key";
		signed.initialization_vector_ = "iv";
		signed.hmacmd5_ = "mac";
		signed.Save();
		Player.Start("Settings");
		Frames(2);

		Click("Tab/Platform");
		Assert.True(GameObject.Find("LoginClearBtn/_NormalNtmObj").activeSelf);
		Click("LoginClearBtn");

		// Loading the settings again shows that the clear was saved, not only changed in memory.
		TPPSetting setting = TPPSetting.Load();
		Assert.False(setting.IsSignedIn());
		Assert.Equal(TPPSetting.Platform.NONE, setting.platform_);
		Assert.Equal("", setting.user_name_);
		Assert.True(GameObject.Find("Xbox360LinkBtn/_NormalNtmObj").activeSelf);
		Assert.True(GameObject.Find("LoginClearBtn/_HideBtnObj").activeSelf);
	}
}
