/*
 * Runs scene loads as coroutines. Full loads and additive loads have separate busy flags, so one
 * of each can run at the same time. Load sets the flag, calls the before action and starts the
 * coroutine. The coroutine clears the flag after the after action, so until then a second request
 * of the same kind returns false.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadLevelSystem : BaseManager
{
	bool is_level_loading_;
    bool is_level_additive_loading_;
    
    public bool is_level_loading { get { return is_level_loading_; } }
    public bool is_level_additive_loading { get { return is_level_additive_loading_; } }

    public bool LoadLevel(string scene_name, System.Action before, System.Action after)
    {
        return Load(ref is_level_loading_, before, LoadLevelCoroutine(scene_name, after));
    }

    public bool LoadLevelAdditive(string scene_name, System.Action before, System.Action after)
    {
        return Load(ref is_level_additive_loading_, before, LoadLevelAdditiveCoroutine(scene_name, after));
    }

    protected virtual void Initialize()
    {
        is_level_loading_ = false;
        is_level_additive_loading_ = false;
    }

    /// <summary>
    /// The flag is passed by ref so that one helper can guard either field.
    /// </summary>
    private bool Load(ref bool flag, System.Action before, IEnumerator col)
    {
        if (flag == false)
        {
            flag = true;
            if (before != null)
            {
                before.Invoke();
            }
            StartCoroutine(col);
            return true;
        }
        return false;
    }

	IEnumerator LoadLevelCoroutine(string scene_name, System.Action after)
    {
        float start_time = Time.time;
        float lap_time = start_time;

        // Loads the scene named "Void" first and then frees memory, so assets used only by the old
        // scene can be unloaded before the target loads.
        yield return Application.LoadLevelAsync("Void");
        
        lap_time = Time.time;

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        // Waits three frames before the next load rather than waiting on the unload operation.
        const int wait_frame = 3;
        int wait_frame_cnt = wait_frame;
        while (wait_frame_cnt > 0)
        {
            yield return null;
            --wait_frame_cnt;
        }

        lap_time = Time.time;

        yield return Application.LoadLevelAsync(scene_name);

        if (after != null)
        {
            after();
        }
        // Cleared after the callback, so is_level_loading is still true while the after action
        // runs.
        is_level_loading_ = false;
    }

	IEnumerator LoadLevelAdditiveCoroutine(string scene_name, System.Action after)
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

		const int wait_frame = 3;
		int wait_frame_cnt = wait_frame;
		while (wait_frame_cnt > 0)
		{
			yield return null;
			--wait_frame_cnt;
		}
		
		yield return Application.LoadLevelAdditiveAsync(scene_name);

		if (after != null)
		{
			after();
		}
		is_level_additive_loading_ = false;
	}
}
