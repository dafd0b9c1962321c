/*
 * Shows the player's GMP, heroism count, fulton count and a mission timer on text meshes. The
 * write-only properties only store values, and nothing is shown until a Refresh method copies them
 * into text and colours. Enabling or resuming fetches the CompanionManager, refreshes everything
 * and restarts the timer's invoke. Disabling, pausing or destroying cancels it.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour 
{
	[SerializeField]
	TextMesh gmp_cnt_text_;

	[SerializeField]
	TextMesh heroism_cnt_text_;

	[SerializeField]
	TextMesh fulton_cnt_text_;

	[SerializeField]
	TextMesh heroism_text_;
	
	[SerializeField]
	TextMesh fulton_text_;

	[SerializeField]
	IncrementsMinute time_;

	int fulton_cnt;
	int heroizm_cnt_;
	int gmp_cnt;
	bool heroic_;
	[SerializeField]
	Color normal_color_ = new Color(0,0,0,0);
	[SerializeField]
	Color heroic_color_ = new Color(0,0,0,0);
	[SerializeField]
	Color fulton_color_ = new Color(0,0,0,0);

	CompanionManager cm_;


	//プロパティ
	public int Fulton{ set{fulton_cnt = value;}}
	public int Heroizm{ set{heroizm_cnt_ = value;}}
	public int Gmp{ set{gmp_cnt = value;}}
	/// <summary>
	/// Unlike the other setters, this one writes straight to the timer component when one is
	/// assigned.
	/// </summary>
	public int Time
	{ 
		set 
		{
			if(time_)
				time_.Time = value;
		}

	}
	public bool Heroic { set { heroic_ = value; } }

	//UpdateIndication
	public void RefreshAll()
	{
		RefreshTime ();
		RefreshGmp ();
		RefreshHeroism ();
		RefreshFulton ();
	}
	public void RefreshTime()
	{
		//時間の増減
		if(time_)
			time_.RefreshTime ();
	}
	public void RefreshGmp()
	{
		//GMPの増減
		if(gmp_cnt_text_)
			gmp_cnt_text_.text = gmp_cnt.ToString ();
	}
	public void RefreshHeroism()
	{
		//英雄色（強制勧誘）の色指定
		if(heroism_text_)
			heroism_text_.color = heroic_ ? heroic_color_ : normal_color_;
		
		if(heroism_cnt_text_)	
		{
			//英雄回数色指定
			heroism_cnt_text_.color =  heroic_ ? heroic_color_  : normal_color_;

			//英雄回数増減
			heroism_cnt_text_.text = heroizm_cnt_.ToString ();
		}
	}
	public void RefreshFulton()
	{
		//移送回数指定
		if(fulton_cnt < 0 || (cm_ != null && cm_.GetMissionInfo.location_ == 30 ))
		{
			fulton_text_.gameObject.SetActive (false);
			return;
		}
		fulton_text_.gameObject.SetActive (true);

		// Zero fultons left switches both fulton texts to fulton_color_: a count of 0 gives the
		// fulton colour, and 3 gives the normal one.
		bool fulton = fulton_cnt <= 0 ? true : false;

		if(fulton_text_)	
			fulton_text_.color = fulton ? fulton_color_ : normal_color_;

		if(fulton_cnt_text_)	
		{
			fulton_cnt_text_.color = fulton ? fulton_color_ : normal_color_;

			if(fulton_cnt < 0)
				fulton_cnt_text_.text = "--";
			else
				fulton_cnt_text_.text = fulton_cnt.ToString ();
		}
	}
	public void SetPlayerInfoActive(bool active)
	{
		if(active)
			OnEnable ();
		else
			OnDisable ();

		gameObject.SetActive (active);
	}
	public void SetTimeUpdate(bool update)
	{
		if(time_ == null)
			return;

		if(update)
			time_.RefreshInvokeTime();
		else
			time_.CancelInvoke ();
	}
	
	void OnEnable()
	{
		cm_ = Common.Instance ().GetManager<CompanionManager> ();

		RefreshAll ();

		if(time_)
			time_.RefreshInvokeTime();
	}
	void OnDisable()
	{
		if(time_)
			time_.CancelInvoke ();
	}

	void OnApplicationPause(bool paused)
	{
		if(paused)
			OnDisable();
		else
			OnEnable();
	}
	void OnDestroy()
	{
		OnDisable();
	}
}
