/*
 * SkeletonCode slides an object vertically to a target y over move_time_ and restarts its animator
 * whenever a new target is set. SkeletonIcon runs the skeleton menu icons: it links icon taps to
 * the toggle manager, keeps the icon selection in step with the toggle index, and handles the
 * mission info and title buttons by pausing tap input, animating out and loading the scene one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent( typeof( Animator ))]
public class SkeletonCode : MonoBehaviour
{
	[SerializeField]
	private float move_time_ = 0.1f;

	private float currnet_time_ = 0.0f;
	private float move_y_ = 0.0f;

	private bool active_ = false;

    private Vector3 currnet_pos_ = Vector3.zero;
	private Animator animator_;

	float to_pos_Y = 0.0f;

	void Start()
	{
		active_ = false;
		currnet_time_ = 0.0f;		
		currnet_pos_ = transform.position;
		animator_ = transform.GetComponentInChildren<Animator>();
	}

	void Update()
	{
		if(active_ == false)
		{
			return;
		}
		
		currnet_time_ += Time.deltaTime;
		
		// Example: with move_time_ 0.1 and 0.05 s elapsed, rate is 0.5 and the object is halfway.
		// Clamping makes the last frame land exactly on the target and stop.
		float rate = currnet_time_ / move_time_;
		rate = Mathf.Clamp(rate, 0, 1);
		
		float target_pos_y = currnet_pos_.y + (move_y_ * rate);
		transform.position = new Vector3(currnet_pos_.x, target_pos_y, currnet_pos_.z);
		
		if(rate == 1)
		{
			active_ = false;
		}
	}

	public void SetMove(float pos_y)
	{
		// A repeated target is ignored. to_pos_Y starts at 0, so an initial SetMove(0) does
		// nothing.
		if(to_pos_Y == pos_y)
		{
			return;
		}

		currnet_time_ = 0;
		currnet_pos_ = transform.position;
		to_pos_Y = pos_y;
		move_y_ = (pos_y - currnet_pos_.y);
		
		if(animator_)
		{
			animator_.SetTrigger("Restart");
		}
		
		active_ = true;
	}
}

public class SkeletonIcon : MonoBehaviour
{
	/// <summary>
	/// The values double as indexes into Icon_List_, and their names are passed to CallLevel as
	/// scene names.
	/// </summary>
	enum sceneName
	{
		MissionInfo = 5,
		Title = 6
	}

	[SerializeField]
	SkeltonUIToggleManager toggleManager;
	[SerializeField]
	tk2dUIItem to_mission_info_button_;
	[SerializeField]
	tk2dUIItem to_title_button_;
	[SerializeField]
	Transition	transition_;

	[SerializeField]
	private List<AnimIcon> Icon_List_ = new List<AnimIcon>();
	
	List< AnimIcon > Icon_List{
		get{
			return Icon_List_;
		}
	}
	#region Unity Function
	/// <summary>
	/// Handlers are added on every call, so calling it twice subscribes twice. Each icon's index
	/// becomes its text id and its tap index.
	/// </summary>
	public void SceneStartIcon(){
		toggleManager.toggleChengeEvent += ChangeToggle;

		for(int i = 0, max = Icon_List_.Count; i < max; i ++ ){
			Icon_List_[i].SetIconStart();
			Icon_List_[i].Icon_text_id_ = i;
			Icon_List_[i].OnTap			+= TapToggle;
			//			到着するまで出現待機
			Icon_List_[i].SetIconEntry();
		}

		to_mission_info_button_.OnClick	+= GotoMissionInfo;
		to_title_button_.OnClick		+= GotoTitle;
	}
	#endregion
	#region private Function
	void TapToggle(int index)
	{
		toggleManager.ToggleIndex = index;
	}
	/// <summary>
	/// Only the selected icon is selected; the other icons are cancelled, except the two scene-jump
	/// icons at indexes 5 and 6.
	/// </summary>
	void ChangeToggle( int index )
	{
		for(int i = 0, max = Icon_List_.Count; i < max; i ++ ){
			if (index == i) {
				Icon_List_[i].IconSelect();
			}
			else if (i != (int)sceneName.MissionInfo && i != (int)sceneName.Title) {
				// ミッション詳細、終了以外はキャンセル
				Icon_List_[i].Cancel();
			}
		}
	}

	void GotoTitle()
	{
		// The disconnect is requested before leaving; the button is disabled so that repeated taps
		// do nothing.
		Common.Instance().GetManager<CompanionManager>().GetCompanion.RequestDisconnect( true );
		to_title_button_.enabled = false;
		GotoScene( sceneName.Title );
	}
	void GotoMissionInfo()
	{
		if(Common.Instance().GetManager<CompanionManager>().MissionInfoDataEnable)
		{
			to_mission_info_button_.enabled = false;
			GotoScene( sceneName.MissionInfo );
		}
		else
		{
			Common.Instance().GetManager<SoundEffectService>().Play( SoundEffect.BEEP );
		}
	}
		/// <summary>
		/// Tap input stays paused until the coroutine resumes a frame later, so no taps are taken
		/// during the switch.
		/// </summary>
		void GotoScene(sceneName scene_name)
		{
			Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(true,InputPauseService.GesturePause.TAP);

			Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.ENTER);

			if(transition_ != null)
			{
				transition_.OutAnimation();
			}

			SecneEndIcon();
			Icon_List_[(int)scene_name].Cancel();
			StartCoroutine(SeaneOut(scene_name.ToString()));
		}
	IEnumerator SeaneOut(string scene_name)
	{
		yield return null;

		Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(false,InputPauseService.GesturePause.TAP);

		LoadLevelManager level = Common.Instance().GetManager<LoadLevelManager>();
		level.CallLevel ( scene_name );
	}
	#endregion

	public void SecneEndIcon()
	{
		for(int i = 0, max = Icon_List_.Count; i < max; i ++ ){
			Icon_List_[i].SetIconOut();
		}
	}
}
