/*
 * Contract a save backend implements, covering busy check, save and load; SaveManager sets manager
 * after construction.
 */
using UnityEngine;

/// <summary>
/// セーブデータ処理の基底クラス
/// </summary>
public abstract class SaveDataSystemBase
{
	public SaveManager manager ;
	
	//	処理中か判定
	public abstract bool IsBusy() ;
	
	//	ゲームデータのセーブ
	public abstract void DoSave( GamesData d ) ;
	
	//	ゲームデータのロード
	public abstract void DoLoad( GamesData d ) ;
	
	protected SaveDataSystemBase()
	{
	}

}
