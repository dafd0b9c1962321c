/*
 * Recolours every TextMesh in an inspector-assigned list, or with SetAlpha changes only alpha and
 * keeps each text's RGB.
 */
using UnityEngine;
using System.Collections.Generic;

//======================
//  一部テキストカラー操作
//======================

public class TextArrayColor : MonoBehaviour
{
    [SerializeField]
    private List<TextMesh> text_list_ = new List<TextMesh>();

    public void SetColorChange(Color color)
    {
        foreach(TextMesh text in text_list_)
        {
            text.color = color;
        }
    }
    public void SetAlpha(float alpha)
    {
        foreach(TextMesh text in text_list_)
        {
            // Copy, edit and reassign, since Color is a value type.
            Color color = text.color;
            color.a = alpha;
            text.color = color;
        }
    }
}
