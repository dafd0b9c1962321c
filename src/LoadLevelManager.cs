/*
 * Scene navigation built on LoadLevelSystem, with a back stack. GotoLevel replaces the scene.
 * CallLevel first pushes the current scene's name, and ReturnLevel pops a name and loads it. Each
 * change pauses input, fades out if a FadeManager exists, and loads the new scene. It then resumes
 * input, runs the registered success actions and fades back in. Requests are ignored while a load
 * is running or when the target is already the loaded scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadLevelManager : LoadLevelSystem
{
    private FadeManager fade_;

	private Stack<string> level_stack_ = new Stack<string>();
    private string prev_level_name_ = string.Empty;

    public int stack_size
    {
        get { return level_stack_.Count; }
    }

    public string one_before_level_name
    {
        get { return prev_level_name_; }
    }

    public System.Action start_load_actions_;
	public System.Action success_loaded_actions_;

	/// <summary>
	/// 指定した名前のシーンへ移動.
	/// </summary>
	/// <param name="level_name">指定シーン名</param>
	public void GotoLevel(string level_name)
	{
		ChangeLevel(level_name);
	}
	
	/// <summary>
	/// 指定した名前のシーンへ移動して、履歴に積む.
	/// </summary>
	/// <param name="level_name">指定シーン名</param>
	public void CallLevel(string level_name)
	{
		// The current scene is pushed before ChangeLevel checks anything, so it goes on the stack
		// whether or not the load starts.
		Push();
		ChangeLevel(level_name);
	}
	
	/// <summary>
	/// 履歴からシーンへ遷移.
	/// </summary>
	public void ReturnLevel()
	{
        string scene_name = Pop();
        // Pop returns an empty string when the stack is empty, so an empty history does nothing.
        if (scene_name != string.Empty)
        {
            ChangeLevel(scene_name);
        }
	}

	/// <summary>
	/// レベルを変更.
	/// </summary>
	/// <param name="new_scene_name">新規レベル名.</param>
	private bool ChangeLevel(string new_scene_name)
	{
        // ロード中かどうかと、すでに読み込んでいるレベルで読み込もうとしていないかを確認して、新しいレベルをロード.
        bool is_loaded = !is_level_loading && UnityEngine.Application.loadedLevelName != new_scene_name;
        if (is_loaded)
        {
            // Recorded before loading, so one_before_level_name names the scene being left.
            prev_level_name_ = UnityEngine.Application.loadedLevelName;
			// Input is paused at once, before any fade, so no input is taken during the
			// transition.
			OnTergetLevelBeforeLoad();
			System.Action bef_action = OnTergetLevelIsStartLoad;
			System.Action aft_action = OnTergetLevelWasLoaded;
            if(fade_ != null) {
                // With a fade, the load waits until the fade-out finishes, and the method returns
                // true without seeing LoadLevel's result.
                fade_.FadeOut(()=>{
                    LoadLevel(new_scene_name, bef_action, aft_action);
                });
            } else {
                is_loaded = LoadLevel(new_scene_name, bef_action, aft_action);
            }
        }
		return is_loaded;
	}

	/// <summary>
	/// スタックから情報を取りだす.
	/// </summary>
	private string Pop()
	{
		if(level_stack_.Count > 0) {
            return level_stack_.Pop();
		}
		return string.Empty;
	}

	/// <summary>
	/// スタックに情報を積む.
	/// </summary>
	private void Push()
	{
        level_stack_.Push(UnityEngine.Application.loadedLevelName);
	}

	public void Clear()
	{
        level_stack_.Clear();
	}	

    /// <summary>
	/// 遷移先脳ロードが始まる直前の段階で真偽処理を返す.
    /// </summary>
    private void OnTergetLevelBeforeLoad()
    {
        // 入力チェックを切る.
        Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(true);
    }

    /// <summary>
	/// 遷移先脳ロードが始まった瞬間に真偽処理を返す.
    /// </summary>
    private void OnTergetLevelIsStartLoad()
    {
        if (start_load_actions_ != null)
        {
            start_load_actions_();
        }
    }

    /// <summary>
	/// 遷移先が完成した段階で真偽処理を返す.
    /// </summary>
    private void OnTergetLevelWasLoaded()
    {
        // 入力チェックを戻す.
        Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(false);

        // 登録されたアクションを実行する
        if (success_loaded_actions_ != null)
        {
            success_loaded_actions_();
        }

        if(fade_ != null) {
            // The fade-in runs after the new scene's success actions.
            fade_.FadeIn();   
        }  
    }

    public override void OnStart()
    {
        // Resets the base class's loading flags, so new loads are accepted.
        Initialize();
        Clear();
        fade_ = Common.Instance().GetManager<FadeManager>();
    }
    protected virtual void OnDestroy()
    {
        Clear();
        start_load_actions_ = null;
        success_loaded_actions_ = null;

    }
}
