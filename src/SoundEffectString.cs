/*
 * Keeps the ordered list of sound effect asset names and converts between a SoundEffect value and
 * its name by array position, so the list order must match the enum order. SoundEffectService uses
 * these names to match loaded clips.
 */
using System;
using UnityEngine;

public static class SoundEffectString
{
	//	効果音の名前一覧
	private static readonly string[] se_name_list_ = new string[]{
		"sfx_s_terminal_buzzer",
		"sfx_s_terminal_cancel",
		"sfx_s_terminal_cursol",
		"sfx_s_terminal_data_fix",
		"sfx_s_terminal_enter",
		"sfx_s_terminal_loading_begin",
		"sfx_s_terminal_loading_end",
		"sfx_s_terminal_power_off",
		"sfx_s_terminal_power_on",
		"sfx_s_terminal_target_fit",
		"sfx_s_terminal_text_type_lp",
		"sfx_s_terminal_winclose",
		"sfx_s_terminal_winopen",
		"sfx_s_cassette_ff_begin_02",
		"sfx_s_cassette_ff_loop_03",
		"sfx_s_cassette_ff_end_01",
		"sfx_s_cassette_ff_rew_01",
		"sfx_s_cassette_play_01",
		"sfx_s_cassette_stop_01",
		"sfx_s_cassette_switch_01",
		"sfx_s_quickchange_01",
		"sfx_s_challenge_update",
		"sfx_s_item_get01",
		"sfx_s_item_get02_cassette",
		"sfx_s_item_get03_wappen",
		"sfx_s_mission_qualify",
		"sfx_s_rank_ab",
		"sfx_s_rank_s",
		"env_mb_day_02",
		"sfx_s_side_visual_move_1",
		"sfx_s_side_visual_move_2",
		"sfx_s_side_visual_move_3"
	};
	
	//	効果音名のリストから指定したIndex分だけ文字列を返す
	public static string GetString( int index )
	{
		string name = string.Empty ;

		try
		{
			// Out-of-range indexes, negatives included, fall into the catch and give an empty
			// string.
			name = se_name_list_[ index ] ;
		}
		catch( IndexOutOfRangeException )
		{
			
		}
		
		return name ;
	}

	public static SoundEffect GetEnum( string str )
	{
		// For example, the third name gives index 2; unknown names give SoundEffect.MAX, the same
		// fallback that GetSoundEffect uses.
		int index = Array.IndexOf( se_name_list_, str ) ;

		if( index == -1 )
			return SoundEffect.MAX ;

		return (SoundEffect)index ;
	}
}
