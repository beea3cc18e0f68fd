/*
 * Cross-fades the home background panel as one panel-switch animation and returns DOTween tweens
 * that the panel manager appends to its own sequence. AnimateIn locks the screen, shows the hill
 * for the destination, waits briefly, then fades the background from 0 to 1 while the destination
 * panel fades in and slides down. AnimateOut fades both the background and the source panel to 0.
 * Both release their screen lock on complete or kill.
 */
using UnityEngine;

using DG.Tweening;

public class BackgroundCrossfadeTransition : MonoBehaviour, IPanelAnimation
{
  public UIPanel BackgroundPanel;
  public HillManager Hill;

  public float Duration = 0.3f;

  public Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false)
  {
    var seq = DOTween.Sequence();
    // The lock entry is keyed by this component, so the UnlockScreen calls in OnComplete and
    // OnKill release exactly this entry; a second unlock just returns false.
    seq.AppendCallback(() => MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this));
    seq.AppendCallback(() => Hill.AppearInstant(dst));
    seq.AppendInterval(0.05f);

    // With skip the duration is 0, so the fade jumps to 1, but every callback still runs.
    seq.Append(
      DOTween.To(
        () => BackgroundPanel.alpha,
        (x) => BackgroundPanel.alpha = x,
        1.0f,
        skip ? 0.0f : Duration).SetEase(Ease.InOutQuad)
    ).OnStart(
      () =>
      {
        // Append returns the sequence itself, so this OnStart belongs to the whole sequence and
        // the reset to 0 happens before the 0.05 s wait.
        BackgroundPanel.alpha = 0;
        var panel = dst != null ? dst.Panel : null;
        if (panel != null)
        {
          DOTween.To(
            () => panel.alpha,
            (x) => panel.alpha = x,
            1.0f,
            skip ? 0.0f : Duration);
          // The panel starts one local unit above its rest position and eases down to y = 0 over
          // the same duration as the fade.
          panel.transform.localPosition = new Vector3(0, 1.0f, 0);
          panel.transform.DOLocalMoveY(0.0f, skip ? 0.0f : Duration).SetEase(Ease.OutQuint);
        }
      }
    ).OnComplete(
      () => MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this)
    ).OnKill(
      () =>
      {
        // A killed fade-in leaves the background fully opaque rather than part-way.
        BackgroundPanel.alpha = 1;
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
      }
    );
    return seq;
  }

  public Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false)
  {
    return DOTween.To(
      () => BackgroundPanel.alpha,
      (x) => BackgroundPanel.alpha = x,
      0.0f,
      skip ? 0.0f : Duration).OnStart(
      () =>
      {
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        BackgroundPanel.alpha = 1;
        var panel = src != null ? src.Panel : null;
        if (panel != null)
        {
          DOTween.To(
            () => panel.alpha,
            (x) => panel.alpha = x,
            0.0f,
            skip ? 0.0f : Duration);
        }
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
        // A killed fade-out leaves the background fully transparent and still hides the hill,
        // matching a normal finish.
        BackgroundPanel.alpha = 0;
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        Hill.DisappearInstant(dst);
      });
  }
}
