using System.Xml.Serialization;
using UnityEngine;
using ObjectConvert ;


/// <summary>
/// セーブデータ管理のマネージャ。
/// </summary>
public class SaveManager : BaseManager
{
	//===================================================================
	#region member variable(メンバ変数)
	/// <summary>
	/// The gamedata_.
	/// </summary>
	private GamesData gamedata_ ;
	
	/// <summary>
	/// The backend that IsBusy, DoSave and DoLoad forward to. It is null before OnStart and after
	/// OnDestroy, so those calls fail then.
	/// </summary>
	private SaveDataSystemBase data_system_ ;
	#endregion

	//===================================================================
	#region property
	/// <summary>
	/// Gets the gamedata.
	/// </summary>
	/// <value>The gamedata.</value>
	public GamesData gamedata
	{
		get { return gamedata_ ; }
	}
	#endregion
	
	//===================================================================
	#region BaseManagerの継承メソッド

	/// <summary>
	/// 開始時の初期化
	/// </summary>
	public override void OnStart()
	{
		Initialize() ;
	}
	#endregion

	private void Initialize()
	{
		// Starts with fresh data on every OnStart. Nothing is loaded until DoLoad is called.
		gamedata_ = new GamesData();
		
		// The Android system is chosen here on every platform.
		data_system_ = new AndroidSaveSystem() ;
		data_system_.manager = this ;
	}
	
	/// <summary>
	/// セーブ・ロードの処理中か
	/// </summary>
	/// <returns><c>true</c>, if busy, <c>false</c> otherwise.</returns>
	public bool IsBusy()
	{
		return data_system_.IsBusy();
	}
	
	/// <summary>
	/// セーブを行わせる
	/// </summary>
	public void DoSave()
	{
		data_system_.DoSave( gamedata_ ) ;
	}
	
	/// <summary>
	/// ロードを行わせる
	/// </summary>
	public void DoLoad()
	{
		data_system_.DoLoad( gamedata_ ) ;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() 
	{
		gamedata_ = null;
		data_system_ = null;
	}
}
