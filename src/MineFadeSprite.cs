/*
 * Pulses a ground sprite's alpha between 0.4 and 1 while SetFade is true. It does this by
 * subscribing Production to the EffectUpdater on MapZeroPoint. Turning SetFade on subscribes and
 * records the sprite colour; turning it off unsubscribes and restores full alpha. Disabling the
 * object turns fading off.
 */
using UnityEngine;

//. 地面に置くやつの、だんだん明るくなる処理
public class MineFadeSprite : MonoBehaviour
{
	[SerializeField] private tk2dSprite			sprite_;
	private EffectUpdater	effect_up;
	public bool			SetFade
	{
		set
		{
			// Only a real change does anything. Since fade starts false, Disable can run only
			// after Active has found effect_up.
			if( fade != value )
			{
				fade = value;
				if( fade )
				{
					Active ();
				}
				else
				{
					Disable ();
				}
			}
		}
	}
	private bool		fade = false;
	private Color	col = Color.clear;

	private void	Active ()
	{
		if( effect_up == null )
		{
			effect_up = GameObject.Find( "MapZeroPoint" ).GetComponent<EffectUpdater>();
		}
		col = sprite_.color;
		effect_up.OnUpdate += Production;
	}

	private void	Disable ()
	{
		effect_up.OnUpdate -= Production;
		col.a = 1.0f;
		sprite_.color = col;
	}

	private void OnDisable() {
		SetFade = false;
	}

	protected void Production( EffectUpdater.ProductionState State, float normalize )
	{
		// The doubled value drives both halves. For example, normalize 0.25 becomes 0.5, so
		// fade-in gives 0.4 + 0.3 = 0.7. Normalize 0.75 becomes 1.5, so fade-out gives 1 - 0.3 =
		// 0.7.
		normalize *= 2.0f;
		switch( State )
		{
		case EffectUpdater.ProductionState.kFadeIn:
			col.a = 0.4f + 0.6f * normalize;
			break;
		case EffectUpdater.ProductionState.kFadeOut:
			col.a = 1.0f - 0.6f * ( normalize - 1.0f );
			break;
		case EffectUpdater.ProductionState.kNon:
			col.a = 0.4f;
			break;
		}
		sprite_.color = col;
	}

}
