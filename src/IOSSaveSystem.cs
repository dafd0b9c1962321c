//	改め、IOSのあれ
public class IOSSaveSystem : SaveDataSystemBase 
{
	public override bool IsBusy()
	{
		return false ;
	}

	/// <summary>
	/// Save and load leave the data untouched, so nothing persists here.
	/// </summary>
	public override void DoSave( GamesData data )
	{
	}

	public override void DoLoad( GamesData data )
	{
	}
}
