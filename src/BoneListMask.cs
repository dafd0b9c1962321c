/*
 * Sets the sorting order, width and position of two masks that bound a vertical area, and passes
 * sorting layer changes on to a ChangeSortingLayer component.
 */
using UnityEngine;

/// <summary>
/// 小骨のマスク設定.
/// </summary>
[RequireComponent(typeof(ChangeSortingLayer))]
public class BoneListMask : MonoBehaviour {

    [SerializeField]
    tk2dUIMask _BoneTopMask;

    [SerializeField]
    tk2dUIMask _BoneBottoMask;

    [SerializeField]
    int _SortingOrder;


    [SerializeField]
    float _SizeY = 100f;

    [SerializeField]
    ChangeSortingLayer _ChangeLayer;

    /// <summary>
    /// マスク設定.
    /// </summary>
    public void SetBoneMask(Vector2 pos, Vector2 size)
    {
        var mask_pos = Vector3.zero;
        _BoneTopMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;
        mask_pos = _BoneTopMask.transform.localPosition;
        // The top mask's y is the area's top; the bottom mask is placed size.y lower. Both masks
        // are size.x wide and _SizeY tall, and Build is called after each resize.
        mask_pos.y = pos.y;
        _BoneTopMask.transform.localPosition = mask_pos;
        _BoneTopMask.size = new Vector2(size.x, _SizeY);
        _BoneTopMask.Build();

        _BoneBottoMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;
        mask_pos = _BoneBottoMask.transform.localPosition;
        mask_pos.y = pos.y - size.y;
        _BoneBottoMask.transform.localPosition = mask_pos;
        _BoneBottoMask.size = new Vector2(size.x, _SizeY);
        _BoneBottoMask.Build();
    }

    // Sortingレイヤー設定.
    public void ChangeSortingLayer(string layer_name)
    {
        _ChangeLayer.SetSortingLayer(layer_name);
    }
}
