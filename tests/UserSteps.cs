using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Test helper: a test of one of the app's screens, each in a new persistent data folder, playing the
// user's part as the Player's commands do (click, web, frames).
public abstract class UserSteps : IDisposable
{
	// The shipped state's first user's device id, as sign-in leaves it in the settings.
	protected const string DeviceId = "NqVwYS81VP7Hb1DX8pPd5khxE3pyIgKpaUnArl63XykWZeiNNCiia3anXn9k3ksu9mI4ROnl89Sm995y";
	protected readonly string data = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
	readonly string keptData = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	readonly string keptRedirect = Environment.GetEnvironmentVariable("UNITY_HOST_REDIRECT");

	protected UserSteps()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", keptData);
		Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", keptRedirect);
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}

	// The server stand-in, its state changed first by `edit` if given, and the app pointed at it.
	protected static ServerProcess StartServer(Action<JsonObject> edit = null)
	{
		var server = new ServerProcess(edit);
		Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", server.Host);
		return server;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame();
	}

	// Frames until done, at most `frames` of them; whether it is done.
	protected static bool RunUntil(Func<bool> done, int frames = 1200)
	{
		for (int frame = 0; frame < frames; frame++)
		{
			if (done()) return true;
			EngineHost.Frame();
		}
		return done();
	}

	// "click NAME": the tk2dUIItem of the object of that name or path (or below it), else the IMGUI
	// button of that label; then a frame.
	protected static void Click(string name)
	{
		var go = GameObject.Find(name);
		var item = go == null ? null : go.GetComponent<tk2dUIItem>() ?? go.GetComponentInChildren<tk2dUIItem>();
		if (item == null) GUI.Click(name);
		else Assert.True(item.SimulateClick(Vector2.zero), name + " takes no touch");
		EngineHost.Frame();
	}

	protected static UniWebView ShownWebView()
	{
		return UnityEngine.Object.FindObjectsOfType<UniWebView>().FirstOrDefault(v => v.IsShown);
	}

	// "web URL": the open web view goes to the URL; then a frame.
	protected static void Web(string url)
	{
		Assert.True(ShownWebView().Navigate(url));
		EngineHost.Frame();
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
	}

	// Quit and start again from the scene: the saved data stays.
	protected static void Restart(string scene)
	{
		EngineHost.Quit();
		EngineHost.Reset();
		Player.Start(scene);
	}
}
