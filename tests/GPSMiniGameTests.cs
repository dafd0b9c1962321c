using UnityEngine;
using Xunit;

// GPS mini-game: the location searched through Input.location, a search answered by a fix at
// another place, found points counted; and the path without a location.
[Collection("engine")]
public class GPSMiniGameTests : UserSteps
{
	static SceneGPSMiniGame Scene()
	{
		return Object.FindObjectOfType<SceneGPSMiniGame>();
	}

	static float SearchAlpha()
	{
		return GameObject.Find("SearchIcon/_Button").GetComponent<tk2dSprite>().color.a;
	}

	static int Found()
	{
		return Field<GPSSearchCounter>(Scene(), "_SearchCounter").value;
	}

	[Fact]
	public void ASearchIsAnsweredByAFixAtAnotherPlace()
	{
		Player.Start("GPSMiniGame");
		Frames(2);
		Assert.True(SearchAlpha() < 1f);

		// South and west of 0: coordinates below zero.
		Input.SetLocation(-34.6037f, -58.3816f);
		Frames(120);
		Assert.Equal(1f, SearchAlpha());

		Click("SearchIcon");
		Frames(30);
		Assert.True(SearchAlpha() < 1f);
		Assert.True(GameObject.Find("SearchIcon/_EffectTransform").transform.localScale.x > 1f);
		Frames(600);
		Assert.Equal(0, Found());

		Input.SetLocation(-34.6083f, -58.3712f);
		RunUntil(() => Found() == 1);
		Assert.Equal(1, Found());
		Assert.True(GameObject.Find("SceneGPSMiniGame/_Dialog").activeSelf);
		Assert.Equal(1f, SearchAlpha());

		// The debug menu's send hands the index back through its callback.
		var debug = Object.FindObjectOfType<DebugButton>();
		Click("Debug Open");
		Click("test send");
		Input.SetLocation(-34.6158f, -58.3733f);
		RunUntil(() => Found() == 2);
		Assert.Equal(2, Found());
		Assert.StartsWith("DebugButton.Tableの[", Field<string>(debug, "mes"));
	}

	[Fact]
	public void WithoutALocationTheSearchStaysOff()
	{
		Player.Start("GPSMiniGame");
		Frames(20 * 60 + 60);
		Assert.False(Field<GPSConnectingAnimation>(Scene(), "_ConnectingAnimation").is_active_icon_animation);
		Assert.True(SearchAlpha() < 1f);

		Click("SearchIcon");
		Input.SetLocation(35.6586f, 139.74544f);
		Frames(600);
		Assert.Equal(0, Found());
		Assert.True(SearchAlpha() < 1f);
	}
}
