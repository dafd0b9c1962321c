/*
 * One resource tab button. UnitTabInit must run first: it caches components, subscribes to the
 * release event and hides the tab. Releasing the tab passes unit_type to the callback set through
 * Tab_Touch, and setting unit_type switches the sprite.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class UnitTab : MonoBehaviour
{
    ResourceType                    unit_type_ = ResourceType.None;
    SpriteAppoint                   sprite_array_;
    tk2dUIItem                      ui_item_;
    Animator                        animator_;
    System.Action<ResourceType>     Tab_Touch_;

    public System.Action<ResourceType> Tab_Touch { set { Tab_Touch_ = value; } }
    public ResourceType unit_type
    {
        get
        {
            return unit_type_;
        }
        set
        {
            unit_type_ = value;
            // Before UnitTabInit, sprite_array_ is null, so the type is stored but the sprite does
            // not change.
            SpriteUpdate();
        }
    }

    void Start ()
    {
    }
    void OnDestroy ()
    {
        if(ui_item_)
        {
            ui_item_.OnRelease -= TouchFunc;
            ui_item_ = null;
        }
    }

    void TouchFunc()
    {
        if(Tab_Touch_ != null)
        {
            Tab_Touch_(unit_type_);
        }
    }
    public void UnitTabInit()
    {
        ui_item_ = GetComponent<tk2dUIItem>();
        animator_ = GetComponent<Animator>();
        sprite_array_ = GetComponent<SpriteAppoint>();

        ui_item_.OnRelease += TouchFunc;
        SetActive(false);
    }
    public void TabAnimation(bool flag)
    {
        if (animator_)
        {
            animator_.SetBool("TouchAnime", flag);
        }
    }
    public void SetTabEntryAnimation()
    {
        if (animator_)
        {
            animator_.SetTrigger("Entry");
        }
    }
    public bool IsEntryAnimation()
    {
        if (animator_)
        {
            // The tab counts as in its entry animation while layer 0 is in the state named
            // "start". Without an Animator this returns false.
            return animator_.GetCurrentAnimatorStateInfo(0).IsName("start");
        }
        return false;
    }
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
    public bool GetActive()
    {
        return gameObject.activeSelf;
    }

    void SpriteUpdate()
    {
        if(sprite_array_ == null){ return; }
        // The enum's integer value is used as the sprite index, so sprite order must follow
        // ResourceType.
        sprite_array_.SetSpriteSwitch((int)unit_type_);
    }
}
