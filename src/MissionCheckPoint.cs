/*
 * Sets a check-box sprite and a task line, then restarts the scroller. SetCheckPoint assigns a
 * localization key, while SetCheckPointText sets literal text. Each step is skipped when its
 * sprite or text field is unassigned.
 */
using UnityEngine;

public class MissionCheckPoint : MonoBehaviour 
{
	[SerializeField]
	[Tooltip("チェックボックスで  タスクの状態 を 表示するスプライト")]
	private tk2dSprite sprite_;

	[SerializeField]
	[Tooltip("タスク を 表示するテキスト")]
	private LocalizeTextMesh text_;

	[SerializeField] private TextScroll scroll_;

	public void SetCheckPoint(string icon_texture, string key)
	{
		if (sprite_ != null)
		{
			sprite_.SetSprite(icon_texture);
		}

		if (text_ != null)
		{
			text_.Key = key;
			scroll_.StartScroll();
		}
	}

	public void SetCheckPointText(string icon_texture, string text)
	{
		if (sprite_ != null)
		{
			sprite_.SetSprite(icon_texture);
		}

		if (text_ != null)
		{
			text_.SetText(text);
			scroll_.StartScroll();
		}
	}
}
