using System.Linq;
using UnityEngine;
using Xunit;

// Debug pages: the IMGUI buttons pressed by their labels do what their code says.
[Collection("engine")]
public class DebugPageTests : UserSteps
{
	[Fact]
	public void TheTokenRequestReachesTheServerAndTheLogPageShowsItsAnswer()
	{
		using ServerProcess server = StartServer();
		Player.Start("PSNTest");
		Frames(2);

		Click("？？？？");
		GUIText log = Field<GUIText>(Object.FindObjectOfType<DebugLogMessage>(), "log_");
		RunUntil(() => log.text.Contains("WWW."));

		// Single also fails the test if the server logged the POST to /test.php more than once, or
		// not at all.
		string request = server.Log.Single(l => l.StartsWith("POST /test.php"));
		Assert.Contains("(127.0.0.1)", request);
		Assert.Contains("WWW.error:404", log.text);
	}

	[Fact]
	public void TheStaffDebugMenuAddsTheReservedStaffAndCallsTheMapDownload()
	{
		Player.Start("StaffManage");
		Frames(2);
		int staff = TPP.MB.Unity.StaffData.GetStaffCount();

		Click("Staff Debug Open");
		Click("＞");
		Click("＞");
		Click("＜");
		Click("TEST ADD STAFF:1");
		Assert.Equal(staff + 1, TPP.MB.Unity.StaffData.GetStaffCount());

		Click("Call DownloadMap");
		RunUntil(() => Application.loadedLevelName == "DownLoadMap");
		Assert.Equal("DownLoadMap", Application.loadedLevelName);
	}
}
