/*
 * Switches a button's look among three child objects (disabled, pressed, normal) as a tk2dUIItem
 * reports down and up, and passes clicks on to OnClickButton subscribers. Handlers are attached in
 * OnEnable and detached in OnDisable.
 */
using System;
using UnityEngine;

public class CursorButton : MonoBehaviour
{
    [SerializeField]
    private tk2dUIItem _UIItem;
    [SerializeField]
    private GameObject _HideBtnObj;//비활성버튼
    [SerializeField]
    private GameObject _PushBtnObj;//버튼을 누르고 있는경우
    [SerializeField]
    private GameObject _NormalNtmObj;//일반적인 버튼

    public event Action OnClickButton;

    public void SetHide(bool set)
    {
        _HideBtnObj.SetActive(set);
        _PushBtnObj.SetActive(false);
        _NormalNtmObj.SetActive(!set);

        // Disabling the item while hidden stops down, up and click events, so the pressed look
        // cannot appear.
        _UIItem.enabled = !set;
    }

    void OnEnable()
    {
        _UIItem.OnClick += OnClick;
        _UIItem.OnDown += OnDonw;
        _UIItem.OnUp += OnUp;
    }

    void OnDisable()
    {
        _UIItem.OnClick -= OnClick;
        _UIItem.OnDown -= OnDonw;
        _UIItem.OnUp -= OnUp;
    }

    void OnDonw()
    {
        _PushBtnObj.SetActive(true);
        _NormalNtmObj.SetActive(false);
    }

    void OnUp()
    {
        _PushBtnObj.SetActive(false);
        _NormalNtmObj.SetActive(true);
    }

    void OnClick()
    {
        // The event is null when nobody has subscribed.
        if (OnClickButton != null)
            OnClickButton();
    }
}
