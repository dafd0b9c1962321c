/*
 * Same aspect check as its base, but the final scale comes from this class's own change_scale_
 * field.
 */
using UnityEngine;

//	スケール調整するのもあるリソースウィンドウ用
public class RatioResourcesWindow : RatioObject {
	
	[SerializeField]
	private Vector3 change_scale_ = Vector3.one ;	//スケール変更用
	
	private void Awake()
	{
		if( AspectCheck() )
		{
			ChangePosition();
			ChangeScale();
		}
	}
	
	//スケールの変更
	protected void ChangeScale()
	{
		transform.localScale = change_scale_ ;
	}

}
