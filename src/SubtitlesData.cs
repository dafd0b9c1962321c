/*
 * Serializable subtitle entry: a text line with float start and end times.
 */
using UnityEngine;

[System.Serializable]
public struct SubtitlesData
{
    public string text;
    public float start_time;
    public float end_time;
}
