/*
 * Shows one staff member's details: a face texture plus ability, skill, info and language panels.
 * Init activates an inactive item with its data and caches the face material. Setup and Clear do
 * nothing while the object is inactive, so Init must run first. The face loads asynchronously from
 * a given AssetBundle, at most once until UnloadFace resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TPP.MB;
using TPP.MB.Unity;

public class DetailsItem : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer RendererFace_;

    [SerializeField]
    private DetailInfo DetailsInfo_;

    [SerializeField]
    private DetailsSkill DetailsSkill_;

    [SerializeField]
    private DetailsLanguage DetailsLauguage_;

    [SerializeField]
    private Transform DetailsAbility_;

    private bool loaded_;
    public bool loaded { get { return loaded_; } }

    private Material Material_;

    private IEnumerator loadFaceRoutine_;

    private StaffData data_;
    public int data_index;

    /// <summary>
    /// Runs only when the object is inactive, so a shown item keeps its data until it is hidden
    /// again.
    /// </summary>
    public void Init(StaffData data)
    {
        if (!this.gameObject.activeSelf)
        {
            this.data_ = data;
            Material_ = RendererFace_.material;
            gameObject.SetActive(true);

            this.Clear();
        }
    }

    public void LoadFace(AssetBundle StaffAsset)
    {
        if (!loaded_)
        {
            loaded_ = true;
            // The face renderer stays hidden until the texture arrives, so nothing stale shows
            // while loading.
            RendererFace_.GetComponent<Renderer>().enabled = false;

            loadFaceRoutine_ = LoadFaceCoroutine(StaffAsset);
            StartCoroutine(loadFaceRoutine_);
        }
    }

    private IEnumerator LoadFaceCoroutine(AssetBundle StaffAsset)
    {
        // With no bundle, the coroutine waits one frame and ends. loaded_ stays true and the face
        // stays hidden.
        if (StaffAsset != null)
        {
            var request = StaffAsset.LoadAsync(data_.face_filename, typeof(Texture));
            // Polls once per frame until the asynchronous load has finished.
            do
            {
                yield return 0;
            } while (!request.isDone);

            // A missing asset, or one that is not a texture, leaves mainTexture null while the
            // renderer is still shown.
            var tex = request.asset as Texture;

            Material_.mainTexture = tex;
            RendererFace_.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            yield return 0;
        }
    }

    /// <summary>
    /// Stopping the routine first keeps a late load from setting a texture after the face was
    /// cleared.
    /// </summary>
    public void UnloadFace()
    {
        if (loadFaceRoutine_ != null)
        {
            StopCoroutine(loadFaceRoutine_);
            loadFaceRoutine_ = null;
        }
        loaded_ = false;

        Material_.mainTexture = null;
        RendererFace_.GetComponent<Renderer>().enabled = false;
    }

    public void Setup(StaffData data)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        this.data_ = data;
        List<DetailsStatus> abilitys = this.GetDetailsStatus();
        foreach (DetailsStatus ability in abilitys)
        {
            ability.Setup(this.data_);
        }

        this.DetailsSkill_.Setup(this.data_);
        this.DetailsInfo_.Setup(this.data_);
        this.DetailsLauguage_.Setup(this.data_);
    }

    public void Clear()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        List<DetailsStatus> Abilitys = this.GetDetailsStatus();
        foreach (DetailsStatus abilitiy in Abilitys)
        {
            abilitiy.Clear();
        }

        this.DetailsLauguage_.Clear();
        this.DetailsSkill_.Clear();
        this.DetailsInfo_.Clear();
    }

    public void SetAlpha(float alpha)
    {
        Material_.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
    }

    private List<DetailsStatus> GetDetailsStatus()
    {
        var list = new List<DetailsStatus>();
        // Each child of DetailsAbility_ must have a first child carrying a DetailsStatus.
        foreach (Transform item in this.DetailsAbility_)
        {
            list.Add(item.GetChild(0).GetComponent<DetailsStatus>());
        }
        return list;
    }
}
