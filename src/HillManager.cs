/*
 * Animates a character sprite on the home screen. It spins in when it appears and spins out when
 * it leaves, and between those it idles by turning to face the mouse. Appear and Disappear each
 * build a DOTween sequence whose start callback sets the rotation flags and ramps RotationSpeed.
 * Update reads those flags every frame, then either steps through Sprites or picks the sprite
 * pointing toward the cursor. The HomePanel overloads take the mode from the panel, or use Home
 * when the panel is null.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class HillManager : MonoBehaviour
{
    /// <summary>
    /// Sprite frames advanced per second while spinning; the Appear and Disappear tweens overwrite
    /// it.
    /// </summary>
    public float RotationSpeed = 1f;
    /// <summary>
    /// Resting local Y of the sprite; 200 is the local Y it starts from and leaves to.
    /// </summary>
    public float VerticalPosition = -903f;

    public string[] Sprites;
    public UISprite PlayerSprite;
    public UIButton BackButton;
    public GameObject MagicCircle;
    public Camera Cam;

    /// <summary>
    /// Accumulates fractional frames; each time it reaches 1, Update advances one sprite.
    /// </summary>
    private float RotationCooldown;
    private int Index = 0;
    /// <summary>
    /// rotateAnimation means spinning; rotateAnimationUntil asks the spin to stop at frame 1;
    /// rotateIdle enables mouse facing, which runs only when the other two are false.
    /// </summary>
    private bool rotateAnimation = false;
    private bool rotateAnimationUntil = false;
    private bool rotateIdle = false;
    private Tween tweenAnimation = null;
    private Vector3 homePosition = new Vector3(51, 312, -100);

    /// <summary>
    /// Kills any running hill sequence first; the spin, speed ramp and layout begin in OnStart,
    /// when the sequence starts playing. The sequence lasts 1.5 s: a 0.5 s drop, then a 1 s wait.
    /// </summary>
    public Tween Appear(HillMode mode = HillMode.Home, bool useFader = false)
    {
        if (tweenAnimation != null)
        {
            tweenAnimation.Kill();
        }

        var tween = DOTween.Sequence();
        tween.OnStart(() =>
        {
            RotationCooldown = 0;
            RotationSpeed = 50f;
            rotateAnimation = true;
            rotateIdle = false;

            MagicCircle.SetActive(true);
            // Slows the spin from 50 to 8 frames/s over 1.5 s, then lets Update stop it at frame
            // 1.
            DOTween.To(() => RotationSpeed, x => RotationSpeed = x, 8f, 1.5f).SetEase(Ease.InCubic).OnComplete(() =>
            {
                rotateAnimationUntil = true;
            });
            // Zero duration snaps the sprite to the starting height before the drop.
            PlayerSprite.transform.DOLocalMoveY(200, 0);
            transform.localPosition = mode == HillMode.Home ? homePosition : new Vector3(0, 0, -100);
            BackButton.gameObject.SetActive(mode == HillMode.BackButton);
            PlayerSprite.gameObject.SetActive(mode != HillMode.Hidden);
        });

        tween.Append(PlayerSprite.transform.DOLocalMoveY(VerticalPosition, 0.5f));
        tween.AppendInterval(1f);
        tweenAnimation = tween;
        return tween;
    }

    public void AppearInstant(HillMode mode = HillMode.Home)
    {
        // Moves the sprite to its resting height over 0.5 s only if it is not already there.
        if (PlayerSprite.transform.localPosition.y != VerticalPosition)
        {
            PlayerSprite.transform.DOLocalMoveY(VerticalPosition, 0.5f);
        }
        transform.localPosition = mode == HillMode.Home ? homePosition : new Vector3(0, 0, -100);
        BackButton.gameObject.SetActive(mode == HillMode.BackButton);
        PlayerSprite.gameObject.SetActive(mode != HillMode.Hidden);
    }

    public void SetFreeRotation()
    {
        rotateAnimation = false;
        rotateAnimationUntil = false;
        rotateIdle = true;
    }

    /// <summary>
    /// Speeds the spin up to 50 over 1 s, holds 0.5 s, then lifts the sprite to 200 over 0.5 s. The
    /// final callback stops the spin and applies the layout for the mode.
    /// </summary>
    public Tween Disappear(HillMode mode = HillMode.Home, bool useFader = false)
    {
        if (tweenAnimation != null)
        {
            tweenAnimation.Kill();
        }

        var tween = DOTween.Sequence();
        tween.OnStart(() => {
            RotationCooldown = 0;
            MagicCircle.SetActive(true);
            rotateAnimation = true;
            rotateIdle = false;

            DOTween.To(() => RotationSpeed, x => RotationSpeed = x, 50f, 1).SetEase(Ease.OutCubic);
            PlayerSprite.transform.DOLocalMoveY(VerticalPosition, 0);
        });

        tween.AppendInterval(0.5f);
        tween.Append(PlayerSprite.transform.DOLocalMoveY(200, 0.5f));
        tween.AppendCallback(() => {
            MagicCircle.SetActive(false);
            rotateAnimation = false;

            transform.localPosition = mode == HillMode.Home ? homePosition : new Vector3(0, 0, -100);
            BackButton.gameObject.SetActive(mode == HillMode.BackButton);
            PlayerSprite.gameObject.SetActive(mode != HillMode.Hidden);
        });
        tweenAnimation = tween;
        return tween;
    }

    public void DisappearInstant(HillMode mode = HillMode.Home)
    {
        transform.localPosition = mode == HillMode.Home ? homePosition : new Vector3(0, 0, -100);
        BackButton.gameObject.SetActive(mode == HillMode.BackButton);
        PlayerSprite.gameObject.SetActive(mode != HillMode.Hidden);
    }

    public void Update()
    {
        if (!SingletonMonoBehaviour<FocusManager>.Instance.IsPaused && !rotateAnimation && !rotateAnimationUntil && rotateIdle)
        {
            var mousePos = Cam.ScreenToWorldPoint(Input.mousePosition);
            var x = PlayerSprite.transform.position.x - mousePos.x;
            var y = PlayerSprite.transform.position.y - mousePos.y;
            var angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
            // Adding 560 keeps the value positive before the modulo, and the result equals the
            // cursor's direction from the sprite plus 20 degrees. For example, a cursor straight
            // right gives atan2(0,-d)=180, (180+560)%360=20 and index 0. A cursor above gives 110
            // and index 2. Eight 45 degree sectors therefore run counterclockwise, with sector 0
            // spanning -20 to 25 degrees.
            angle = (angle + 360 + 180 + 20) % 360;
            Index = Mathf.FloorToInt(angle / 45);

            if (Index >= 0 && Index < Sprites.Length)
            {
                PlayerSprite.spriteName = Sprites[Index];
            }
        }

        if (!rotateAnimation) return;

        // At most one frame step per Update, and the remainder carries over: at 50 frames/s and 60
        // fps, about 0.83 is added each frame.
        RotationCooldown += RotationSpeed * Time.deltaTime;
        if (RotationCooldown < 1)
            return;
        RotationCooldown -= 1;

        // Wraps to 0 after the last sprite; Sprites must be non-empty here, since an integer
        // modulo by zero throws.
        Index = (Sprites.Length + Index + 1) % Sprites.Length;
        if (Index >= 0 && Index < Sprites.Length)
        {
            PlayerSprite.spriteName = Sprites[Index];
        }

        // Once the slowdown has finished, the spin halts on frame 1 and hides the circle, and idle
        // facing starts after another 1.5 s.
        if (rotateAnimationUntil && Index == 1)
        {
            rotateAnimationUntil = false;
            rotateAnimation = false;
            MagicCircle.SetActive(false);
            var tween = DOTween.Sequence();
            tween.AppendInterval(1.5f);
            tween.AppendCallback(() => {
                rotateIdle = true;
            });
        }
    }

    public void ClickBack()
    {
        SoundManager.PlaySE("cancel");
        MonoSingleton<HomeManager>.Instance.CloseDialog();
    }

    public Tween Appear(HomePanel dst)
    {
        // A null panel falls back to Home mode.
        return dst == null ? Appear(HillMode.Home) : Appear(dst.HillMode);
    }

    public void AppearInstant(HomePanel dst)
    {
        if (dst == null)
        {
            AppearInstant(HillMode.Home);
        }
        else
        {
            AppearInstant(dst.HillMode);
        }
    }

    public Tween Disappear(HomePanel dst)
    {
        return dst == null ? Disappear(HillMode.Home) : Disappear(dst.HillMode);
    }

    public void DisappearInstant(HomePanel dst)
    {
        if (dst == null)
        {
            DisappearInstant(HillMode.Home);
        }
        else
        {
            DisappearInstant(dst.HillMode);
        }
    }
}
