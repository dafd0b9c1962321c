/*
 * Provides a base behaviour whose start hook runs only through an explicit OnStart call and whose
 * per-frame hook stays silent until then, plus two small displays built on it.
 */
using UnityEngine;

public class StaffCounterObject : StaffManageBehaviour {

	[SerializeField]
	private LocalizeTextMesh TextStaffCount;

	public void Refresh() {
		var now = TPP.MB.Unity.StaffData.GetStaffCount();
		var limit = TPP.MB.Unity.StaffData.GetStaffCountLimit();
		// Prints the count and the limit on two lines, e.g. " 42" above "/50".
		TextStaffCount.SetText( " " + now + "\n/" + limit );
	}

	protected override void ProsessOnStart() {
		Refresh();
	}
}

public class StaffManageBehaviour : MonoBehaviour {

	bool is_start_ = false;

	protected virtual void OnAwake() {
	}

	protected virtual void ProsessOnStart() {
	}

	protected virtual void ProsessOnUpdate() {
	}

	private void Awake() {
		is_start_ = false;
		OnAwake();
	}

	/// <summary>
	/// 強制的にOnStart呼んで欲しい時用
	/// </summary>
	public void OnStart() {
		// The guard makes repeated OnStart calls run ProsessOnStart only once.
		if ( is_start_ == false ) {
			is_start_ = true;
			ProsessOnStart();
		}
	}

	private void Update() {
		if ( is_start_ ) {
			ProsessOnUpdate();
		}
	}
}

public class StaffSectionRankObject : MonoBehaviour {
	[SerializeField]
	private LocalizeTextMesh TextRank;
	[SerializeField]
	private tk2dSprite Tk2dUpper;

	public void Setup( string rank_text, bool is_upper ) {
		TextRank.SetText( rank_text );
		Tk2dUpper.GetComponent<Renderer>().enabled = is_upper;
	}
}
