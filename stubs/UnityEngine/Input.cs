// Part of the stand-in for the Unity engine: touch, key, location and motion input, fed by the player's commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode { None = 0, A = 97, B = 98 }

    public static class Input
    {
        internal static Touch[] currentTouches = new Touch[0];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
        public static int touchCount { get { return currentTouches.Length; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
        public static LocationService location { get; } = new LocationService();
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public double timestamp { get; internal set; }
    }

    // The device's location service: enabled, and running once started; the player sets the position.
    public sealed class LocationService
    {
        internal LocationService() { }
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; internal set; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { status = LocationServiceStatus.Running; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }
}
