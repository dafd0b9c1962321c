/*
 * Fills a mission title panel whose fields are LocalizeTextMesh objects, set either with raw
 * strings or with localisation keys. Most setters turn null or empty input into a single space and
 * restart the matching TextScroll. The info setter wraps text itself instead of scrolling it. It
 * measures candidate lines in the info_temp_ mesh against _InfoLength scaled by that mesh's world
 * x scale, breaking per character for the ja locale and per space-separated word otherwise.
 * SetActive and SetMissionTime drive the optional timer display.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

// ミッションタイトル用ウィンドウ
public class MissionTitleWindow : MonoBehaviour {
	[SerializeField, Tooltip("ミッション名を表示するテキスト")]
	LocalizeTextMesh title_ = null;

	[SerializeField, Tooltip("ミッション概要を表示するテキスト")]
	LocalizeTextMesh task_ = null;

	[SerializeField, Tooltip("ミッションの背景などを表示するテキスト 現状 何を表示するのか不明")]
	LocalizeTextMesh info_ = null;
	[SerializeField]
	LocalizeTextMesh info_temp_ = null;

	[SerializeField]
	LocalizeTextMesh recommend_ = null;

	[SerializeField]
	LocalizeTextMesh ex_info_ = null;

	[SerializeField] TextScroll title_scroll_ = null;
	[SerializeField] TextScroll task_scroll_ = null;
	[SerializeField] TextScroll recommend_scroll_ = null;
	[SerializeField] TextScroll ex_info__scroll_ = null;

    [SerializeField, Tooltip("時間表示オブジェクト")]
    IncrementsMinute mission_time_ = null;

	/// <summary>
	/// Maximum line width before scaling; it is multiplied by info_temp_'s lossyScale.x before
	/// being compared with GetMeshLength.
	/// </summary>
	[SerializeField] float _InfoLength = 26.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// GetValue は存在しない
	public string TitleText
	{
		set
		{
			title_.SetText(string.IsNullOrEmpty(value) ? " " : value);
			// StopScroll is called before StartScroll so scrolling begins again for the new text.
			title_scroll_.StopScroll();
			title_scroll_.StartScroll();
		}
	}

	// GetValue は存在しない
	public string TaskText
	{
		set
		{
			task_.SetText(string.IsNullOrEmpty(value) ? " " : value);
			task_scroll_.StopScroll();
			task_scroll_.StartScroll();
		}
	}
	
	//文章置き換え用関数
	private string ReplaceColorInfo(System.Text.RegularExpressions.Match match)
	{
		// Groups always holds at least the whole match, so the last group here is the text
		// captured after the bar. The result starts a new line and wraps that text in a colour
		// tag.
		if(1 <= match.Groups.Count){
			return "\n<color=#dac863>"+ match.Groups[match.Groups.Count-1] +"</color>";
		}
		return string.Empty;
	}
	
	// GetValue は存在しない
	public string InfoText
	{
		set
		{
			string str = string.Empty;
			if (string.IsNullOrEmpty(value)){
				str = " ";
			}
			else{
				if("ja" == Common.Instance().GetManager<TextManager>().GetLocale()){
					// Existing line breaks are removed so the breaks come only from measured
					// width.
					value = value.Replace("\n",string.Empty);
					value = System.Text.RegularExpressions.Regex.Replace(value,@"<I=C=cmn-col-special\|(.*?)>",ReplaceColorInfo);
					// Closing punctuation that should end a line rather than begin the next one.
					List<char> linefeed = new List<char>(new char[]{'。','、','』','）','」'});
					string  temp_str = string.Empty;
					for(int i = 0; i < value.Length;i++){
						// Each character is appended tentatively and measured, and it stays on the
						// current line while the result fits.
						info_temp_.SetText(temp_str + value[i] );
						if(info_temp_.GetMeshLength() <= _InfoLength * info_temp_.transform.lossyScale.x){
							temp_str = temp_str + value[i];
						}else{
							str = str + temp_str;
							// If the flushed text ends in an opening bracket, a break is inserted
							// before that bracket, so it moves down with the overflowing character
							// that starts the new line.
							if(str.EndsWith("『") || str.EndsWith("「") || str.EndsWith("（")){
								str = str.Insert((str.Length -1),"\n");
								temp_str = value[i].ToString();
							}else if(linefeed.Contains(value[i])){
								str = str + value[i];
								if(i+1 < value.Length){
									if("\n" != value[i+1].ToString()){
										// The next character starts the following line.
										str = str + "\n";
									}
								}else{
									str = str + "\n";
								}
								temp_str = string.Empty;
							}else{
								temp_str = value[i].ToString();
								str = str + "\n";
							}
						}
					}
					// Appends the last, unfilled line.
					str = str + temp_str;
				}else{
					value = value.Replace("\n"," ");
					value = System.Text.RegularExpressions.Regex.Replace(value,@"<I=C=cmn-col-special\|(.*?)>",ReplaceColorInfo);
					// Each word is measured without its trailing space, and a word that overflows
					// starts the next line.
					string[] info_array = value.Split(new string[]{" "},System.StringSplitOptions.None);
					string temp_str = string.Empty;
					for(int i = 0; i < info_array.Length; i++){
						info_temp_.SetText(temp_str + info_array[i] );
						if(info_temp_.GetMeshLength() <= _InfoLength * info_temp_.transform.lossyScale.x){
							temp_str = temp_str +  info_array[i] + " ";
						}else{
							str = str + temp_str + "\n" ;
							temp_str = info_array[i] + " ";
						}
					}
					str = str + temp_str;
				}
			}
			// Unlike the other setters, info text is not scrolled.
			info_.SetText(str);
		}
	}

	// GetValue は存在しない
	public string RecommendText
	{
		set
		{
			recommend_.SetText(string.IsNullOrEmpty(value) ? " " : value);
			recommend_scroll_.StopScroll();
			recommend_scroll_.StartScroll();
		}
	}

	// GetValue は存在しない
	public string ExInfoText
	{
		set
		{
			ex_info_.SetText(string.IsNullOrEmpty(value) ? " " : value);
			ex_info__scroll_.StopScroll();
			ex_info__scroll_.StartScroll();
		}
	}
	
	// GetValue は存在しない
	public string TitleKey
	{
		set
		{
			title_.Key = value;
			title_scroll_.StopScroll();
			title_scroll_.StartScroll();
		}
	}

	// GetValue は存在しない
	public string TaskKey
	{
		set
		{
			task_.Key = value;
			task_scroll_.StopScroll();
			task_scroll_.StartScroll();
		}
	}
	
	// GetValue は存在しない
	public string InfoKey
	{
		// The key is set directly, without the width-based wrapping that InfoText applies.
		set
		{
			// テキストの長さ情報は真の改行に対応した段落情報を取得する必要がある。
			info_.Key = value;
		}
	}

	// GetValue は存在しない
	public string RecommendKey
	{
		set
		{
			recommend_.Key = value;
			recommend_scroll_.StopScroll();
			recommend_scroll_.StartScroll();
		}
	}

	// GetValue は存在しない
	public string ExInfoKey
	{
		set
		{
			ex_info_.Key = value;
			ex_info__scroll_.StopScroll();
			ex_info__scroll_.StartScroll();
		}
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
		// The timer's repeating refresh runs only while the window is shown, and is cancelled when
		// it is hidden.
		if (mission_time_) {
			// アクティブ時にInvokeRepeatingを行う
			if (active) {
				mission_time_.RefreshInvokeTime();
			}else {
				mission_time_.CancelInvoke();
			}
		}
	}
	// GetValue は存在しない
	public void SetMissionTime(int time)
	{
		if (mission_time_) {
			// Sets the time and redraws it at once, then restarts the repeating refresh.
			mission_time_.Time = time;
			mission_time_.RefreshTime();
			mission_time_.RefreshInvokeTime();
		}
	}
}
