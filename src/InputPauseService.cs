/*
 * Blocks or restores player input by switching the gesture detector components on the "Gesture"
 * object and changing the tk2d UI camera's raycast mask. The constructor caches the detectors, and
 * it saves the camera's mask at that moment as the default. InputPause then sets an empty mask or
 * puts the default back. InputLayerSet limits raycasts to a given mask and marks input as paused.
 * GetInputPause reflects only the last call, not each detector's own state.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class InputPauseService
{
    /// <summary>
    /// ポーズ機能を実装しているジェスチャー.
    /// </summary>
    public enum GesturePause
    {
        BASIC           =    1, /* BasicDetector */
        DUAL_FINGER     =    2, /* DualFingerDetector */
        SWIPE           =    4, /* SwipeDetector  */
        TAP             =    8, /* TapDetector */
        Drag            =   16, /* DragDetector */
        All             =   31
    };

    tk2dUICamera tk2d_UI_camera;

    GameObject gesture_obj_;

    private LayerMask default_layer_mask;
    private LayerMask non_layer_mask = 0;

    private bool input_pause_;

    // ジェスチャー.
    private BasicDetector basic_;                 // basic.
    private DualFingerDetector dual_;             // ダブル.
    private SwipeDetector swip_;                  // スワイプ.
    private TapDetector tap_;                     // タップ.
    private DragDetector drag_;                   // ドラッグ.

    // ポーズかどうか.
    public bool GetInputPause
    {
        get { return input_pause_; }
    }

    public InputPauseService(tk2dUICamera tk2d_camera)
    {
        tk2d_UI_camera = tk2d_camera;

        gesture_obj_ = GameObject.Find("Gesture");
        // Read only once here, so any later change to the camera's mask is replaced when input
        // resumes.
        default_layer_mask = tk2d_UI_camera.FilteredMask;

        // ジェスチャーの取得.
        basic_ = gesture_obj_.GetComponent<BasicDetector>();
        dual_ = gesture_obj_.GetComponent<DualFingerDetector>();
        swip_ = gesture_obj_.GetComponent<SwipeDetector>();
        tap_ = gesture_obj_.GetComponent<TapDetector>();
        drag_ = gesture_obj_.GetComponent<DragDetector>();
    }

    /// <summary>
    /// The Optional attribute lets callers leave out the gesture argument, which then defaults to
    /// All.
    /// </summary>
    public void InputPause(bool pause_, [Optional, DefaultParameterValue(GesturePause.All)]GesturePause gesture)
    {
        input_pause_ = pause_;
        SetGesturePause(gesture, pause_);

        if (input_pause_)
        {
            // An empty mask (0) makes UI raycasts hit nothing.
            tk2d_UI_camera.AssignRaycastLayerMask(non_layer_mask);
        }
        else
        {
            tk2d_UI_camera.AssignRaycastLayerMask(default_layer_mask);
        }
    }

    public void InputLayerSet(LayerMask layer_mask)
    {
        input_pause_ = true;

        tk2d_UI_camera.AssignRaycastLayerMask(layer_mask);
    }
    public void InputLayerSet(string layer_name)
    {
        // Turns a layer index into its single-bit mask. Layer 8 gives 256.
        LayerMask layerMask = 1 << LayerMask.NameToLayer(layer_name);
        InputLayerSet(layerMask);
    }

    public void SetGesturePause(GesturePause gesture, bool pause)
    {
        // A detector changes only if its bit is set. The others keep their current enabled state.
        if ((((int)GesturePause.BASIC) & (int)gesture) != 0)
        {
            basic_.enabled = !pause;
        }

        if ((((int)GesturePause.DUAL_FINGER) & (int)gesture) != 0)
        {
            dual_.enabled = !pause;
        }

        if ((((int)GesturePause.SWIPE) & (int)gesture) != 0)
        {
            swip_.enabled = !pause;
        }

        if ((((int)GesturePause.TAP) & (int)gesture) != 0)
        {
            tap_.enabled = !pause;
        }

        if ((((int)GesturePause.Drag) & (int)gesture) != 0)
        {
            drag_.enabled = !pause;
        }
    }

}
