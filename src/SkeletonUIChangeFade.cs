/*
 * Serializable data holders. MoveTargetDeta gives a transform its target position, scale and
 * rotation, each with a changeAspect variant, together with initial values. Those initial values
 * are private and therefore not serialized by Unity, so they are assigned at runtime through the
 * properties. ChangeAlphaData pairs a sprite with a target alpha that defaults to 0.7.
 */
using UnityEngine;

[System.Serializable]
public class MoveTargetDeta{
	public Transform           targetTransform;
	public Vector3	           targetPos			= Vector3.zero;
	public Vector3			   changeAspectPos		= Vector3.zero;
	public Vector3	           targetScale			= Vector3.zero;
	public Vector3			   changeAspectScale	= Vector3.zero;
	public Vector3	           rotateAngle			= Vector3.zero;
	public Vector3			   changeAspectRotateAngle= Vector3.zero;

    private Vector3             initialScale			= Vector3.zero;
    private Vector3	            initialPosition		= Vector3.zero;
    private Vector3	            initialEulerAngles		= Vector3.zero;

    public Vector3 InitialPosition {
        get { return initialPosition; }
        set { initialPosition = value; }
    }
    public Vector3 InitialScale {
        get { return initialScale; }
        set { initialScale = value; }
    }
    public Vector3 InitialEulerAngles {
        get { return initialEulerAngles; }
        set { initialEulerAngles = value; }
    }
}

[System.Serializable]
public class ChangeAlphaData
{
	public tk2dSprite sprite;
	public float      targetAlpha = 0.7f;
}
