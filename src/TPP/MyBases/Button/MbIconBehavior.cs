/*
 * Drives an icon whose behavior is chosen by _IconType. Reversal toggles one sprite between a
 * bright and a dark name, and Switch cycles a sprite through a name array. Text changes cycle a
 * localized key through their own array whatever the icon type. The settings live in the
 * serializable Reversal, Switch, Animation and IconText classes, whose ReversalFlag or Index
 * carries the current position from one call to the next.
 */
using System;
using UnityEngine;

namespace Tpp.MyBases.Button
{
    public class MbIconBehavior : MonoBehaviour
    {
        //--------------- コンポーネント要素 ---------------//
        [SerializeField]
        private IconType _IconType = IconType.None;

        [SerializeField]
        private Reversal _ReversalSetting = new Reversal();

        [SerializeField]
        private Switch _SwitchSetting = new Switch();

        [SerializeField]
        private Animation _AnimationSetting = new Animation();

        [SerializeField]
        private IconText _TextSetting = new IconText();

        //--------------------------------------------------//

        public enum IconType : int
        {
            Reversal = 0,//明暗逆転
            Switch,//切り替え
            Animation,//アニメーション
            None,
        }

        /// <summary>
        /// アイコンの明暗を逆転する
        /// </summary>
        public void IconReversal()
        {
            // The flag marks which sprite is showing: true means bright, so the sprite is set to
            // dark and the flag cleared, and false does the reverse.
            if (_IconType == IconType.Reversal)
            {
                if (_ReversalSetting.ReversalFlag)
                {
                    Debug.Log("Light");
                    _ReversalSetting._Sprite.SetSprite(_ReversalSetting._DarkSpriteName);
                    _ReversalSetting.ReversalFlag = false;
                }
                else
                {
                    Debug.Log("Dark");
                    _ReversalSetting._Sprite.SetSprite(_ReversalSetting._BrightSpriteName);
                    _ReversalSetting.ReversalFlag = true;
                }
            }
        }

        /// <summary>
        /// IconReversal flips the flag, so passing true ends on the dark sprite with the flag
        /// false, and passing false ends on the bright one. For other icon types only the flag
        /// changes.
        /// </summary>
        public void SetIconRevesel(bool set)
        {
            _ReversalSetting.ReversalFlag = set;
            IconReversal();
        }

        /// <summary>
        /// アイコンを切り替え(支柱の武器用)
        /// </summary>
        public void IconSwitch()
        {
            if (_IconType == IconType.Switch)
            {
                // The index wraps to 0 after the last name, so with three names successive calls
                // show index 1, 2, 0.
                _SwitchSetting.Index += 1;
                if (_SwitchSetting.Index > (_SwitchSetting._SwitchSpriteNameArray.Length - 1))
                    _SwitchSetting.Index = 0;

                var i = _SwitchSetting.Index;
                _SwitchSetting._Sprite.SetSprite(_SwitchSetting._SwitchSpriteNameArray[i]);
            }
        }

        /// <summary>
        /// Negative values are logged and ignored. Values past the end reset to 0 rather than
        /// wrapping by modulo, so with three names, 5 shows the first. _IconType is not checked
        /// here.
        /// </summary>
        public void SetIconSwitch(int set)
        {
            if (set < 0)
            {
                Debug.Log("!Icon Switch error set < 0");
                return;
            }

            _SwitchSetting.Index = set;
            if (_SwitchSetting.Index > (_SwitchSetting._SwitchSpriteNameArray.Length - 1))
                _SwitchSetting.Index = 0;

            var i = _SwitchSetting.Index;
            _SwitchSetting._Sprite.SetSprite(_SwitchSetting._SwitchSpriteNameArray[i]);
        }

        /// <summary>
        /// アニメーション
        /// </summary>
        public void IconAnimation()
        {
            if (_IconType == IconType.Animation)
            {
            }
        }

        /// <summary>
        /// テキストを変える
        /// </summary>
        public void TextChange()
        {
            // This runs for any icon type and uses the same wrap-to-0 cycle as IconSwitch, over
            // _TextKeyArray.
            _TextSetting.Index += 1;
            if (_TextSetting.Index > (_TextSetting._TextKeyArray.Length - 1))
                _TextSetting.Index = 0;

            var i = _TextSetting.Index;
            _TextSetting._Text.Key = _TextSetting._TextKeyArray[i];
        }

        /// <summary>
        /// Negative values are logged and ignored, and values past the end of _TextKeyArray select
        /// key 0.
        /// </summary>
        public void SetTextChange(int set)
        {
            if (set < 0)
            {
                Debug.Log("!text Change error set < 0");
                return;
            }

            _TextSetting.Index = set;
            if (_TextSetting.Index > (_TextSetting._TextKeyArray.Length - 1))
                _TextSetting.Index = 0;

            var i = _TextSetting.Index;
            _TextSetting._Text.Key = _TextSetting._TextKeyArray[i];
        }

        /// <summary>
        /// アルファを変える
        /// </summary>
        /// <param name="alpha">Alpha</param>
        public void SetAlpha(float alpha)
        {
            // Only the Reversal and Switch types apply alpha, keeping their sprite's RGB; any
            // other type ignores the call.
            if (_IconType == IconType.Reversal)
            {
                Color col = _ReversalSetting._Sprite.color;
                col.a = alpha;
                _ReversalSetting._Sprite.color = col;
            }
            else if (_IconType == IconType.Switch)
            {
                Color col = _SwitchSetting._Sprite.color;
                col.a = alpha;
                _SwitchSetting._Sprite.color = col;
            }
        }

        /// <summary>
        /// タッチイベント
        /// </summary>
        protected virtual void OnDownEvent()
        {
        }

        /// <summary>
        /// These virtual hooks have empty bodies and are not called anywhere in this class;
        /// subclasses override them.
        /// </summary>
        protected virtual void OnReleaseEvent()
        {
        }

        protected virtual void OnClickEvent()
        {
        }
    }
}

[System.SerializableAttribute]
public class Reversal
{
    public tk2dSprite _Sprite = null;

    public string _BrightSpriteName = string.Empty;
    public string _DarkSpriteName = string.Empty;

    /// <summary>
    /// Private and unmarked, so Unity does not serialize it and it starts false, which makes the
    /// first IconReversal show the bright sprite.
    /// </summary>
    private bool reversal_flag_ = false;

    public bool ReversalFlag
    {
        get { return this.reversal_flag_; }
        set { this.reversal_flag_ = value; }
    }
}

[System.SerializableAttribute]
public class Switch
{
    public string[] _SwitchSpriteNameArray;

    public tk2dSprite _Sprite = null;

    /// <summary>
    /// Not serialized, so it starts at 0 and the first IconSwitch call shows the second name when
    /// the array holds more than one.
    /// </summary>
    private int index_ = 0;
    public int Index
    {
        get { return this.index_; }
        set { this.index_ = value; }
    }
}

[System.SerializableAttribute]
public class Animation
{
    public Animator _Animator = null;

    private enum AnimState : int
    {
        Anim = 0,
        ReturnAnim,
        End,
        None
    }
}

[System.SerializableAttribute]
public class IconText
{
    public string[] _TextKeyArray;

    public LocalizeTextMesh _Text = null;

    /// <summary>
    /// Not serialized, so it starts at 0 and the first TextChange shows the second key when the
    /// array holds more than one.
    /// </summary>
    private int index_ = 0;
    public int Index
    {
        get { return this.index_; }
        set { this.index_ = value; }
    }
}
