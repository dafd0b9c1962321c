/*
 * A scene whose Start and Update only call the SceneBase versions.
 */
using TPP.MB;
using TPP.MB.Unity;
using UnityEngine;

public class SceneWeapons : SceneBase
{
	public SceneWeapons()
	{
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}
}
