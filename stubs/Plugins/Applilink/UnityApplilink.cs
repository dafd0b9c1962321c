// Stand-in for the Applilink ad SDK (UnityApplilink, UnityApplilinkPlugin): there is never an ad; nothing is shown and no ad callback is sent.
using UnityEngine;

public static class UnityApplilink
{
	public class Recommend
	{
	}

	public static void SetUserId(string user_id)
	{
	}

	public static void UnusedInStore()
	{
	}

	// No ad is ever available.
	public static T GetAd<T>(string name) where T : class
	{
		return null;
	}

	public static void Open(Recommend ad)
	{
		Debug.Log("UnityApplilink: no ad to open");
	}
}

public static class UnityApplilinkPlugin
{
	public static void UnusedInStore()
	{
	}
}
