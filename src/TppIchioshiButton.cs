/*
 * Drives a recommendation button with UnityApplilink: the ad callbacks store the ad name, show or
 * hide the renderer, and swap its texture between normal and unread versions, with separate
 * textures for Japanese and for other system languages. A click, accepted only while the component
 * is enabled, looks up the stored ad by name and opens it.
 */
using UnityEngine;

public class TppIchioshiButton : MonoBehaviour
{
    [SerializeField]
    tk2dUIItem _UIItem;
    [SerializeField]
    Texture2D textureNormal;
    [SerializeField]
    Texture2D textureUnread;
    [SerializeField]
    Texture2D textureNormalEn;
    [SerializeField]
    Texture2D textureUnreadEn;
    [SerializeField]
    bool supportedLandscape = false;
    [SerializeField]
    Renderer _Renderer;

    string adName;

    void OnCurrentAdStart(string name)
    {
        // The user id is passed to UnityApplilink from the settings each time an ad starts, before
        // its name is stored.
        UnityApplilink.SetUserId(Common.Instance().setting.inquiry_id_);

        // Kept for OnClick, which looks up the ad by this name.
        adName = name;

        if (supportedLandscape)
        {
            UnityApplilink.UnusedInStore();
        }
    }

    void OnCurrentAdVisible(bool isVisible)
    {
        _Renderer.enabled = isVisible;
    }

    void OnCurrentAdUnreadCount(int unreadCount)
    {
        // Japanese system language uses the plain textures; every other language uses the En
        // textures, each with an unread version when the count is above 0.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            if (unreadCount > 0)
            {
                _Renderer.material.mainTexture = textureUnread;
            }
            else
            {
                _Renderer.material.mainTexture = textureNormal;
            }
        }
        else
        {
            if (unreadCount > 0)
            {
                _Renderer.material.mainTexture = textureUnreadEn;
            }
            else
            {
                _Renderer.material.mainTexture = textureNormalEn;
            }
        }
    }

    void OnClick()
    {
        UnityApplilink.Recommend ad = UnityApplilink.GetAd<UnityApplilink.Recommend>(adName);
        UnityApplilink.Open(ad);
    }

    void OnCurrentAdOpen() { UnityApplilinkPlugin.UnusedInStore(); }

    void OnCurrentAdOpened() { }

    void OnCurrentAdClosed() { }

    void OnCurrentAdClosedWithError(string error) { }

    public void SetActive( bool is_active )
    {
        gameObject.SetActive( is_active );
    }

    void OnEnable()
    {
        // The click handler is attached only while enabled and removed on disable, so a hidden
        // button cannot open the ad.
        _UIItem.OnClick += OnClick;
    }

    void OnDisable()
    {
        _UIItem.OnClick -= OnClick;
    }
}
