// Part of the stand-in for the Unity engine: touch, key, location and motion input, fed by the host's commands.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { A, B }

    public static class Input
    {
        static Touch[] currentTouches = new Touch[0];
        // The host's hooks: the touches of the coming frame (cleared after it), and a location fix.
        public static void SetTouches(params Touch[] touches) { currentTouches = touches ?? new Touch[0]; }
        public static void SetLocation(float latitude, float longitude) { location.Fix(latitude, longitude); }
        internal static void EndFrame() { currentTouches = new Touch[0]; }
        internal static void Reset() { EndFrame(); location = new LocationService(); }

        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
        public static int touchCount { get { return currentTouches.Length; } }
        // No keyboard on the device.
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
        public static LocationService location { get; private set; } = new LocationService();
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public double timestamp { get; internal set; }
    }

    // The device's location service, enabled by the user: once started it is Initializing until the host
    // gives a fix (Input.SetLocation), then Running.
    public sealed class LocationService
    {
        bool hasFix;
        internal LocationService() { }
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { status = hasFix ? LocationServiceStatus.Running : LocationServiceStatus.Initializing; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
        internal void Fix(float latitude, float longitude)
        {
            hasFix = true;
            lastData = new LocationInfo { latitude = latitude, longitude = longitude, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 };
            if (status == LocationServiceStatus.Initializing) status = LocationServiceStatus.Running;
        }
    }
}
