/*
 * Shows a virtual battle result: invasion and defense scores for the player and a rival, plus a
 * six-day history with three results per day. ResultUserDataParam holds these numbers. NewRand
 * fills it with random values, and Reverse builds the rival's view by swapping wins and losses.
 * SetSelfResult and SetRivalesult both go through SetResult, which writes the scores to text
 * meshes and each day's results, as symbols, to one BattleHistoryDays row. Start fixes the section
 * title format to 9.
 */
using UnityEngine;

public class VirtualBattleResult : MonoBehaviour {

	[SerializeField] private LocalizeTextMesh ResultTitle_;
	[SerializeField] private LocalizeTextMesh HistoryTitle_;
	
	/// <summary>
	/// Serializable so each side's pair of score text meshes can be assigned in the inspector.
	/// </summary>
	[System.Serializable]
	private class ResultUserData
	{
		public LocalizeTextMesh Invasion_;
		public LocalizeTextMesh Defense_;
	}
	[SerializeField] private ResultUserData Self_;
	[SerializeField] private ResultUserData Rival_;
	
	/// <summary>
	/// Values 0 to 3 index HistoryResult directly; kMax (4) marks the count and has no symbol.
	/// </summary>
	public enum DaysResultParam
	{
		kNone = 0,
		kWin,
		kDraw,
		kLose,
		kMax,
	}
	
