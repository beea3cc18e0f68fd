/*
 * Switches panels behind a full-screen fader sprite. AnimateOut fades the fader from transparent
 * to opaque, with optional footstep sounds first. AnimateIn shows the hill for the destination,
 * fades the fader back to transparent and then deactivates it. Screen locks keyed by this
 * component are taken at the start and released on complete or kill.
 */
using System.Linq;
using UnityEngine;

using DG.Tweening;

public class FadePanelTransition : PanelTransition, IPanelAnimation
{
  static TweenCallback bgx;
  public override Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false)
  {
    var seq = DOTween.Sequence();
    seq.AppendCallback(() => MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this));
    seq.AppendCallback(() => Hill.AppearInstant(dst));
    seq.AppendInterval(0.05f);


    seq.Append(
      DOTween.To(
        () => Fader.alpha,
        (x) => Fader.alpha = x,
        0.0f,
        skip ? 0.0f : Duration).SetEase(Ease.InOutQuad)
    );

    seq.OnStart(() =>
      {
        Fader.gameObject.SetActive(true);
        Fader.alpha = 1;
      });
    seq.OnComplete(() => OnAnimateInComplete());
    // Killing the fade-in runs the same cleanup as finishing it, so the fader is not left active
    // over the new panel.
    seq.OnKill(() => OnAnimateInComplete());

    return seq;
  }

  void OnAnimateInComplete()
  {
    Fader.gameObject.SetActive(false);
    Fader.alpha = 0;
    MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
  }
  public override Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false)
  {
    var seq = DOTween.Sequence();
    var tween = DOTween.To(
      () => Fader.alpha,
      (x) => Fader.alpha = x,
      1.0f,
      skip ? 0.0f : Duration);

    // Footsteps only play when both panels are given, and the sound names are compared as exact
    // strings.
    if (src != null && dst != null)
    {
      if (dst.Name == "Home" && src.SoundEffect == "steps_dirt1" || dst.SoundEffect == "steps_dirt1")
      {
        PlayDirtWalkingSound(seq);
      }
    }

    // The footstep callbacks come before the fade, so the fade waits for them.
    seq.Append(tween);

    seq.OnStart(
      () =>
      {
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        Fader.gameObject.SetActive(true);
        Fader.alpha = 0;
      }
    ).OnComplete(
      () =>
      {
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        Hill.DisappearInstant(dst);
      }
    ).OnKill(
      () =>
      {
        // A killed fade-out leaves the fader opaque and still hides the hill.
        Fader.alpha = 1;
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        Hill.DisappearInstant(dst);
      });

    return seq;
  }

  void PlayDirtWalkingSound(Sequence seq)
  {
    // Four steps 0.15 s apart add 0.6 s, so with the default 0.3 s fade the fader is opaque at 0.9
    // s.
    for (int i = 0; i < 4; i++)
    {
      seq.AppendCallback(() => SoundManager.PlaySE("steps_dirt1"));
      seq.AppendInterval(0.15f);
    }
  }
}
