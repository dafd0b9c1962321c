/*
 * Changes three settings through TPPSetting, saves them, then loads again and checks the sound
 * flag, user name and platform come back unchanged.
 */
using Xunit;

[Collection("engine")]
public class SettingsTests
{
	[Fact]
	public void SavedSettingsComeBackFromLoad()
	{
		TPPSetting setting = TPPSetting.Load();
		setting.se_ = false;
		setting.user_name_ = "tester";
		setting.platform_ = TPPSetting.Platform.PS4;
		setting.Save();

		TPPSetting loaded = TPPSetting.Load();
		Assert.False(loaded.se_);
		Assert.Equal("tester", loaded.user_name_);
		Assert.Equal(TPPSetting.Platform.PS4, loaded.platform_);
	}
}
