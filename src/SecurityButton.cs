/*
 * Wraps a tk2dUIItem and re-raises its clicks as a parameterless OnClick event, but only while the
 * component is enabled. SetOn enables or disables the collider and sets the sprite and text alpha
 * to 1 or 0.5, keeping their RGB values.
 */
using UnityEngine;
using System;

public class SecurityButton : MonoBehaviour
{
    public event Action OnClick;

    //------------------------ 作成要素 ------------------------//
    [SerializeField]
    private tk2dUIItem _UIItem;

    [SerializeField]
    private tk2dSprite _Sprite;

    [SerializeField]
    private TextMesh _Text;
    //------------------------------------------------------//

    public void SetOn(bool is_on)
    {
        this._UIItem.GetComponent<Collider>().enabled = is_on;
        Color col = this._Sprite.color;
        col.a = (is_on == true) ? 1f : 0.5f;
        this._Sprite.color = col;

        col = this._Text.color;
        col.a = (is_on == true) ? 1f : 0.5f;
        this._Text.color = col;
    }

    void OnClickUIItem(tk2dUIItem item)
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }

    void OnEnable()
    {
        _UIItem.OnClickUIItem += OnClickUIItem;
    }

    void OnDisable()
    {
        _UIItem.OnClickUIItem -= OnClickUIItem;
    }

}
