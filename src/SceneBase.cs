/*
 * Base for scenes: Awake caches the shared Common instance in common_, initialises scene UI and
 * registers the OnReturnFunction coroutine as the return handler.
 */
using UnityEngine;
using System.Collections;

public class SceneBase : MonoBehaviour
{
					protected Common			common_;

	virtual protected void Awake()
	{
		common_ = Common.Instance();
		var ui_manager = common_.GetManager<CommonUIManager>();
		ui_manager.SceneUIInit();
		ui_manager.SetReturnFunc(OnReturnFunction());
	}
	virtual protected void Start()
	{
	}
	virtual protected void Update()
	{
	}
	virtual protected IEnumerator OnReturnFunction()
	{
		yield return null;
	}
}
