/*
 * Abstract set of camera tuning values; each getter returns a fixed default (zero, 0.5, or the
 * pair -50, -1024) until a subclass overrides it.
 */
using UnityEngine;

public abstract class CameraStatus
{

	public virtual float GetTachMoveSpeed()
	{
		return 0.0f ;
	}

	public virtual float GetZoomSpeedModifier()
	{
		return 0.0f ;
	}


	public virtual float MediamZoomRate()
	{
		return 0.5f ;
	}
	public virtual Vector2 GetCameraPositionMinLimit()
	{
		return Vector2.zero ;
	}
	public virtual Vector2 GetCameraPositionMaxLimit()
	{
		return Vector2.zero ;
	}
	public virtual Vector2 GetCameraZoomLimit()
	{
		return new Vector2(-50 , -1024);
	}
}
