/*
 * Applies the serialized transparency sort mode to the attached camera in Start, then disables
 * itself; SetSortMode relies on Start having assigned camera_.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraSortMode : MonoBehaviour {
	private Camera camera_;
	[SerializeField]
	private TransparencySortMode _SortMode = TransparencySortMode.Orthographic;

	// Use this for initialization
	public void Start () {
		camera_ = GetComponent<Camera>();
		SetSortMode( _SortMode );
		enabled = false;
	}	
	
	public void SetSortMode( TransparencySortMode sort_mode )
	{
		_SortMode = sort_mode ;
		camera_.transparencySortMode = _SortMode;
	}
}
