/*
 * Opens a caution dialog with an OK button. The parameterless overload's agree callback shows or
 * hides offline_view_ through offlineWindowActive, while the other overload passes on the caller's
 * callback instead. Each call overwrites the shared dialog manager's action_agree.
 */
using UnityEngine;

public class Offlinewindow : MonoBehaviour
{
	[SerializeField]
	GameObject	offline_view_;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void OfflineWindowRegister(){
		
		DialogManager dialog_mng_ = Common.Instance().GetManager<DialogManager>();
		dialog_mng_.action_agree = offlineWindowActive;
		
		dialog_mng_.OpenTextKey("system_9905_all", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
	}
	public void OfflineWindowRegister( System.Action<bool> action_ ){
		
		DialogManager dialog_mng_ = Common.Instance().GetManager<DialogManager>();
		dialog_mng_.action_agree = action_;
		
		dialog_mng_.OpenTextKey("system_9905_all", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
	}

	public void offlineWindowActive(bool active)
	{
		if(null == offline_view_)
		{
			return;
		}

		offline_view_.gameObject.SetActive(active);
	}	
}
