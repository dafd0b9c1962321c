/// <summary>
/// On Start, runs the base scene start and then sets the standalone_mode_ setting to false.
/// </summary>
public class SceneTitle : SceneBase
{
	public SceneTitle()
	{
	}

	protected override void Start()
	{
		base.Start();
		Common.Instance().setting.standalone_mode_ = false;
	}

	protected override void Update()
	{
		base.Update();
	}
}
