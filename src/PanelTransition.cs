/*
 * Base for transitions that share a fader sprite, a hill and a duration, leaving AnimateIn and
 * AnimateOut to subclasses.
 */
using UnityEngine;

using DG.Tweening;

public abstract class PanelTransition : MonoBehaviour, IPanelAnimation
{
  public UISprite Fader;
  public HillManager Hill;
  public float Duration = 0.3f;

  public abstract Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false);
  public abstract Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false);
}
