/*
 * Implements a button that cycles through up and down sprite pairs. Each click advances index_
 * modulo _Limit, applies that pair to both sprites and raises OnClickEvent with the new index.
 * Start clamps _Limit to the list size and shows the _Default pair.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MyBasesBaseSwitchButton : MonoBehaviour
{
    //------------------------ 作成要素 ------------------------//
    [SerializeField]
    private tk2dUIItem _UIItem;

    [SerializeField]
    private tk2dBaseSprite _UpSprite;

    [SerializeField]
    private tk2dBaseSprite _DownSprite;

    [Serializable]
    private class UpDownSpriteName
    {
        public string up_sprite_;
        public string down_sprite_;
    }

    [SerializeField]
    private List<UpDownSpriteName> _UpDownObjList = new List<UpDownSpriteName>();

    [SerializeField]
    private int _Limit = 1;

    [SerializeField]
    private int _Default;
    //------------------------------------------------------//

    public event Action<int> OnClickEvent;

    private int index_ = 0;


    public void SetLimit(int limit)
    {
        // The lower bound of 1 keeps the modulo in OnClick from dividing by zero. With three
        // pairs, SetLimit(5) gives 3 and SetLimit(0) gives 1.
        this._Limit = Mathf.Clamp(limit, 1, _UpDownObjList.Count);
    }

    void Start()
    {
        SetLimit(this._Limit);
        this.SetSprite(this._Default);
    }

    void OnDestroy()
    {
        // Dropping every subscriber here releases the handlers that listeners registered.
        this.OnClickEvent = null;
    }

    void OnEnable()
    {
        this._UIItem.OnClick += this.OnClick;
    }

    void OnDisable()
    {
        this._UIItem.OnClick -= this.OnClick;
    }

    private void OnClick()
    {
        // With _Limit of 3, successive clicks produce indices 1, 2, 0, 1.
        this.index_ = (this.index_ + 1) % _Limit;
        this.SetSprite(this.index_);
        
        if(this.OnClickEvent != null)
            this.OnClickEvent(this.index_);
    }

    private void SetSprite(int index)
    {
        var up_down = this._UpDownObjList[index];

        this._UpSprite.SetSprite(up_down.up_sprite_);
        this._DownSprite.SetSprite(up_down.down_sprite_);
    }
}
