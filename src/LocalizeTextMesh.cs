/*
 * Shows a localized string on the attached TextMesh. A key is looked up through the shared
 * TextManager, and its font and material are applied unless _NotChangeFont is set. Optional insert
 * texts are formatted into the string, and the text is then shrunk to fit a width limit. Start
 * runs lazily from any setter or formatting call and subscribes to language changes, so Localize
 * reruns and OnChagen fires when the language switches.
 */
using UnityEngine;

using System;

[RequireComponent(typeof(TextMesh))]
public class LocalizeTextMesh : MonoBehaviour {

	[SerializeField]
	private string[] _InsertTexts;

	[SerializeField]
	private string _Key;

	[SerializeField]
	private float _TextWidthLimit;

	[SerializeField]
	private bool _NotChangeFont;

	private TextMesh text_mesh_;

	/// <summary>
	/// Public members call Start while this is false, so fields are ready even before Unity calls
	/// Start.
	/// </summary>
	private bool is_start_;

	private MeshRenderer renderer_;

	private TextManager text_manager_;
	
	/// <summary>
	/// Captured once in Start. SizeAdjust always scales from this value, so repeated adjustments
	/// never compound.
	/// </summary>
	private float size_;

	private LocalizeTextData text_data_;

	private SetTextCollider set_collider_;



	public event Action OnChagen;

	public string Key {
		get {
			return _Key;
		}
		set {
			if (_Key == value) {
				return;
			}
			_Key = value;
			
			if (!is_start_) {
				Start();
			}

			Localize();
		}
	}

	public Color color {
		get {
			return text_mesh_.color;
		}
		set {
			text_mesh_.color = value;
		}
	}

	public void SetText(string text) {
		if(!is_start_) {
			Start();
		}
		// Uses the manager's default font when no key has been localized yet.
		LocalizeFondData useFont = text_data_ != null ?text_data_.font_ : text_manager_.GetDefaultFont();
		if(!_NotChangeFont){
			text_mesh_.font = useFont.font;
			renderer_.material = null!=useFont.material ? useFont.material : useFont.font.material;
		}
		
		// An empty string keeps the current text but still reapplies the font and size.
		if (text != string.Empty){
			text_mesh_.text = text;
		}
		SizeAdjust();
		
	}

	public string GetText() {
		return text_mesh_.text;
	}
	
	public string[] InsertText {
		get {
			return _InsertTexts;
		}
		set {
			if (_InsertTexts == value) {
				return;
			}
			_InsertTexts = value;
			
			if (!is_start_) {
				Start();
			}

			Localize();
		}
	}

	public float GetMeshLength () {
		if (null == renderer_) {
			return 0;
		}

		return this.renderer_.bounds.size.x;
	}



	void Start () {		
		if(!is_start_) {
			this.text_manager_ = Common.Instance().GetManager<TextManager>();
			is_start_ = true;
			text_mesh_ = GetComponent<TextMesh>();
			size_ = text_mesh_.characterSize;
			renderer_ = GetComponent<Renderer>() as MeshRenderer;
			this.set_collider_ = GetComponent<SetTextCollider>();
			Localize();
			// Removed again in OnDestroy.
			text_manager_.OnChangeLanguage += OnChangeLanguage;
		}
	}

	void OnEnable() {
		if (text_mesh_) {
			SizeAdjust();
		}
		if (null == renderer_) {
			Start();
		}
	}

	void OnDestroy() {
		OnChagen = null;
		if (null != text_manager_) {
			text_manager_.OnChangeLanguage -= OnChangeLanguage;
		}
	}
	
	void Localize() {
		// renderer_ is only assigned in Start, so nothing is looked up before initialization.
		if (null == renderer_) {
			return;
		}
		text_data_ = text_manager_.Get(_Key);
		if(!_NotChangeFont){
			text_mesh_.font = text_data_.font_.font;
			renderer_.material = null!=text_data_.font_.material ? text_data_.font_.material : text_data_.font_.font.material;
		}

		if (string.IsNullOrEmpty(text_data_.text_)) {
			return;
		}

		var txt = text_data_.text_;
		if (_InsertTexts != null && _InsertTexts.Length > 0) {
			for(int I = 0; I < _InsertTexts.Length; ++I )
			{
				// The placeholder is overwritten in the serialized array itself, so each entry is
				// replaced only once.
				if(_InsertTexts[I] == "PlayerSettings.bundleVersion")
				{
					_InsertTexts[I] = CurrentBundleVersion.version;
				}
			}
			// Insert texts fill {0}, {1} and so on in the localized string, in array order.
			txt = string.Format(txt, _InsertTexts);
		}
		text_mesh_.text = txt;
		SizeAdjust();
	}

	void OnChangeLanguage() {
		Localize();
		if (null != OnChagen) {
			OnChagen();
		}
	}

	void SizeAdjust() {
		text_mesh_.characterSize = size_;

		if (!is_start_ || null == renderer_) {
			return;
		}

		if (null != set_collider_) {
			set_collider_.SetCollider(renderer_, text_mesh_);
		}

		if (_TextWidthLimit <= 0) {
			return;
		}

		var bounds = renderer_.bounds;
		var limit = _TextWidthLimit * transform.lossyScale.x;
		// The 0.1 tolerance ignores tiny overflows. With a limit of 4, lossyScale.x of 1 and a
		// width of 5, characterSize becomes size_ * 0.8.
		if (bounds.size.x - 0.1f > limit) {
			text_mesh_.characterSize = size_ * (limit / bounds.size.x);
		}
	}

	private void SetFormatBase(string format, params object[] args) {
		if (!is_start_) {
			Start();
		}
		SetText(string.Format(format, args));
	}

	public void SetFormat2(string format, params string[] keys) {
		var args = new string[keys.Length];
		for (int i = 0; i < keys.Length; ++i)
		{
			args[i] = this.text_manager_.Get(keys[i]).text_;
		}
		Key = string.Empty;
		SetFormatBase(format, args);
	}
	public void SetFormat(params object[] args) {
		// Uses the current key's text as the format string.
		SetFormatBase(text_manager_.Get(Key).text_, args);
	}

	public void SetKeyToFormat(string base_key, params string[] keys) {
		if (!is_start_) {
			Start();
		}
		// Key is set first so that SetFormat reads the base key's text. Each entry of keys then
		// resolves to one format argument.
		Key = base_key;
		var args = new string[keys.Length];
		for (int i = 0; i < keys.Length; ++i)
		{
			args[i] = this.text_manager_.Get(keys[i]).text_;
		}
		SetFormat(args);
	}
	void OnTransformParentChanged() {
		// A new parent can change lossyScale, so the width limit is checked again.
		if (text_mesh_) {
			SizeAdjust();
		}
	}
}
