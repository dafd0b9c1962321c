//	Androidッ!
public class AndroidSaveSystem : SaveDataSystemBase
{
	/// <summary>
	/// Save and load are empty here, so this system is never busy.
	/// </summary>
	public override bool IsBusy()
	{
		return false ;
	}

	public override void DoSave( GamesData data )
	{
	}

	public override void DoLoad( GamesData data )
	{
	}
}
