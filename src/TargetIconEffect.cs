/*
 * Animates a target's effect sprite from EffectUpdater callbacks. The sprite grows from start_size
 * of its initial scale toward full size while its alpha changes, and with pulse on a background
 * sprite's alpha also throbs. OnEnable subscribes Production to the EffectUpdater on MapZeroPoint
 * and OnDisable unsubscribes it. Production does nothing until Init, called from Start, has
 * captured the starting scale and colours.
 */
using UnityEngine;

public class TargetIconEffect : MonoBehaviour
{
	// 視認用大きさ
	[SerializeField]
	private float		start_size = 0.3f;
	private Vector3		init_scale = Vector3.zero;
	private Color		set_color = Color.clear;
	private float		init_a_ = 0.25f;

	protected float		normalize_;

	[SerializeField]
	private bool		pulse;

	// 背景用
	[SerializeField]
	private tk2dSprite	_main_EffectSprite;
	private Color		main_set_clolor_ = Color.clear;
	private float		main_init_a = 0.25f;

	[SerializeField]
	private tk2dSprite	_EffectSprite;

	private float		fade = 1.0f;
	private float		wave_length = 0.0f;
	private float		pulse_length = 1.0f;

	private float		alpha = 0.0f;

	private bool		init = false;

	private EffectUpdater	effect_up;

	void OnEnable()
	{
		if( effect_up == null )
		{
			effect_up = GameObject.Find( "MapZeroPoint" ).GetComponent<EffectUpdater>();
		}
		effect_up.OnUpdate += Production;
	}

	void OnDisable()
	{
		effect_up.OnUpdate -= Production;
	}

	public void	Init()
	{
		init = true;
		init_scale = _EffectSprite.scale;
		set_color = _EffectSprite.color;
		if ( pulse )
		{
			main_set_clolor_ = _main_EffectSprite.color;
		}
	}

	protected void Production( EffectUpdater.ProductionState State, float normalize )
	{
		if( !init )
		{
			return;
		}

		normalize_ = normalize;
		if ( pulse )
		{
			// The phase advances 360 / 0.075 = 4800 degrees per second, and |sin| repeats every
			// 180 degrees, so it throbs about every 0.0375 s. pulse_length stays between 0.6 and
			// 1, giving background alpha from 0.15 to 0.25. Without pulse it stays at 1.
			wave_length += Time.deltaTime * 360.0f / 0.075f;
			pulse_length = 0.6f + 0.4f * Mathf.Abs(Mathf.Sin( wave_length * Mathf.Deg2Rad ) );
			main_set_clolor_.a = main_init_a * pulse_length ;
			_main_EffectSprite.color = main_set_clolor_;
		}
		switch( State )
		{
		case EffectUpdater.ProductionState.kFadeIn:
			// With start_size 0.3 and normalize 0.5, the scale factor is 0.3 + 0.5 × 0.7 = 0.65.
			// Alpha doubles normalize, so at 0.5 it reaches the full 0.25 base.
			_EffectSprite.scale = init_scale * ( start_size + normalize_ * ( 1.0f - start_size ) ) ;
			alpha = normalize_ * 2.0f;

			set_color.a = alpha * init_a_ * pulse_length;
			_EffectSprite.color = set_color;
			break;
		case EffectUpdater.ProductionState.kPlaying:
			// Playing leaves the sprite as the fade-in last set it.
			break;
		case EffectUpdater.ProductionState.kFadeOut:
			_EffectSprite.scale = init_scale * ( start_size + normalize_ * ( 1.0f - start_size ) ) ;
			// fade falls from 1 to 0 over about 0.85 s. kNon resets fade and alpha so that the
			// next fade-out starts from full.
			fade -= Time.deltaTime / 0.85f ;
			set_color.a = fade * init_a_ * pulse_length;
			_EffectSprite.color = set_color;
			break;
		case EffectUpdater.ProductionState.kNon:
			alpha = 0.0f;
			fade = 1.0f;
			break;
		}
	}

	void Start ()
	{
		Init();
	}
}
