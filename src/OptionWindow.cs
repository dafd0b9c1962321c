/*
 * Binds three toggle groups to the shared settings. Init copies the sound-effect, gyro and track
 * values into the groups, then subscribes handlers. Each handler writes the new selection back,
 * applies it to the matching service where there is one, and saves. Index 0 means "on" for both
 * boolean toggles.
 */
using UnityEngine;

public class OptionWindow : MonoBehaviour {
	[SerializeField] tk2dUIToggleButtonGroup _SeGroup = null;
	[SerializeField] tk2dUIToggleButtonGroup _GyroGroup = null;
	[SerializeField] tk2dUIToggleButtonGroup _TrackGroup = null;

	public void SetActive(bool active) {
		gameObject.SetActive(active);
	}

	public void Init() {
		_SeGroup.SelectedIndex = Common.Instance().setting.se_ ? 0 : 1;
		_GyroGroup.SelectedIndex = Common.Instance().setting.gyro_ ? 0 : 1;
		// Out-of-range stored tracks are clamped; for example, a stored 5 selects index 2.
		_TrackGroup.SelectedIndex = Mathf.Clamp(Common.Instance().setting.track_, 0, 2);
		_SeGroup.play_se = true;
		_GyroGroup.play_se = true;
		_TrackGroup.play_se = true;
		_SeGroup.OnChange += OnChangeSe;
		_GyroGroup.OnChange += OnChangeGyro;
		_TrackGroup.OnChange += OnChangeTrack;
	}

	void OnChangeSe (tk2dUIToggleButtonGroup toggle) {
		Common.Instance().setting.se_ = 0 == toggle.SelectedIndex;
		// Volume is 1 when sound effects are on and 0 when they are off.
		Common.Instance().GetManager<SoundEffectService>().volume = Common.Instance().setting.se_ ? 1 : 0;
		Common.Instance().setting.Save();
	}

	void OnChangeGyro (tk2dUIToggleButtonGroup toggle) {
		Common.Instance().setting.gyro_ = 0 == toggle.SelectedIndex;
		Common.Instance().GetManager<GyroManager>().IsOn = Common.Instance().setting.gyro_;
		Common.Instance().setting.Save();
	}

	void OnChangeTrack(tk2dUIToggleButtonGroup toggle) {
		Common.Instance().setting.track_ = toggle.SelectedIndex;
		Common.Instance().setting.Save();
	}
}
