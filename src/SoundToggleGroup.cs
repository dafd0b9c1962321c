/*
 * Plays a configured sound effect when a toggle button group changes and the group's play_se flag
 * is set. It subscribes while enabled.
 */
using UnityEngine;

public class SoundToggleGroup : MonoBehaviour {
	[SerializeField]
	tk2dUIToggleButtonGroup	_ToggleGroup;
	[SerializeField,SoundEffectAttribute]
	string					_Sound;

	SoundEffectService se_service_;

	// Use this for initialization
	void Start () {
		se_service_ = Common.Instance().GetManager<SoundEffectService>();
	}
	
	void OnEnable() {
		_ToggleGroup.OnChange += OnChange;
	}

	void OnDisable() {
		_ToggleGroup.OnChange -= OnChange;
	}

	void OnChange(tk2dUIToggleButtonGroup toggle_group) {
		// OnEnable runs before Start, so a change that arrives first finds no service and plays
		// nothing.
		if (null == se_service_) {
			return;
		}
		if (!toggle_group.play_se) {
			return;
		}
		se_service_.Play(_Sound.GetSoundEffect());
	}
}
