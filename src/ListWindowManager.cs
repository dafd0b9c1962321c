/*
 * Spawns a stack of ListWindow copies and plays an open and a close sequence over them and a
 * background sprite. Open fades each window in and scales it up with staggered delays. When every
 * scale-up ends, the caller's callback runs; when every fade-in ends, the background fades in.
 * Close fades the background out and fades and scales each window down, then fades them out once
 * all scale-downs finish and calls back. Completion is tracked by counting callbacks down to zero;
 * with no windows, the background tween's own completion calls back instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListWindowManager : MonoBehaviour {
	[SerializeField]
	private ExListAnimData _AnimData;
	[SerializeField]
	private ListWindow _Prefab;
	[SerializeField]
	private tk2dBaseSprite _BG;
	[SerializeField]
	private float _Scale = 2.0f;
	[SerializeField]
	private Vector3 _MoveTarget = Vector3.zero;
	[SerializeField]
	private Vector3 _MoveTargetRatio = Vector3.zero;
	[SerializeField]
	private Vector3 _BGPos = Vector3.zero;
	[SerializeField]
	private Vector3 _BGPosRatio = Vector3.zero;

	private List<ListWindow> window_list_ = new List<ListWindow>();
	/// <summary>
	/// end_counter_ is shared by ScaleUp, ScaleDown and FadeOut: each run resets it and counts one
	/// per window, and each End handler counts it back down.
	/// </summary>
	private int end_counter_;
	private int end_fade_counter_;
	private System.Action call_back_;
	private bool is_init_ = false;

	public void Open(System.Action call_back)
	{
		if (false == is_init_)
		{
			Init();
		}

		// A later Open or Close replaces a callback that has not fired yet.
		call_back_ = call_back;
		if (IsExistWindow())
		{
			FadeIn();
			ScaleUp();
		}
		else
		{
			FadeInBG("CallBackEnd");
		}
	}

	public void Close(System.Action call_back)
	{
		call_back_ = call_back;
		// With windows present the final callback comes from EndFadeOut, so the background fade
		// gets no completion handler.
		FadeOutBG(IsExistWindow() ? null : "CallBackEnd");
		FadeOutInScale();
		ScaleDown();
	}

	private void FadeIn()
	{
		end_fade_counter_ = 0;
		for(int i = 0 ; i < window_list_.Count ; i ++)
		{
			end_fade_counter_ ++;
			window_list_[i].FadeIn(
				_AnimData.WindowFadeInTime , 
				_AnimData.WindowFadeDelay , 
				EndFadeIn);
		}
	}

	private void FadeOut()
	{
		end_counter_ = 0;
		for(int i = 0 ; i < window_list_.Count ; i ++)
		{
			end_counter_ ++;
			window_list_[i].FadeOut(
				_AnimData.WindowScaleDownAlpha , 
				0.0f , 
				_AnimData.WindowFadeOutTime , 
				0.0f , 
				EndFadeOut);
		}
	}

	private void FadeOutInScale()
	{
		for(int i = 0 ; i < window_list_.Count ; i ++)
		{
			// The front window fades only to WindowScaleDownAlpha and the rest fade to 0; window i
			// waits WindowScaleDownDelay * i.
			window_list_[i].FadeOut(
				1.0f , 
				i == 0 ? _AnimData.WindowScaleDownAlpha : 0.0f , 
				_AnimData.WindowScaleTime , 
				_AnimData.WindowScaleDownDelay * i , 
				null);
		}		
	}

	private void ScaleUp()
	{
		end_counter_ = 0;
		Vector3 pos = RatioObject.AspectCheck() ?  _MoveTargetRatio : _MoveTarget;
		for(int i = 0 ; i < window_list_.Count ; i ++)
		{
			end_counter_ ++;
			// Window i waits WindowScaleUpDelay * (i + 1), so even the first window starts one
			// step late; a step of 0.1 gives 0.1, 0.2, 0.3.
			window_list_[i].ScaleUp(
				_Scale , 
				pos , 
				_AnimData.WindowScaleTime , 
				_AnimData.WindowScaleUpDelay * i + _AnimData.WindowScaleUpDelay, 
				EndScaleUp);
		}	
	}

	private void ScaleDown()
	{
		end_counter_ = 0;
		for(int i = 0 ; i < window_list_.Count ; i ++)
		{
			end_counter_ ++;
			window_list_[i].ScaleDown(
				_Scale , 
				 Vector3.zero, 
				_AnimData.WindowScaleTime , 
				_AnimData.WindowScaleDownDelay * i , 
				EndScaleDown);
		}	
	}

	private void EndFadeIn()
	{
		end_fade_counter_ --;
		if (end_fade_counter_ == 0)
		{
			FadeInBG(null);
		}
	}

	private void EndFadeOut()
	{
		end_counter_ --;
		if (end_counter_ == 0)
		{
			CallBackEnd();
		}	
	}

	private void EndScaleUp()
	{
		end_counter_ --;
		if (end_counter_ == 0)
		{
			CallBackEnd();
		}
	}

	private void EndScaleDown()
	{
		end_counter_ --;
		if (end_counter_ == 0)
		{
			// All windows have finished scaling down, so the closing fade-out starts only now and
			// reuses end_counter_.
			FadeOut();
		}		
	}

	private void CallBackEnd()
	{
		if (null != call_back_)
		{
			System.Action call_back = call_back_;
			call_back_ = null;
			call_back.Invoke();
		}
	}

	private void FadeInBG(string on_complete)
	{
		Fade(0.0f , 1.0f , _AnimData.WindowBGFadeInDelay , on_complete);
	}

	private void FadeOutBG(string on_complete)
	{
		Fade(1.0f , 0.0f , _AnimData.ReverseListSecondFadeDelay , on_complete);
	}

	private void Fade(float start , float end , float delay, string on_complete)
	{
		Hashtable args = new Hashtable();
		args["name"] = "ListWindowBGFade";
		args["from"] = start;
		args["to"] = end;
		args["time"] = _AnimData.WindowScaleTime;
		args["delay"] = delay;
		args["onupdate"] = "OnUpdateFade";
		args["onupdatetarget"] = gameObject;
		// iTween calls the named method on gameObject when the tween finishes, so the string must
		// match a method here such as CallBackEnd. A null or empty string adds no handler.
		if (false == string.IsNullOrEmpty(on_complete))
		{
			args["oncomplete"] = on_complete;
			args["oncompletetarget"] = gameObject;
		}

		iTween.ValueTo(gameObject, args);	
	}

	private bool IsExistWindow()
	{
		return 0 < window_list_.Count;
	}

	private void OnUpdateFade(float value)
	{
		Color c = _BG.color;
		c.a = value;
		_BG.color = c;
	}

	private void Awake()
	{
		if (!is_init_)
		{
			Init();
		}
	}

	private void Init()
	{
		is_init_ = true;
		OnUpdateFade(0.0f);
		for(int i = 0 ; i < _AnimData.WindowCount ; i ++)
		{
			ListWindow obj = Instantiate(_Prefab) as ListWindow;
			// Later windows get a lower peak alpha: with 4 windows the max alphas are 1, 0.75, 0.5
			// and 0.25.
			obj.SetMaxAlpha((float)(_AnimData.WindowCount - i ) / (float)_AnimData.WindowCount);
			Transform l_transform = obj.transform;
			l_transform.parent = transform;
			l_transform.localPosition = Vector3.zero;
			l_transform.localRotation = Quaternion.identity;
			l_transform.localScale = Vector3.one;
			window_list_.Add(obj);
		}

		// RatioObject.AspectCheck() chooses between the two background positions, as it does for
		// the scale-up target.
		_BG.transform.localPosition = RatioObject.AspectCheck() ? _BGPosRatio : _BGPos;
	}

	private void OnDestroy()
	{
		iTween.Stop(gameObject);
		call_back_ = null;
	}
}
