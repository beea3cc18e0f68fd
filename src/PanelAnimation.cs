/*
 * An enter and exit state, and an interface whose two methods return tweens between a source and a
 * destination panel.
 */
using AnimationOrTween;
using FairyGUI;
using ArmamentEnhanceControllManager;
using UniRx.Triggers;

public enum AnimState
{
    Enter,
    Exit,
}

public interface IPanelAnimation
{
    DG.Tweening.Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false);
    DG.Tweening.Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false);
}
