// Stand-in for NGUI's UIButtonColor and UIButton: a widget's colour (and sprite) follows the button's
// state (normal, hover, pressed, disabled) as OnHover and OnPress reach it; OnClick calls onClick with
// UIButton.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // Seconds a colour change takes when not instant.
    const float duration = 0.2f;

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    [SerializeField] Color pressedColor = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected State mState = State.Normal;
    protected bool mInitDone;
    Color mDefaultColor;
    UIWidget mWidget;
    bool mHovered;

    // The colour of the normal state, read from the widget when first needed; setting it shows it.
    public Color defaultColor
    {
        get
        {
            if (!mInitDone) OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone) OnInit();
            mDefaultColor = value;
            UpdateColor(true);
        }
    }

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    // The default colour is the widget's colour when the button wakes.
    void Awake()
    {
        if (!mInitDone) OnInit();
    }

    protected virtual void OnInit()
    {
        mInitDone = true;
        mWidget = NGUITools.Existing<UIWidget>(gameObject);
        mDefaultColor = mWidget != null ? mWidget.color : Color.white;
    }

    protected virtual void OnHover(bool isOver)
    {
        mHovered = isOver;
        if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled) SetState(isPressed ? State.Pressed : mHovered ? State.Hover : State.Normal, false);
    }

    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone) OnInit();
        mState = state;
        UpdateColor(instant);
    }

    // Shows the colour of the current state, at once or over a short tween.
    public void UpdateColor(bool instant)
    {
        if (!mInitDone) OnInit();
        if (mWidget == null) return;
        Color c;
        switch (mState)
        {
            case State.Hover: c = hover; break;
            case State.Pressed: c = pressedColor; break;
            case State.Disabled: c = disabledColor; break;
            default: c = mDefaultColor; break;
        }
        if (instant)
        {
            TweenColor tc = NGUITools.Existing<TweenColor>(gameObject);
            if (tc != null) tc.enabled = false;
            mWidget.color = c;
        }
        else
        {
            TweenColor.Begin(gameObject, duration, c);
        }
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    [SerializeField] string mNormalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    UISprite mSprite;

    // Enabled when the script is and its collider (if it has one) is.
    public override bool isEnabled
    {
        // A button with no collider counts as enabled in this stub; NGUI's UIButton is enabled
        // only when it has an enabled collider, 3D or 2D, so without one it reports false.
        get
        {
            if (!enabled) return false;
            Collider col = NGUITools.Existing<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = NGUITools.Existing<Collider>(gameObject);
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get
        {
            if (!mInitDone) OnInit();
            return mNormalSprite;
        }
        set
        {
            if (!mInitDone) OnInit();
            mNormalSprite = value;
            if (mState == State.Normal) SetSprite(value);
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = NGUITools.Existing<UISprite>(gameObject);
        if (string.IsNullOrEmpty(mNormalSprite) && mSprite != null) mNormalSprite = mSprite.spriteName;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        switch (state)
        {
            case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
            case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
            case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
    }
}
