/*
 * Reads the one-shot "arg" preference at start and on every resume from pause, deleting it so it
 * is read once; a non-empty value clears the dialog manager's action_agree.
 */
using UnityEngine;

public class SchemeManager : BaseManager {
	private DialogManager dialog_ ;
	private string debug_log ;
	private float debug_time ;
	
	public override void OnStart()
	{
		dialog_ = Common.Instance().GetManager<DialogManager>() ;
		
		GetSchemeKey() ;
	}
	
	void OnApplicationPause( bool pauseStatus )
	{
		if( pauseStatus ){
		}else{
			GetSchemeKey() ;
		}
	}
	
	private void GetSchemeKey()
	{
		string arg = null ;
		
		arg = PlayerPrefs.GetString( "arg" ) ;
		
		PlayerPrefs.DeleteKey( "arg" );
		
		if( !string.IsNullOrEmpty( arg ) ){
			debug_log = arg ;
			dialog_.action_agree = null ;
		}
	}
}
