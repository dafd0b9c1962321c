/*
 * Detail panel for a chosen resource item: SelectItemUpdate shows its name, its scrolling info
 * text and a picture loaded from a bundle fetched in Start. NoneSelectItem hides all of these.
 * Start must run first, because asset_ and material_ are only set there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectItem : MonoBehaviour
{
    [SerializeField]
    LocalizeTextMesh                window_noneimage_text_;         // ウインドウ画像なしテキスト
    [SerializeField]
    LocalizeTextMesh                item_name_text_;                // アイテム名テキスト
    [SerializeField]
    LocalizeTextMesh                item_info_text_;                // アイテム情報テキスト
    [SerializeField]
    TextScroll                      text_scroll_;
    [SerializeField]
    SaleIcon                        sale_icon_;
    [SerializeField]
    UnitTabManage                   tab_manage_;

    [SerializeField]
    Renderer TexRender;

    AssetBundle asset_;
    CommonAssetBundleLoadManager    loader_;

    Material                        material_;
    ResourcesItemData               select_item_;
    Coroutine                       load_picture_;

    public ResourcesItemData ListSelectItem { get{ return select_item_; } }

    public void SelectItemUpdate(ResourcesItemData list_item)
    {
        select_item_ = list_item;
        SetSaleIconActive(true);
        window_noneimage_text_.gameObject.SetActive(false);
        // The handle is kept so NoneSelectItem can stop a pending load before it re-enables the
        // renderer.
        load_picture_ = StartCoroutine(LoadPictureCoroutine());

        SetItemNameText(list_item.param_.name);
        SetWindowText(list_item.param_.info);
    }
    public void NoneSelectItem()
    {
        SetSaleIconActive(false);
        window_noneimage_text_.gameObject.SetActive(true);
        if (load_picture_ != null)
        {
            StopCoroutine(load_picture_);
        }
        TexRender.enabled = false;
        ItemNameActive(false);
        WindowTextActive(false);
    }
    /// <summary>
    /// Copies whatever texture the panel currently shows onto another material.
    /// </summary>
    public void CopyTexture(Material material)
    {
        material.mainTexture = material_.mainTexture;
        return;
    }

    void SetSaleIconActive(bool active)
    {
        if(sale_icon_)
        {
            ResourceType select_tab = tab_manage_.SelectTab;
            // On the Nucleus and RawMetal tabs the sale icon stays untouchable even when active is
            // true.
            bool nuclear_raw_metal = select_tab == ResourceType.Nucleus || select_tab == ResourceType.RawMetal;
            sale_icon_.TouchActive(active && !nuclear_raw_metal);
        }
    }
    IEnumerator LoadPictureCoroutine()
    {
        // The renderer stays hidden until the new texture is in place, so the previous picture
        // does not show in the meantime.
        TexRender.enabled = false;
        // Items being processed show their before-processing picture instead of the normal one.
        string path = select_item_.processing_ ? select_item_.param_.texture_path_of_before : select_item_.param_.texture_path;
        AssetBundleRequest request = asset_.LoadAsync(path, typeof(Texture));
        // Polls once per frame until the request is done. A missing texture still enables the
        // renderer, with a null main texture.
        do
        {
            yield return 0;
        } while (!request.isDone);
        window_noneimage_text_.gameObject.SetActive(false);

        Texture texture = request.asset as Texture;
        material_.mainTexture = texture;
        TexRender.enabled = true;
    }


    void SetItemNameText(string set_key)
    {
        ItemNameActive(true);
        item_name_text_.Key = set_key;
    }
    void ItemNameActive(bool active)
    {
        item_name_text_.gameObject.SetActive(active);
    }
    void SetWindowText(string set_key)
    {
        WindowTextActive(true);
        item_info_text_.Key = set_key;
        // Stopping and then starting makes the scroll begin again for the new text.
        text_scroll_.StopScroll();
        text_scroll_.StartScroll();
    }
    void WindowTextActive(bool active)
    {
        item_info_text_.gameObject.SetActive(active);
    }

    void Start ()
    {
        var common = Common.Instance();
        loader_ = common.GetManager<CommonAssetBundleLoadManager>();
        asset_ = loader_.GetAssetBundle(SavedAssetbundle.resources_image);
        // Renderer.material yields this renderer's own material instance, so texture swaps do not
        // reach other renderers.
        material_ = TexRender.material;
    }
    void OnDestroy()
    {
        // Releases the bundle taken in Start.
        AssetBundleListManager.UnLoadEx(asset_);
        asset_ = null;
    }
    void Update ()
    {
    }
}
