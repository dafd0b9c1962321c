/*
 * One selectable level row in the simple security menu, holding a title, a colon mark, a level
 * mark and a cost. Init lays the row out left to right from the rendered widths. Click handlers,
 * the collider and the pressed background are controlled by SecuritySimpleSetting.
 */
using UnityEngine;

public class SecuritySimpleLevel : MonoBehaviour
{
	[SerializeField]
	LocalizeTextMesh _Title;

	[SerializeField]
	TextMesh _Cost;

	[SerializeField]
	Transform _Coron;

	[SerializeField]
	Transform _Level;

	[SerializeField]
	tk2dUIItem _UIItem;

	[SerializeField]
	BoxCollider _Col;

	[SerializeField]
	tk2dUIUpDownButton _UpDown;

	[SerializeField]
	tk2dBaseSprite[] _SpriteList;

	[SerializeField]
	TextMesh[] _TextList;

	public tk2dUIItem UIItem { get { return _UIItem; } }

	/// <summary>
	/// Each call adds one more subscription; ResetOnClick must receive the same delegate to remove
	/// it.
	/// </summary>
	public void SetOnClick( System.Action<tk2dUIItem> on_click )
	{
		_UIItem.OnClickUIItem += on_click;
	}

	public void ResetOnClick( System.Action<tk2dUIItem> on_click )
	{
		_UIItem.OnClickUIItem -= on_click;
	}

	public void SetActiveBG( bool is_active )
	{
		_UpDown.downStateGO.SetActive( is_active );
	}

	public void TouchEnable( bool is_enable )
	{
		_Col.enabled = is_enable;
	}

	public BoxCollider GetCol()
	{
		return _Col;
	}

	public void Init( int cost )
	{
		_Title.Key = "mb_fob_sec_level";
		float title_width = _Title.GetComponent<Renderer>().bounds.size.x;
		Vector3 pos = _Coron.localPosition;
		// Renderer bounds are in world units, so the title width is divided by the title's world
		// scale to get a local offset for the colon.
		pos.x = _Title.transform.localPosition.x + title_width / _Title.transform.lossyScale.x;
		_Coron.localPosition = pos;

		float coron_width = _Coron.GetComponent<Renderer>().bounds.size.x;
		pos = _Level.localPosition;
		// Unlike the title step, this divides by the colon's local scale, not its world scale.
		pos.x = _Coron.localPosition.x + coron_width / _Coron.localScale.x;
		_Level.localPosition = pos;

		_Cost.text = cost.ToString();
	}

	/// <summary>
	/// Both arrays must be assigned and free of null entries, since every element is read.
	/// </summary>
	public void OnUpdateAlpha( float a )
	{
		Color col;
		for( int i = 0; i < _SpriteList.Length; ++i )
		{
			col = _SpriteList[i].color;
			col.a = a;
			_SpriteList[i].color = col;
		}
		for( int i = 0; i < _TextList.Length; ++i )
		{
			col = _TextList[i].color;
			col.a = a;
			_TextList[i].color = col;
		}
	}
}
