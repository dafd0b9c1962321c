/*
 * Drives one map marker icon. Each IconKind sets the icon's layer, the marker controller's mode,
 * the target effect and the sonar object. It reads dictionaries for target and rendezvous flags
 * and scales the target effect from a radius level. SetIconKind calls the base Reset and returns
 * the shared parts to a default before the chosen kind switches parts on, so kinds can follow one
 * another in any order. TargetFlagCheck ends in SetIconKind, RendezvousFlagCheck passes colour and
 * name on to the marker controller, and SetNameCollider gives the GameObject, the effect and the
 * collider one shared name.
 */
using UnityEngine;
using System.Collections;

public class MarkerIconControl : IconControl
{
	public enum IconKind
	{
		kDefault = 0,
		kMarker,
		kTarget_OffFlag,
		kTarget_OnFlag,
		kRendezvous,
		kSupply
	}

	[SerializeField]
	private MarkerControl marker_ctrl_;
	[SerializeField]
	private GameObject	target_effect;
	[SerializeField]
	private GameObject	target_soner_obj_;
	[SerializeField]
	private LocalizeTextMesh	chara_text;
	[SerializeField]
	private tk2dSprite	sonersSprite_;

	/// <summary>
	/// Indexed by radius level in SetTargetRadius. There are ten entries, so levels run 0 to 9;
	/// level 3 gives 62.5.
	/// </summary>
	public static float []	radiusTable =	new float []
	{
		0.0f, 30.0f, 40.0f, 62.5f, 125.0f, 200.0f, 325.0f, 450.0f, 600.0f, 1200.0f
	};

	public void	SetMarkerCharacter( string chara )
	{
		chara_text.SetText( chara );
	}



	private Vector3	position_ = Vector3.zero;
	public Vector3	LocalPosition
	{
		// The setter writes both the cached field and the transform. The getter returns only the
		// cache, so moves made directly on tf_ are not reflected here.
		set{ position_ = tf_.localPosition = value; }
		get{ return position_; }
	}

	/// MarkerIconControlのアイコン種作成

	public void SetIconKind( MarkerIconControl.IconKind kind )
	{
		// Defaults first: the sonar is hidden, the sprite is on the plain icon layer and the sonar
		// colour is neutral. Each case then overrides only what it needs, while kDefault and
		// unknown kinds keep these defaults and leave marker_ctrl_ and target_effect untouched.
		Reset();
		target_soner_obj_.SetActive( false );
		sprite_.gameObject.layer = LayerMask.NameToLayer(MapLayerName.LayerMaskIcon);
		sonersSprite_.color = MapIconColor.NEUTRAL_COLOR_a;

		switch ( kind )
		{

		case MarkerIconControl.IconKind.kMarker:
			sprite_.gameObject.layer = LayerMask.NameToLayer(MapLayerName.LayerMaskMarker);
			marker_ctrl_.gameObject.SetActive ( true );
			target_effect.SetActive( false );
			marker_ctrl_.SetMarker();
			break;

		case MarkerIconControl.IconKind.kTarget_OffFlag:
			marker_ctrl_.gameObject.SetActive ( false );
			target_effect.SetActive( true );
			break;

		case MarkerIconControl.IconKind.kTarget_OnFlag:
			sprite_.gameObject.layer = LayerMask.NameToLayer(MapLayerName.LayerMaskMarker);
			target_soner_obj_.SetActive( true );
			target_effect.SetActive( true );
			marker_ctrl_.gameObject.SetActive ( true );
			marker_ctrl_.SetTarget();
			break;

		case MarkerIconControl.IconKind.kRendezvous:
			// Rendezvous uses the base SetLayer with the always-active layer instead of only
			// moving the sprite.
			SetLayer( LayerMask.NameToLayer(MapLayerName.LayerMaskFullTimeActive) );
			target_effect.SetActive( false );
			marker_ctrl_.gameObject.SetActive ( true );
			marker_ctrl_.SetRendezvous();
			break;

		case MarkerIconControl.IconKind.kSupply:
			target_effect.SetActive( false );
			marker_ctrl_.gameObject.SetActive ( true );
			marker_ctrl_.SetSupplyPoint();
			break;
		default:
			break;
		}
	}

