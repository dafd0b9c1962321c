/*
 * Shows timed subtitle lines for a playing tape. SetData parses a JSON array of text, start and
 * end entries into a list sorted by start time. Play seeks index_ to the first line not yet over
 * at the given time; UpdateSubtitles, called with each playback time, shows that line once its
 * start is reached and hides it at its end, then moves to the next. The text renderer's enabled
 * flag serves as the shown-or-hidden state between those two steps.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class Subtitles : MonoBehaviour
{
    [SerializeField]
    LocalizeTextMesh _LocalizeText;
    [SerializeField]
    TextMesh _Subtitles;
    [SerializeField]
    Renderer _BGRenderer;

    Renderer text_renderer_;
    List<SubtitlesData> data_list_ = new List<SubtitlesData>();
    /// <summary>
    /// Index of the line being waited for or shown; it wraps to 0 after the last line.
    /// </summary>
    int index_;

    public void SetData(string json_string)
    {
        Clear();

        var array                   = MiniJSON.Json.Deserialize(json_string) as IList;

        foreach (Dictionary<string, object> json_data in array)
        {
            SubtitlesData subtitles_data    = new SubtitlesData();
            subtitles_data.text             = (string)json_data["Text"];
            // Times arrive as integer hundredths of a second, e.g. Start 1250 becomes 12.5 s.
            subtitles_data.start_time       = (long)json_data["Start"] / 100f;
            subtitles_data.end_time         = (long)json_data["End"]   / 100f;
            data_list_.Add(subtitles_data);
        }

        data_list_.Sort((SubtitlesData a, SubtitlesData b)=>
        {
            // The difference in seconds is scaled back to hundredths and truncated, so starts
            // under 0.01 s apart compare as equal.
            return (int)((a.start_time - b.start_time) * 100);
        });
    }

    void Start()
    {
        text_renderer_          = _Subtitles.GetComponent<Renderer>();
        text_renderer_.enabled  = false;
        _BGRenderer.enabled     = false;
    }

    public void Play(float time)
    {
        // With no lines, neither the background nor any text is shown.
        if(0 == data_list_.Count)
        {
            return;
        }
        index_                  = GetIndex(time);

        _BGRenderer.enabled     = true;
        UpdateSubtitles(time);
    }

    public void Stop()
    {
        text_renderer_.enabled  = false;
        _BGRenderer.enabled     = false;
    }

    public void UpdateSubtitles(float time)
    {
        if (CheckDraw(time))
        {
            _LocalizeText.SetText(data_list_[index_].text);
            text_renderer_.enabled  = true;
        }
        else if (ChekcHide(time))
        {
            _Subtitles.text         = string.Empty;
            text_renderer_.enabled  = false;
            // Moves on only after a line has been shown and hidden, so a line whose time is
            // skipped over is not drawn.
            index_                  = (index_ + 1) % data_list_.Count;
        }
    }

    public void Clear()
    {
        data_list_.Clear();
        index_                  = 0;
    }

    bool CheckDraw(float time)
    {
        if (0 == data_list_.Count)
        {
            return false;
        }
        // A line is drawn only while hidden and only inside its start to end range, so each line
        // is set once rather than every frame.
        if(!text_renderer_.enabled)
        {
            if(data_list_[index_].start_time <= time)
            {
                if(data_list_[index_].end_time >= time)
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool ChekcHide(float time)
    {
        if (text_renderer_.enabled)
        {
            if(data_list_[index_].end_time <= time)
            {
                return true;
            }
        }
        return false;
    }

    int GetIndex(float time)
    {
        // First line whose end is at or after the time; when every line has already ended,
        // FindIndex gives -1 and the clamp turns it into 0. Play only calls this with a non-empty
        // list, so the upper bound is at least 0.
        return Mathf.Clamp(data_list_.FindIndex((SubtitlesData _s) => { return _s.end_time >= time; }), 0, (data_list_.Count - 1));
    }
}
