/*
 * Colours six revenge icons from the companion manager's revenge info and repaints them whenever
 * the manager raises OnUpdateRevengeInfo.
 */
using UnityEngine;

public class Revenge : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite fulton_;	
	[SerializeField]
	private tk2dSprite head_shot_;
	[SerializeField]
	private tk2dSprite stealth_;
	[SerializeField]
	private tk2dSprite combat_;
	[SerializeField]
	private tk2dSprite night_;
	[SerializeField]
	private tk2dSprite long_range_;

	CompanionManager cmpanion_manager_;
	[SerializeField]
	private Color red_ = Color.red;
	[SerializeField]
	private Color yellow_ = Color.yellow;
	[SerializeField]
	private Color black_ = Color.grey;
	[SerializeField]
	private Color clear_ = Color.clear;

	/// <summary>
	/// Leaves the sprite unchanged when the icon maps to no sprite.
	/// </summary>
	private void SetRevengIcon( RevengIcon icon, RevengIconCOLOR col )
	{
		tk2dSprite i = GetSprite ( icon );
		Color c = GetColor ( col );

		if ( i )
		{
			i.color = c;
		}
	}
	/// <summary>
	/// An unmatched icon returns null.
	/// </summary>
	private tk2dSprite GetSprite( RevengIcon icon )
	{
		tk2dSprite s = null;
		switch( icon )
		{
		case RevengIcon.FULTON:
			s = fulton_;
			break;
		case RevengIcon.HEAD_SHOT:
			s = head_shot_;
			break;
		case RevengIcon.STEALTH:
			s = stealth_;
			break;
		case RevengIcon.NIGHT:
			s = night_;
			break;
		case RevengIcon.COMBAT:
			s = combat_;
			break;
		case RevengIcon.LONG_RANGE:
			s = long_range_;
			break;
		}
		return s;
	}
	/// <summary>
	/// An unmatched colour value returns Color.clear.
	/// </summary>
	private Color GetColor( RevengIconCOLOR col )
	{
		Color c = Color.clear;
		switch( col )
		{
		case RevengIconCOLOR.RED:
				c = red_;
			break;
		case RevengIconCOLOR.NONE:
				c = clear_;
			break;
		case RevengIconCOLOR.YELLOW:
				c = yellow_;
			break;

		case RevengIconCOLOR.BLACK:
				c = black_;
			break;
		}
		return c;
	}

	/// <summary>
	/// Each integer field of the info is cast straight to RevengIconCOLOR.
	/// </summary>
	private void RevengeInfoUpdate( RevengeInfo info )
	{
		SetRevengIcon( RevengIcon.FULTON, (RevengIconCOLOR)info.fulton_);
		SetRevengIcon( RevengIcon.HEAD_SHOT, (RevengIconCOLOR)info.headshot_);
		SetRevengIcon( RevengIcon.STEALTH, (RevengIconCOLOR)info.stealth_);
		SetRevengIcon( RevengIcon.COMBAT, (RevengIconCOLOR)info.combat_);
		SetRevengIcon( RevengIcon.NIGHT, (RevengIconCOLOR)info.night_);
		SetRevengIcon( RevengIcon.LONG_RANGE, (RevengIconCOLOR)info.long_range_);
	}


	/// <summary>
	/// Unity calls OnEnable before Start, so on the first enable the manager is still null; Start
	/// makes the first subscription, and later re-enables subscribe again.
	/// </summary>
	void Start()
	{
		cmpanion_manager_ = Common.Instance().GetManager<CompanionManager>();
		cmpanion_manager_.OnUpdateRevengeInfo += RevengeInfoUpdate;
		RevengeInfoUpdate( cmpanion_manager_.GetRevengeInfo );
	}

	void OnEnable()
	{
		if ( cmpanion_manager_ != null )
		{
			cmpanion_manager_.OnUpdateRevengeInfo += RevengeInfoUpdate;
			RevengeInfoUpdate( cmpanion_manager_.GetRevengeInfo );
		}
	}

	void OnDisable()
	{
		cmpanion_manager_.OnUpdateRevengeInfo -= RevengeInfoUpdate;
	}
}