	public void	SonerColorSet( Color set_color )
	{
		// Alpha is forced to 0.3 whatever colour is passed in.
		set_color.a = 0.3f;
		sonersSprite_.color = set_color;
	}

	public void	SetInsideSprite( MapIconSpriteName  sprite )
	{
		marker_ctrl_.SetInsideSprite( sprite );
	}

	/// <summary>
	/// フラグのチェック(ターゲットアイコン)
	/// </summary>
	public void TargetFlagCheck( IDictionary data )
	{
		// "f" is a bit set and must hold a boxed long. Bit value 1 switches the new-icon
		// highlight, and bit value 2 means the team owns the target. For example, f = 3 gives a
		// new icon with kTarget_OnFlag, and f = 2 gives OnFlag without the highlight.
		if( data["f"] != null )
		{
			long flag = (long)data["f"];
			if( ( flag & 1L ) != 0 )
			{
				NewIconActive( true );
			}
			else
			{
				NewIconActive( false );
			}

			//ターゲットフラグ（自軍が持っているターゲットであるかどうか）
			if ( ( flag & 2L ) != 0 )
			{
				//自軍が持っている
				SetIconKind( MarkerIconControl.IconKind.kTarget_OnFlag );
			}
			else
			{
				//他軍が持っている
				SetIconKind( MarkerIconControl.IconKind.kTarget_OffFlag );
			}
		}
		else
		{
			// A missing flag is treated as not owned and not new.
			SetIconKind( MarkerIconControl.IconKind.kTarget_OffFlag );
			NewIconActive( false );
		}
	}

	/// <summary>
	/// フラグのチェック(ランデブーアイコン)
	/// </summary>
	public void RendezvousFlagCheck( IDictionary data )
	{
		// Acts only when "lv" is present. "n" is then also required as a boxed long, and the name
		// becomes, for example, "marker_info_LZ:5" for n = 5.
		if( data["lv"] != null)
		{
			string name = "marker_info_LZ";
			
			long risk = (long)data["lv"];
			SetRendezvousSpriteColor( risk );
			
			name = "marker_info_LZ";
			SetNameCollider( name + ":" + (long)data["n"] );
		}
	}



	/// <summary>
	/// Marker_Control SetColliderName のためのメソッド
	/// </summary>
	public void	SetNameCollider( string name )
	{
		// The same name is given to the GameObject, the target effect and the marker controller's
		// collider.
		gameObject.name = name;
		target_effect.name = name;
		marker_ctrl_.SetColliderName = name;
	}



	public void	SetTargetScale( Vector3 scale )
	{
		marker_ctrl_.SetTargetScale( scale );
		// new_obj_axis_z comes from IconControl and is scaled together with the marker.
		new_obj_axis_z.transform.localScale = scale;
	}


	public void	SetTargetRadius( long rad )
	{
		// rad must be 0 to 9 or the table lookup throws. For rad 4, the radius is 125, the effect
		// scale is 125 × 0.25 × 0.82 = 25.625 on x and y, and the cursor radius is 31.25. rad 0
		// leaves the scale at zero and the cursor radius at 0.
		float	radius =	radiusTable[ (int)rad ];
		Vector3	set_scale = Vector3.zero;
		if ( rad > 0.1 )
		{
			set_scale.x = radius * 0.25f * 0.82f;
			set_scale.y = radius * 0.25f * 0.82f;
			set_scale.z = 1.0f;
		}
		target_effect.transform.localScale = set_scale;
		marker_ctrl_.SetCursorRadius( radius * 0.25f );
	}

	/// <summary>
	/// ランデブーの危険度による着色変更メソッド
	/// </summary>
	private void SetRendezvousSpriteColor( long risk )
	{
		marker_ctrl_.SetRendezvousSpriteColor( IconRiskColor( risk ) );
	}

	private Color IconRiskColor( long risk )
	{
		// Risk 1 maps to medium and 2 to high. Any other value, including 0, maps to low.
		switch( risk )
		{
		case 1:
			return MapIconColor.DANGER_M_COLOR;
		case 2:
			return MapIconColor.DANGER_H_COLOR;
		default:
			return MapIconColor.DANGER_L_COLOR;
		}
	}
}