	public class ResultUserDataParam
	{
		public int Invasion_;
		public int Defense_;
		/// <summary>
		/// Each day holds exactly three results, and SetResult reads indexes 0 to 2.
		/// </summary>
		public DaysResultParam[] Day01_ = new DaysResultParam[3];
		public DaysResultParam[] Day02_ = new DaysResultParam[3];
		public DaysResultParam[] Day03_ = new DaysResultParam[3];
		public DaysResultParam[] Day04_ = new DaysResultParam[3];
		public DaysResultParam[] Day05_ = new DaysResultParam[3];
		public DaysResultParam[] Day06_ = new DaysResultParam[3];
		public static ResultUserDataParam NewRand()
		{
			ResultUserDataParam param = new ResultUserDataParam();
			// Unity's integer Random.Range excludes the maximum, so scores are 0 to 99 and results
			// are 0 to 3, which includes kNone but never kMax.
			param.Invasion_ = Random.Range( 0, 100 );
			param.Defense_ = Random.Range( 0, 100 );
			for( int i = 0; i < param.Day01_.Length; i++ )
			{
				param.Day01_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			for( int i = 0; i < param.Day02_.Length; i++ )
			{
				param.Day02_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			for( int i = 0; i < param.Day03_.Length; i++ )
			{
				param.Day03_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			for( int i = 0; i < param.Day04_.Length; i++ )
			{
				param.Day04_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			for( int i = 0; i < param.Day05_.Length; i++ )
			{
				param.Day05_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			for( int i = 0; i < param.Day06_.Length; i++ )
			{
				param.Day06_[i] = (DaysResultParam)Random.Range( 0, 4 );
			}
			return param;
		}
		
		public static ResultUserDataParam Reverse( ResultUserDataParam original )
		{
			ResultUserDataParam param = new ResultUserDataParam();
			// Scores are copied unchanged; only the win and loss results are flipped.
			param.Invasion_ = original.Invasion_;
			param.Defense_ = original.Defense_;
			for( int i = 0; i < param.Day01_.Length; i++ )
			{
				param.Day01_[i] = original.Day01_[i];
				if( param.Day01_[i] == DaysResultParam.kWin ||
				   param.Day01_[i] == DaysResultParam.kLose ){
					// Adding 2 modulo 4 swaps kWin (1) and kLose (3): 1 becomes 3, and 3 becomes
					// (3 + 2) % 4 = 1. The filter keeps kDraw (2) from becoming kNone (0).
					param.Day01_[i] = (DaysResultParam)(((int)param.Day01_[i] + 2) % 4);
				}
			}
			for( int i = 0; i < param.Day02_.Length; i++ )
			{
				param.Day02_[i] = original.Day02_[i];
				if( param.Day02_[i] == DaysResultParam.kWin ||
				   param.Day02_[i] == DaysResultParam.kLose ){
					param.Day02_[i] = (DaysResultParam)(((int)param.Day02_[i] + 2) % 4);
				}
			}
			for( int i = 0; i < param.Day03_.Length; i++ )
			{
				param.Day03_[i] = original.Day03_[i];
				if( param.Day03_[i] == DaysResultParam.kWin ||
				   param.Day03_[i] == DaysResultParam.kLose ){
					param.Day03_[i] = (DaysResultParam)(((int)param.Day03_[i] + 2) % 4);
				}
			}
			for( int i = 0; i < param.Day04_.Length; i++ )
			{
				param.Day04_[i] = original.Day04_[i];
				if( param.Day04_[i] == DaysResultParam.kWin ||
				   param.Day04_[i] == DaysResultParam.kLose ){
					param.Day04_[i] = (DaysResultParam)(((int)param.Day04_[i] + 2) % 4);
				}
			}
			for( int i = 0; i < param.Day05_.Length; i++ )
			{
				param.Day05_[i] = original.Day05_[i];
				if( param.Day05_[i] == DaysResultParam.kWin ||
				   param.Day05_[i] == DaysResultParam.kLose ){
					param.Day05_[i] = (DaysResultParam)(((int)param.Day05_[i] + 2) % 4);
				}
			}
			for( int i = 0; i < param.Day06_.Length; i++ )
			{
				param.Day06_[i] = original.Day06_[i];
				if( param.Day06_[i] == DaysResultParam.kWin ||
				   param.Day06_[i] == DaysResultParam.kLose ){
					param.Day06_[i] = (DaysResultParam)(((int)param.Day06_[i] + 2) % 4);
				}
			}
			return param;
		}
	}
	
	/// <summary>
	/// Indexed by the DaysResultParam value, from kNone through kLose.
	/// </summary>
	private string[] HistoryResult = new string[]{ "―", "○", "△", "×" };
	/// <summary>
	/// Row i shows day i + 1, for example Days_[0] shows Day01_.
	/// </summary>
	[SerializeField] BattleHistoryDays[] Days_ = new BattleHistoryDays[6];
	
	public void SetSection( int section )
	{
		ResultTitle_.SetFormat( section );
		HistoryTitle_.SetFormat( section );
	}
	
	public void SetSelfResult( ResultUserDataParam param )
	{
		SetResult( Self_, true, param );
	}
	
	public void SetRivalesult( ResultUserDataParam param )
	{
		SetResult( Rival_, false, param );
	}
	
	private void SetResult( ResultUserData data, bool is_self, ResultUserDataParam param )
	{
		data.Invasion_.SetText( param.Invasion_.ToString() );
		data.Defense_.SetText( param.Defense_.ToString() );

		// Chooses the self or rival setter on the same row, so one loop serves both sides.
		System.Action<int,string> function;
		// Reassigned to the matching DayNN_ array in each pass; this starting array is never read.
		DaysResultParam[] day_param = new DaysResultParam[3];
		
		for( int i = 0; i < 6; i++ )
		{
			if( is_self ) {
				function = Days_[i].SetSelfResult;
			} else {
				function = Days_[i].SetRivalResult;
			}
			switch( i )
			{
			case 0:
				day_param = param.Day01_;
				break;
			case 1:
				day_param = param.Day02_;
				break;
			case 2:
				day_param = param.Day03_;
				break;
			case 3:
				day_param = param.Day04_;
				break;
			case 4:
				day_param = param.Day05_;
				break;
			case 5:
				day_param = param.Day06_;
				break;
			}
			
			for( int j = 0; j < 3; j++ )
			{
				// The enum value cast to int picks the symbol, so a kMax entry would fall outside
				// HistoryResult.
				function( j, HistoryResult[(int)day_param[j]] );
			}
		}
		
	}
	
	// Use this for initialization
	void Start () {
		// Applies section 9 to both titles at startup.
		SetSection( 9 );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
