/*
 * One row of the tape list: shows the tape name and switches between selected and unselected
 * button looks and title colors. When selected, a title wider than the visible width scrolls left
 * in a loop with iTween, restarting from the right edge each time it finishes. Pressing shows the
 * selected look at once, and releasing returns to the unselected look unless the item is selected.
 */
using UnityEngine;
using System.Collections;

public class TapeListItem : NewBaseListItem<TapeListItem, CassetteTapeData>
{
    [SerializeField]
    TextMesh _Title;

    [SerializeField]
    LocalizeTextMesh _OnText;

    [SerializeField]
    GameObject _OnButton;
    [SerializeField]
    GameObject _OffButton;

    [SerializeField]
    Color _OnColor = Color.black;
    [SerializeField]
    Color _OffColor = Color.white;


    /// <summary>
    /// iTween speed for the title scroll.
    /// </summary>
    [SerializeField]
    float _MoveSpeed = 0.001f;
    /// <summary>
    /// Visible title width in local units; titles no wider than this do not scroll, and each repeat
    /// starts from this x.
    /// </summary>
    [SerializeField]
    float _MoveLength = 7.9f;
    /// <summary>
    /// Divides the renderer's world width to turn it into the title's local units.
    /// </summary>
    [SerializeField]
    float _Scale = 8.08f;
    /// <summary>
    /// End position of the scroll, set by StartScroll and reused by every repeat.
    /// </summary>
    Vector3 target_pos_ = Vector3.zero;

    public override void SetData(CassetteTapeData data, bool is_exist)
    {
        base.SetData(data, is_exist);
        _OnText.Key     = data.tape_name;
    }

    protected override void Awake()
    {
        base.Awake();

        _UIItem.OnUp    += OnUp;
        _UIItem.OnDown += OnDown;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _UIItem.OnUp    -= OnUp;
        _UIItem.OnDown -= OnDown;

    }

    public override void Exit()
    {
        Select(false);
        target_pos_ = Vector3.zero;
    }

    public override void Select(bool is_select)
    {

        // Skips a repeated call with the same state, so an already selected item does not start a
        // second scroll.
        if (IsSelect() == is_select)
        {
            return;
        }
        base.Select(is_select);

        if (is_select)
        {
            OnButton();
        }
        else
        {
            OffButton();
        }
    }

    void OnButton()
    {

        _OnButton.SetActive(true);
        _OffButton.SetActive(false);

        _Title.color = _OnColor;
        StartScroll();
    }

    void OffButton()
    {
        StopScroll();

        _OnButton.SetActive(false);
        _OffButton.SetActive(true);

        _Title.color = _OffColor;
    }

    public void StartScroll()
    {
        // E.g. a width of 80.8 with scale 8.08 gives length 10; the target is 10.5 left of the
        // current x, and since 10 is more than 7.9 the title scrolls.
        float render_length = _Title.GetComponent<Renderer>().bounds.size.x / _Scale;
        target_pos_         = _Title.transform.localPosition;
        target_pos_.x       -= render_length + 0.5f;
        if (_MoveLength >= render_length)
        {
            //移動しない
            return;
        }

        var hash = new Hashtable();
        hash["position"]            = target_pos_;
        hash["speed"]               = _MoveSpeed;
        hash["islocal"]             = true;
        // Only the first pass waits half a second; repeats start at once.
        hash["delay"]               = 0.5f;
        hash["easetype"]            = iTween.EaseType.linear;
        // iTween calls ReStartScroll by name on this object when the move ends, which keeps the
        // scroll looping.
        hash["oncomplete"]          = "ReStartScroll";
        hash["oncompletetarget"]    = gameObject;
        iTween.MoveTo(_Title.gameObject, hash);
    }

    public void StopScroll()
    {
        // The title goes back to the local origin whether or not it had been scrolling.
        _Title.transform.localPosition = Vector3.zero;
        iTween.Stop(_Title.gameObject);

    }


    void ReStartScroll()
    {
        var pos     = _Title.transform.localPosition;
        // Each repeat jumps the title to the right edge before scrolling to the same target again.
        pos.x       = _MoveLength;
        _Title.transform.localPosition = pos;

        var hash = new Hashtable();
        hash["position"]            = target_pos_;
        hash["speed"]               = _MoveSpeed;
        hash["islocal"]             = true;
        hash["easetype"]            = iTween.EaseType.linear;
        hash["oncomplete"]          = "ReStartScroll";
        hash["oncompletetarget"]    = gameObject;
        iTween.MoveTo(_Title.gameObject, hash);
    }



    void OnDown()
    {
        _Title.color = _OnColor;
        _OnButton.SetActive(true);
        _OffButton.SetActive(false);

    }

    void OnUp()
    {
        // A selected item keeps its selected look when the press ends.
        if (!IsSelect())
        {
            _Title.color = _OffColor;
            _OnButton.SetActive(false);
            _OffButton.SetActive(true);
        }
    }


    public string TapeID
    {
        get
        {
            return data_.tape_id;
        }
    }

    public CassetteTapeData TapeData
    {
        get
        {
            return data_;
        }
    }

}
