/*
 * Plays sound effects through a pool of _SeNum SoundEffectObject children made in OnStart, using
 * clips loaded from Resources "Sound/se" and matched to SoundEffect values by name. Play takes the
 * first pool object that is not playing and returns its index, which callers later pass to Stop or
 * ChangeVolume. A return of -1 means the volume is zero or every object is busy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 効果音のマネージャ.
/// </summary>
public class SoundEffectService : BaseManager 
{
	[SerializeField]
	private SoundEffectObject _Prefab ;

	//	効果音数
	[Range(1,16)]
	[SerializeField]
	private int _SeNum = 4 ;

	//	ゲーム中再生される効果音を管理するリスト
	private List<SoundEffectObject> se_obj_list_ = new List<SoundEffectObject>() ;
	private Dictionary< SoundEffect, AudioClip > se_list_ = new Dictionary< SoundEffect, AudioClip >() ;
	
	#region member variable(メンバ変数)
	private float volume_ = 1.0f ;
	#endregion

	#region MonoBehaviour method
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void OnStart ()
	{
		base.OnStart() ;

		volume_ = Common.Instance ().setting.se_ ? 1.0f : 0.0f ;

		Transform seMgrTransform = transform ;
		
		for( var i = 0 ; i < _SeNum ; ++i )
		{
			SoundEffectObject se = Instantiate( _Prefab, Vector3.zero, Quaternion.identity ) as SoundEffectObject ;
			se.transform.SetParent( seMgrTransform, true ) ;
			se.volume = volume_ ;
			se_obj_list_.Add( se ) ;
		}

		var se_res = new List<AudioClip>() ;
		
		se_res.AddRange( Resources.LoadAll<AudioClip>( "Sound/se" ) ) ;

		// Values with no clip of the matching name are left out of se_list_, so Play starts
		// nothing for them.
		for( var i = SoundEffect.BEEP ; i < SoundEffect.MAX ; ++i )
		{
			var clip = se_res.Find( (_s) => {return i.GetStringVal() == _s.name ; } ) ;
			if( clip == null ) continue ;

			se_list_.Add( i, clip ) ;
		}
	}

	#endregion

	#region method
	
	/// <summary>
	/// SEを再生する.
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="se_type">Se type.</param>
	public int Play( SoundEffect se_type )
	{
		return Play( se_type, false );
	}

	/// <summary>
	/// SEを再生する.
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="se_type">Se type.</param>
	/// <param name="is_loop">If set to <c>true</c> is loop.</param>
	///
	///	失敗したら-1を返す
	public int Play( SoundEffect se_type, bool is_loop )
	{
		// A volume of 0, such as when the se setting is off at start, makes every call return -1.
		if ( volume_ <= 0.0f ) return -1 ;

		//	再生していないのを検索
		var index = se_obj_list_.FindIndex( (_s) => {return !_s.is_playing ;} ) ;
		//	なかったら無視する
		if ( index != -1 )
		{
			AudioClip clip = null ;
			se_list_.TryGetValue(se_type, out clip ) ;
			// A free index is still returned when se_type has no clip, even though nothing starts.
			if( clip != null )
			{
				// Each play resets that object to volume 1, so a ChangeVolume from an earlier play
				// does not carry over.
				se_obj_list_[ index ].volume = 1;
				se_obj_list_[ index ].Play( clip, is_loop ) ;
			}

		}
		return index;
	}

	public void ChangeVolume(int idx,float nv)
	{
		se_obj_list_[idx].volume = nv;
	}

	/// <summary>
	/// 指定した番号のSeを停止
	/// </summary>
	/// <param name="index">Index.</param>
	public void Stop( int index )
	{
		try
		{
			// A -1 from Play, or any other bad index, is caught and ignored.
			se_obj_list_[ index ].Stop() ;
		}
		catch( ArgumentOutOfRangeException )
		{
			
		}
	}
	

	/// <summary>
	/// ボリューム.
	/// </summary>
	/// <value>The volume.</value>
	public float volume
	{
		get{ return volume_ ; }
		set
		{
			if( volume_ == value ) return ;
			volume_ = value ;
			foreach( var se in se_obj_list_ )
			{
				se.volume = volume_ ;
			}
		}
	}
	#endregion
}
