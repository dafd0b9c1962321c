/*
 * Shows a count of minutes as "HH:MM" on a TextMesh, and adds one minute every three seconds after
 * RefreshInvokeTime is called. With use_max_ the count wraps from 23:59 to 00:00. Otherwise it
 * stops at 59999, which shows as "999:59".
 */
using UnityEngine;

public class IncrementsMinute : MonoBehaviour {
    const int time_max = 23 * 60 + 59;
    const int kNotUseMaxTimeMax = 59999;

    [SerializeField]
    TextMesh time_cnt_text_;
    int time_cnt;
    [SerializeField]
    bool use_max_ = true;

    public int Time
    {
        set { time_cnt = value; }
    }

    /// <summary>
    /// 時間更新.
    /// </summary>
    public void RefreshTime()
    {
        if (time_cnt_text_)
        {
            TimeCheck();

            // Example: 754 minutes gives "12" and "34", shown as "12:34".
            string min_text = (time_cnt % 60).ToString("D2");
            string hour_text = (time_cnt / 60).ToString("D2");
            time_cnt_text_.text = hour_text + ":" + min_text;
        }
    }

    /// <summary>
    /// 時間更新の再生成.
    /// </summary>
    public void RefreshInvokeTime()
    {
        // Cancelling first stops repeated calls from stacking up several timers.
        CancelInvoke("TimeProgresses");
        InvokeRepeating("TimeProgresses", 3.0f, 3.0f);
    }

    /// <summary>
    /// 時間経過.
    /// </summary>
    void TimeProgresses()
    {
        time_cnt++;
        // RefreshTime skips TimeCheck when no text is set, so this call keeps the limit in force
        // even then.
        TimeCheck();
        RefreshTime();
    }

    /// <summary>
    /// 時間経過確認.
    /// </summary>
    private void TimeCheck()
    {
        // 最大値チェック.
        if (use_max_)
        {
            if (time_cnt > time_max)
            {
                time_cnt = 0;
            }
        }
        else
        {
            if (time_cnt > kNotUseMaxTimeMax)
            {
                time_cnt = kNotUseMaxTimeMax;
            }
        }
    }
}
