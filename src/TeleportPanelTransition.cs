/*
 * Builds DOTween sequences for a teleport-style panel change that moves Hill and fades the Fader
 * overlay. Skip makes both steps instant. AnimateIn starts with Fader opaque and fades it out
 * while Hill appears for the destination. AnimateOut fades Fader in while Hill disappears. Each
 * locks the screen from a callback at its start and unlocks in its end handlers.
 */
using UnityEngine;
using DG.Tweening;

public class TeleportPanelTransition : PanelTransition, IPanelAnimation
{
    public override Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false)
    {
        Sequence seq = DOTween.Sequence();

        // As a callback, the lock takes effect when the sequence plays, not when it is built.
        seq.AppendCallback(
            ()=>{
                HomeManager.instance.panelManager.LockScreen(this);
            }
        );

        if (!skip)
        {
            seq.Append(Hill.Appear(dst));
        }
        else
        {
            seq.AppendCallback(()=>{
                    Hill.AppearInstant(dst);
                });
        }

        // Joined with the Hill step, the sound plays at 0.05 s and the fade then runs over
        // Duration, or 0 when skipping. With Duration 0.5 the fade runs from 0.05 to 0.55 s.
        var subSequence = DOTween.Sequence();
        subSequence.AppendInterval(0.05f);
        subSequence.AppendCallback(() => {  SoundManager.PlaySE("dungeonIn"); });
        subSequence.Append(DOTween.To(() => Fader.alpha, x => Fader.alpha = x, 0, skip ? 0 : Duration).SetEase(Ease.InOutQuad));
		
        seq.Join(subSequence)
                 .OnStart(() =>
                 {
                     // Fader is set opaque here, before the fade reads its starting alpha.
                     Fader.gameObject.SetActive(true);
                     Fader.alpha = 1;
                 })
                 .OnComplete(() =>
                 {
                     // Completion and kill both hide Fader and unlock, so an interrupted sequence
                     // leaves neither a lock nor an overlay.
                     Fader.gameObject.SetActive(false);
                     Fader.alpha = 0;
								HomeManager.instance.panelManager.UnlockScreen(this);

                 })
                 .OnKill(() =>
                 {
                     Fader.gameObject.SetActive(false);
                     Fader.alpha = 0;
								HomeManager.instance.panelManager.UnlockScreen(this);
                 });

        return seq;
    }

    public override Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false)
    {
        var seq = DOTween.Sequence();
        seq.AppendCallback(
            ()=>{
                HomeManager.instance.panelManager.LockScreen(this);
            }
        );

        if (!skip)
        {
            seq.Append(Hill.Disappear(dst));
        }
        else
        {
            seq.AppendCallback(()=>{
                    Hill.DisappearInstant(dst);
                });
        }

        var subSequence = DOTween.Sequence();
        // When skipping, interval and fade are both 0. Otherwise the sound plays at 0.7 s and
        // Fader rises to 1 over Duration from there.
        subSequence.AppendInterval(skip ? 0f : 0.7f);
        subSequence.AppendCallback(() => { SoundManager.PlaySE("teleport"); });
        subSequence.Append(DOTween.To(() => Fader.alpha, x => Fader.alpha = x, 1, skip ? 0 : Duration));

        seq.Join(subSequence).OnStart(() =>
                            {
                                Fader.gameObject.SetActive(true);
                                Fader.alpha = 0;
					HomeManager.instance.panelManager.UnlockScreen(this);
                            }).OnComplete(() =>
                            {
					HomeManager.instance.panelManager.UnlockScreen(this);
                            }).OnKill(() =>
                            {
                                // On kill and on completion Fader stays active and opaque,
                                // matching the opaque start that AnimateIn sets.
                                Fader.alpha = 1;
					HomeManager.instance.panelManager.UnlockScreen(this);
                            });

        return seq;
    }
}
