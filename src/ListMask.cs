/*
 * Lays out four tk2dUIMask edges around a rectangle of a given size, plus two optional masks above
 * and below a band inside it. Init sets sorting orders, positions and sizes, then turns the edge
 * colliders off. UpdateMask later moves and resizes only the bottom, right and top edges for a new
 * size, so Init must run first. SetBoneMask places the optional pair, and UpdateBoneMask later
 * moves only the lower one.
 */
using UnityEngine;

public class ListMask : MonoBehaviour {
	[SerializeField] 
	private tk2dUIMask _TopMask;
	[SerializeField]
	private tk2dUIMask _BottmMask;
	[SerializeField]
	private tk2dUIMask _LeftMask;
	[SerializeField]
	private tk2dUIMask _RightMask;
	[SerializeField]
	private tk2dUIMask _BoneTopMask;
	[SerializeField]
	private tk2dUIMask _BoneBottoMask;

	[SerializeField]
	private int _SortingOrder;
	[SerializeField]
	private int _BottomMaskOffset;
	[SerializeField]
	private int _BoneSortingOrder;
	[SerializeField]
	private float _OffsetRightPos;
	[SerializeField]
	private float _OffsetLeftPos;
	[SerializeField]
	private Vector2 _Size = new Vector2(10.0f , 10.0f);
	[SerializeField]
	private int _TopMaskOffset = 10;

	public void Init(Vector2 size)
	{
		// Top and bottom draw above the side edges by their offsets: with _SortingOrder 3 and the
		// default _TopMaskOffset 10, the top draws at 13 and the sides at 3.
		_TopMask.GetComponent<Renderer>().sortingOrder = _SortingOrder + _TopMaskOffset;
		_BottmMask.GetComponent<Renderer>().sortingOrder = _SortingOrder + _BottomMaskOffset;
		_LeftMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;
		_RightMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;

		Vector3 p = Vector3.zero;
		p = _BottmMask.transform.localPosition;
		// The rectangle hangs down from the local origin. For size (200, 120) the bottom edge goes
		// to y -120, and with _OffsetRightPos 5 the right edge goes to x 205.
		p.y = - size.y;
		_BottmMask.transform.localPosition = p;

		p = _RightMask.transform.localPosition;
		p.x = size.x + _OffsetRightPos;
		_RightMask.transform.localPosition = p;

		p = _LeftMask.transform.localPosition;
		p.x = _OffsetLeftPos;
		_LeftMask.transform.localPosition = p;

		// Horizontal edges take the rectangle's width and the serialized _Size height. Build
		// rebuilds each mask after its size changes.
		Vector2 d = Vector2.zero;
		d = _Size;
		d.x = size.x;
		_TopMask.size = d;
		_TopMask.Build();

		d = _Size;
		d.x = size.x;
		_BottmMask.size = d;
		_BottmMask.Build();
		
		// Side edges keep the whole serialized _Size and are not stretched to the rectangle's
		// height.
		_LeftMask.size = _Size;
		_LeftMask.Build();

		_RightMask.size = _Size;
		_RightMask.Build();

		// Masks do not block touches until TouchEnable(true) is called.
		TouchEnable(false);
	}

	public void SetBoneMask(Vector2 pos , Vector2 size)
	{
		Vector3 p = Vector3.zero;
		Vector2 d = Vector2.zero;

		// Either bone mask may be unassigned and is then skipped.
		if (null != _BoneTopMask)
		{
			_BoneTopMask.GetComponent<Renderer>().sortingOrder = _BoneSortingOrder;

			p = _BoneTopMask.transform.localPosition;
			p.y = pos.y;
			_BoneTopMask.transform.localPosition = p;
			
			d = _Size;
			d.x = size.x;
			_BoneTopMask.size = d;
			_BoneTopMask.Build();
		}

		if (null != _BoneBottoMask)
		{
			_BoneBottoMask.GetComponent<Renderer>().sortingOrder = _BoneSortingOrder;

			p = _BoneBottoMask.transform.localPosition;
			// The lower bone mask sits size.y below pos.y; for example, pos.y -20 and size.y 40
			// put it at -60.
			p.y = pos.y - size.y;
			_BoneBottoMask.transform.localPosition = p;

			d = _Size;
			d.x = size.x;
			_BoneBottoMask.size = d;
			_BoneBottoMask.Build();
		}
	}

	public void UpdateMask(Vector2 size)
	{
		// Sorting orders, the left edge and the colliders are left as Init set them.
		Vector3 p = Vector3.zero;
		p = _BottmMask.transform.localPosition;
		p.y = -size.y;
		_BottmMask.transform.localPosition = p;

		p = _RightMask.transform.localPosition;
		p.x = size.x + _OffsetRightPos;
		_RightMask.transform.localPosition = p;

		Vector2 d = Vector2.zero;
		d = _Size;
		d.x = size.x;
		_TopMask.size = d;
		_TopMask.Build();
		
		d = _Size;
		d.x = size.x;
		_BottmMask.size = d;
		_BottmMask.Build();
	}

	public void UpdateBoneMask(Vector2 pos , Vector2 size)
	{
		Vector3 p = Vector3.zero;

		// Only the lower bone mask follows; the upper one and both sizes stay as SetBoneMask left
		// them.
		if (null != _BoneBottoMask)
		{
			p = _BoneBottoMask.transform.localPosition;
			p.y = pos.y - size.y;
			_BoneBottoMask.transform.localPosition = p;
		}
	}

	public void TouchEnable(bool in_enable)
	{
		_TopMask.GetComponent<Collider>().enabled = in_enable;
		_BottmMask.GetComponent<Collider>().enabled = in_enable;
		_LeftMask.GetComponent<Collider>().enabled = in_enable;
		_RightMask.GetComponent<Collider>().enabled = in_enable;
	}
}
