/*
 * An object carrying this component loads the named scene additively on Start, then runs OnLoaded
 * and destroys itself. If the name is empty, nothing loads and the object stays.
 */
using UnityEngine;

public class LoadLevelAdditiveObject : MonoBehaviour
{
    public string additive_scene_name = string.Empty;

    protected Common common_;

    protected virtual void OnLoaded() { }
    private void OnSuccese()
    {
        OnLoaded();
        enabled = false;
        Destroy(gameObject);
    }

    protected virtual void Start()
    {
        common_ = Common.Instance();

        if (additive_scene_name.Length > 0)
        {
            common_.GetManager<LoadLevelManager>().LoadLevelAdditive(additive_scene_name, null,
                delegate { OnSuccese(); });
        }
    }
}
