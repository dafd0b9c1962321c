// Stand-in for 2D Toolkit (tk2d) UI camera, mask, progress bar and up/down button: data holders that nothing draws.
using UnityEngine;

public class tk2dUICamera : MonoBehaviour
{
	[SerializeField]
	private LayerMask raycastLayerMask = -1;

	// The layers whose UI items this camera's touches reach.
	public LayerMask FilteredMask { get { return raycastLayerMask; } }

	public void AssignRaycastLayerMask(LayerMask mask)
	{
		raycastLayerMask = mask;
	}
}

// A mask is a mesh that the depth buffer takes, drawn by its renderer.
[RequireComponent(typeof(MeshRenderer))]
public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1, 1);

	public void Build()
	{
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	private float value_;

	public float Value {
		get { return value_; }
		set { value_ = Mathf.Clamp01(value); }
	}
}

public class tk2dUIUpDownButton : MonoBehaviour
{
	public GameObject downStateGO;
}
