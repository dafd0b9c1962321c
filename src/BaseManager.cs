/*
 * Base class whose start, update and exit hooks do nothing unless overridden.
 */
using UnityEngine;

public abstract class BaseManager : MonoBehaviour {

	public virtual void OnStart()
	{
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnExit()
	{
	}

}
