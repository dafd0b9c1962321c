/*
 * A global-namespace Debug class whose logging, line-drawing and break methods all have empty
 * bodies, so code that names Debug without a namespace binds here instead of UnityEngine.Debug and
 * each such call does nothing.
 */
using UnityEngine;
using System;
public static class Debug {
	/// <summary>
	/// Plain static fields that nothing here sets; they stay false unless other code assigns them.
	/// </summary>
	public static bool developerConsoleVisible;
	public static bool isDebugBuild;

	public static void Break () {
	}
	public static void DebugBreak () {
	}
	public static void ClearDeveloperConsole () {
	}
	public static void DrawLine (Vector3 s, Vector3 e) {
	}
	public static void DrawLine (Vector3 s, Vector3 e, Color c) {
	}
	public static void DrawLine (Vector3 s, Vector3 e, Color c, float duration) {
	}
	public static void DrawLine (Vector3 s, Vector3 e, Color c, float duration, bool depth) {
	}
	public static void DrawRay (Vector3 s, Vector3 e) {
	}
	public static void DrawRay (Vector3 s, Vector3 e, Color c) {
	}
	public static void DrawRay (Vector3 s, Vector3 e, Color c, float duration) {
	}
	public static void DrawRay (Vector3 s, Vector3 e, Color c, float duration, bool depth) {
	}
	/// <summary>
	/// The message is dropped, though the caller still evaluates the argument before the call.
	/// </summary>
	public static void Log (object message) {
	}
	public static void Log (object message, UnityEngine.Object context) {
	}
	public static void LogError (object message) {
	}
	public static void LogError (object message, UnityEngine.Object context) {
	}
	public static void LogException (Exception e) {
	}
	public static void LogException (Exception e, UnityEngine.Object context) {
	}
	public static void LogWarning (object message) {
	}
	
	public static void LogWarning (object message, UnityEngine.Object context) {
	}
    public static bool _OverloadedInUnityHacks = true;

}
