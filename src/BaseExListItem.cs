/*
 * Shows one list row with an icon, a localized name, a count and a level taken from
 * BaseExListItemData, plus a background object used as a pressed highlight. SetData hides the four
 * renderers for an empty slot or fills and shows them otherwise, then clears the highlight. Select
 * and the _UIItem down and up events, subscribed while the object is enabled, all switch that same
 * background on or off.
 */
using UnityEngine;
using TPP.MB;

[System.SerializableAttribute]
public class BaseExListItem : NewBaseListItem<BaseExListItem, BaseExListItemData>
{
    //------------------------ 作成要素 ------------------------//
    [UnityEngine.SerializeField]
    private tk2dSprite _Icon;

    [UnityEngine.SerializeField]
    private LocalizeTextMesh _Name;

    [UnityEngine.SerializeField]
    private TextMesh _Num;

    [UnityEngine.SerializeField]
    private TextMesh _Level;

    [UnityEngine.SerializeField]
    private GameObject _BackGround;
    
    //------------------------------------------------------//
    
    public override void SetData(BaseExListItemData data, bool is_exist)
    {
        base.SetData(data, is_exist);
        if (is_exist)
        {
            this.SetDataOnly(data);
            this._Icon.GetComponent<Renderer>().enabled = true;
            this._Name.GetComponent<Renderer>().enabled = true;
            this._Num.GetComponent<Renderer>().enabled = true;
            this._Level.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            this._Icon.GetComponent<Renderer>().enabled = false;
            this._Name.GetComponent<Renderer>().enabled = false;
            this._Num.GetComponent<Renderer>().enabled = false;
            this._Level.GetComponent<Renderer>().enabled = false;
        }
        // This runs for filled and empty rows alike, so a reused row never keeps a highlight left
        // over from earlier data.
        SetState(false);
    }

    public void SetDataOnly(BaseExListItemData data)
    {
        this._Icon.SetSprite(data.data_.icon_name_);

        this._Name.Key = data.data_.name_;

        this._Num.text = data.num_.ToString();
        // For example, lv_ of 3 displays "Lv.3".
        this._Level.text = "Lv." + data.lv_.ToString();
    }

    public override void Select(bool is_select)
    {
        base.Select(is_select);
        // A selected row cannot be pressed again, and deselecting turns the collider back on.
        this._UIItem.GetComponent<Collider>().enabled = !is_select;
        if(is_select)
        {
            ButtonDown();
        }
        else
        {
            ButtonUp();
        }
    }

    public ClusterCategory GetClusterCategory()
    {
        return this.data_.data_.type_;
    }

    private void ButtonDown()
    {
        SetState(true);
    }

    private void ButtonUp()
    {
        SetState(false);
    }

    private void SetState(bool is_down)
    {
        this._BackGround.SetActive(is_down);
    }

    private void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so re-enabling the object never
        // subscribes them twice.
        this._UIItem.OnDown += ButtonDown;
        this._UIItem.OnUp += ButtonUp;
    }

    private void OnDisable()
    {
        this._UIItem.OnDown -= ButtonDown;
        this._UIItem.OnUp -= ButtonUp;
    }
}
