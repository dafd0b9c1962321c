using UnityEngine;
using Xunit;

// Title, terms and menu: Splash calls the terms for a new user, the web view's agree or exit
// answer, the menu entries and the pages that open in the web view.
[Collection("engine")]
public class TitleTests : UserSteps
{
	const string Terms = "http://www.publisher.example/mgs5/tpp/portal/terms.php";

	static string MenuText()
	{
		return Text("TitleSeaneManager/title_menu_text");
	}

	static void Agreed()
	{
		TPPSetting setting = TPPSetting.Load();
		setting.agreed_ = true;
		setting.Save();
	}

	[Fact]
	public void ANewUserAgreesToTheTermsAndTheMenuLeadsToAScreenAndBack()
	{
		Player.Start("Splash");
		RunUntil(() => ShownWebView() != null && ShownWebView().currentUrl != null);
		Assert.StartsWith(Terms + "?", ShownWebView().currentUrl);
		Assert.Equal("", MenuText());

		Web(Terms + "?returntoapplication=agree_mgsvgz");
		RunUntil(() => MenuText() != "");
		Assert.Null(ShownWebView());
		Assert.Equal("Link with the console", MenuText());
		Assert.True(TPPSetting.Load().agreed_);
		Assert.True(Common.Instance().gamedata.agreement);

		// Settings: the first press selects the entry, the second goes there; the return icon comes back.
		Click("TitleSeaneManager/button_list[4]");
		Assert.Equal("Settings", MenuText());
		Click("TitleSeaneManager/button_list[4]");
		RunUntil(() => Application.loadedLevelName == "Settings");
		Assert.Equal("Settings", Application.loadedLevelName);
		Click("BackButton");
		RunUntil(() => GameObject.Find("TitleSeaneManager") != null && MenuText() != "");
		Assert.Equal("Link with the console", MenuText());
	}

	[Fact]
	public void LeavingTheTermsKeepsThemUnagreedAndTheTitleAsksAgain()
	{
		Player.Start("Splash");
		RunUntil(() => ShownWebView() != null && ShownWebView().currentUrl != null);

		Web(Terms + "?returntoapplication=mgsvgz");
		Frames(60);
		Assert.Null(ShownWebView());
		Assert.Equal("", MenuText());
		Assert.False(TPPSetting.Load().agreed_);
		Assert.False(Common.Instance().gamedata.agreement);

		Click("TitleSeaneManager/_TitleButton");
		Frames(1);
		Assert.StartsWith(Terms + "?", ShownWebView().currentUrl);
	}

	[Fact]
	public void APageOpensInTheWebViewAndItsExitGoesBackToTheMenu()
	{
		Agreed();
		Player.Start("Title");
		Click("TitleSeaneManager/_TitleButton");
		RunUntil(() => MenuText() != "");

		Click("TitleSeaneManager/_HowToButton");
		Frames(1);
		Assert.EndsWith("/connect/", ShownWebView().currentUrl);
		Web("http://www.portal.example/?returntoapplication=mgsvgz");
		Assert.Null(ShownWebView());

		// The menu answers again: map download, selected then entered.
		Frames(60);
		Click("TitleSeaneManager/button_list[5]");
		Click("TitleSeaneManager/button_list[5]");
		RunUntil(() => Application.loadedLevelName == "DownLoadMap");
		Assert.Equal("DownLoadMap", Application.loadedLevelName);
	}
}
