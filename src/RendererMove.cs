/*
 * Scrolls a route texture along its v axis on two materials at once, a default one and a photo
 * one, so switching the renderer between them keeps the motion in step. SetMaterial must be called
 * before the first Update, because Update writes to both materials.
 */
using UnityEngine;

public class RendererMove : MonoBehaviour {

    [SerializeField]
    private Renderer render;
    [SerializeField]
    private float speed_ = 0.1f;
    private float offset_;
    private Vector2 ofset_vec = Vector2.zero;
    private Material enemy_route_mate_ ;
    private Material enemy_route_photo_mate_ ;

    public void SetMaterial(Material def_mate, Material photo_mate)
    {
        enemy_route_mate_ = def_mate;
        enemy_route_photo_mate_ = photo_mate;
    }

    public bool SetPhotoMaterial
    {
        set
        {
            if (value)
            {
                render.material = enemy_route_photo_mate_;
            }
            else
            {
                render.material = enemy_route_mate_;
            }
        }
    }

    public Vector2 SetTiling
    {
        set
        {
            enemy_route_photo_mate_.mainTextureScale = enemy_route_mate_.mainTextureScale =value;
        }
    }

    void Update()
    {
        // offset_ falls by speed_ per second without wrapping; at 0.1 it reaches -1 after 10
        // seconds.
        offset_ -= Time.deltaTime * speed_;
        ofset_vec.y = offset_;
        enemy_route_photo_mate_.mainTextureOffset = enemy_route_mate_.mainTextureOffset = ofset_vec;
    }

    void OnDisable()
    {
        // Because the references are dropped here, SetMaterial must be called again before the
        // object is enabled again.
        enemy_route_mate_ = null;
        enemy_route_photo_mate_ = null;
    }

}
