using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Deployment and rivals: the league result request, the mission icon placed on the globe by
// its latitude and longitude, the rival list and the battle history of a chosen rival.
[Collection("engine")]
public class DeploymentTests : UserSteps
{
	[Fact]
	public void TheLeagueResultIsRequestedAndTheMissionIconSitsAtItsLatitudeAndLongitude()
	{
		using ServerProcess server = StartServer();
		TPPSetting setting = TPPSetting.Load();
		setting.platform_ = TPPSetting.Platform.PS4;
		setting.device_server_ = "http://" + server.Host + "/device";
		setting.Save();

		Player.Start("Deployment");
		RunUntil(() => server.Log.Any(l => l.Contains("CMD_GET_LEAGUE_RESULT")));
		Assert.Contains(server.Log, l => l.StartsWith("POST /device") && l.Contains("\"msgid\":\"CMD_GET_LEAGUE_RESULT\""));

		// On the globe's surface (a blank globe: radius 0, and the axis 1 out): the latitude turns the
		// icon up from the front, the longitude round the vertical.
		MissionIconObject icon = GameObject.Find("MissionIcon00").GetComponent<MissionIconObject>();
		double lat = icon.survey_.latitude * Math.PI / 180, lon = icon.survey_.longitude * Math.PI / 180;
		Assert.Equal(35.6586f, icon.survey_.latitude);
		Vector3 at = icon.transform.position;
		Assert.Equal(Math.Cos(lat) * Math.Sin(lon), at.x, 3);
		Assert.Equal(Math.Sin(lat), at.y, 3);
		Assert.Equal(-Math.Cos(lat) * Math.Cos(lon), at.z, 3);
	}

	static readonly string[] Marks = { "―", "○", "△", "×" };

	[Fact]
	public void RivalsComeByWinRateAndAChosenRivalSeesTheSameBattlesTheOtherWay()
	{
		Player.Start("Deployment");
		Frames(2);
		const string Items = "RivalList/_ScrollArea/contentContainer/";
		float[] rates = Enumerable.Range(0, 10).Select(i => float.Parse(Text(Items + "_ItemPrefab000" + i + "/TextWinRate_"),
			System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.Equal(rates.OrderByDescending(r => r), rates);

		// The list opens on a tap, then its rows take a touch.
		Click("RivalList/_ScrollArea/backgroundUIItem");
		Frames(120);
		Click(Items + "_ItemPrefab0003");

		const string Result = "RivalList/VirtualBattleResult/";
		Assert.Equal(Text(Result + "SelfInvasion"), Text(Result + "RivalInvasion"));
		for (int day = 0; day < 6; day++)
			for (int i = 0; i < 3; i++)
			{
				int self = Array.IndexOf(Marks, Text(Result + "Days_[" + day + "]/TextSelf_[" + i + "]"));
				int rival = Array.IndexOf(Marks, Text(Result + "Days_[" + day + "]/TextRival_[" + i + "]"));
				Assert.InRange(self, 0, 3);
				Assert.Equal(self == 1 ? 3 : self == 3 ? 1 : self, rival);
			}
	}
}
