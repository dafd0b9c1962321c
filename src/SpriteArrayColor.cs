/*
 * Recolours every sprite in an inspector-assigned list, either fully or, through SetAlpha, by
 * alpha alone while keeping each sprite's own RGB.
 */
using UnityEngine;
using System.Collections.Generic;

//==========================
//  一部スプライトカラー操作
//==========================

public class SpriteArrayColor : MonoBehaviour
{
    [SerializeField]
    private List<tk2dBaseSprite> sprite_list_ = new List<tk2dBaseSprite>();

    public void SetColorChange(Color color)
    {
        foreach(tk2dBaseSprite sprite in sprite_list_)
        {
            sprite.color = color;
        }
    }
    public void SetAlpha(float alpha)
    {
        foreach(tk2dBaseSprite sprite in sprite_list_)
        {
            // Color is a struct, so it is copied, edited and written back.
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
