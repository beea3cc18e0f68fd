/*
 * Moves a guide character and its speech balloon between preset positions and shows queued lines
 * in the balloon, one at a time. Switch builds one DOTween sequence per move, and the home screen
 * stays locked until that sequence completes or is killed. SetText and NextText drive the queue,
 * and Update advances it on a timer and orbits the character at the Help position. The tips
 * methods split a localized string at its first colon into a title and a body, then show it at
 * Front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using CS = RenriRia.CS;

/// <summary>
/// Settings for one position, looked up by Id. When OtherFairy is set, entering the position hides
/// the character and raises that panel to Depth instead of flying in. AutoNext is the number of
/// seconds between automatic line advances; zero or less turns advancing off.
/// </summary>
[Serializable]
public class FairyPositionData
{
    public FairyPosition Id;
    public Vector3 Position = new Vector3(0, 0, 0);
    public Vector3 Scale = new Vector3(1, 1, 1);
    public bool ShowBaloon;
    public int Depth;
    public UIPanel OtherFairy;
    public float AutoNext;
}

public class FairyManager : MonoBehaviour
{
    const int tips_max_no = 100;

    // 定義
    public FairyPositionData[] Positions; // 配置情報
    public FairyPositionData Hidden
    {
        get { return Positions.FirstOrDefault(x => x.Id == FairyPosition.Hidden); }
    }
    public FairyPositionData Current
    {
        get { return Positions.FirstOrDefault(x => x.Id == CurrentId); }
    }

    // 現在の状態
    public FairyPosition CurrentId;
    /// <summary>
    /// Switch overwrites LastId on every accepted move, so two Back calls in a row swap between the
    /// same two positions.
    /// </summary>
    public FairyPosition LastId;

    // なりもの
    public GameObject Fairy; // 羽の親
    public GameObject FairyCharacter; // 羽以外
    public TweenScale[] FairyWingAnimations; // 羽

    // ふきだしに関するもの
    public UIWidget Baloon; // 親
    public UILabel BaloonLabel; // セリフ
    public UISprite BaloonNext; // 次へ
    public UIWidget Reward; // 報酬
    public UILabel RewardLabel;
    public UISprite RewardSprite;
    public UISprite FadeTips;

    // 自分で使うもの
    private List<string> messages = new List<string>(); //セリフキューのバッファ
    private float cooldown; //自動進行のクールダウン
    private Sequence baloonTween;
    private Tweener rewardTween;

    // 干渉対象のパネル
    private int previousDepth;

    // ランダムにならす音
    private List<string> randomSounds = new List<string>()
    {
            "yousei_04",
            "re_yousei_08b",
            "yousei_10",
            "yousei_25a",
            "yousei_25b",
            "yousei_38b",
    };

    // 順番に鳴らす音
    private List<string> inOrderSounds = new List<string>()
    {
        "yousei_03",
        "yousei_19b",
        "yousei_25a",
        "yousei_25b",
        "yousei_27",
        "yousei_38b",
        "yousei_44",
        "yousei_44b",
        "yousei_44c",
    };

    private int idxForSound = 0;

    /// <summary>
    /// A negative value is a delay before the Help orbit starts: five seconds at first, and three
    /// after each move to Help. flyingDuration is one orbit cycle in seconds.
    /// </summary>
    private float flyingTime = -5;
    private float flyingDuration = 12;

    void OnEnabled()
    {
        idxForSound = 0;
    }
    public void Start()
    {
        //　モノを設定して隠す
        Switch(FairyPosition.Hidden, skip: true);

        BaloonLabel.text = string.Empty;
        Baloon.alpha = 0;

        Reward.alpha = 0;

        FadeTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// A call is refused, with nothing changed, for the current position or while the tutorial flag
    /// is set (an absent key counts as set). CurrentId and LastId change at once, before the
    /// animation plays, so a repeat call for the same target during the move is ignored.
    /// </summary>
    public void Switch(FairyPosition position, bool skip = false)
    {
        if (CurrentId == position)
        {
            return;
        }

        // チュートリアル中は出さない
        bool isTutorial = CS.PlayerPrefs.GetBool("is_tutorial", true);
        if (isTutorial)
        {
            return;
        }

        //　表示するものは世代交代
        messages.Clear();

        // Killing the old sequence fires its OnKill, which releases the screen lock that sequence
        // took.
        if (baloonTween != null) baloonTween.Kill();

        FairyPositionData next = Positions.FirstOrDefault(x => x.Id == position);
        // An Id with no entry falls back to the Help entry; First throws if Help is missing too.
        if (next == null)
        {
            next = Positions.First(x => x.Id == FairyPosition.Help);
        }

        FairyPositionData last = Current;

        // 動作中に入力してほしくないので封じておく
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);

        SetWingAnimationSpeed(1);

        // UpdateFlying mirrors the character in the second half of each orbit, so facing is
        // restored before the new tweens run.
        if (Fairy.transform.localScale.x < 0)
        {
            // もし反転されてたら元に戻す
            Fairy.transform.localScale = new Vector3(-1 * Fairy.transform.localScale.x, Fairy.transform.localScale.y, Fairy.transform.localScale.z);
        }

        Sequence tween = DOTween.Sequence();

        // もしターゲットがバルーンを持たない設定で、
        // いま表示中であれば、非表示にする
        if (next.ShowBaloon == false && Baloon.alpha != 0)
        {
            tween.Append(DOTween.To(() => Baloon.alpha, x => Baloon.alpha = x, 0, skip ? 0 : 0.3f));
        }

        // 飛んでいく
        if (last != null && last.OtherFairy != null)
        {
            // When leaving a position that borrowed another panel, the character flies out, is
            // shown again, and that panel gets back the depth saved on entry.
            tween.Append(Fairy.transform.DOLocalMove(Hidden.Position, skip ? 0 : 0.3f));
            tween.AppendCallback(() =>
            {
                FairyCharacter.SetActive(true);
                last.OtherFairy.depth = previousDepth;
            });
        }

        if (next.OtherFairy == null)
        {
            tween.AppendCallback(() =>
            {
                previousDepth = gameObject.GetComponent<UIPanel>().depth;
                gameObject.GetComponent<UIPanel>().depth = next.Depth;
            });
            tween.Append(Fairy.transform.DOLocalMove(next.Position, skip ? 0 : 0.5f));
            tween.Join(Fairy.transform.DOScale(next.Scale, skip ? 0 : 0.5f));
        }
        else
        {
            // This panel goes to Depth + 1 so it stays drawn above the other panel that was just
            // raised to Depth.
            tween.AppendCallback(() =>
            {
                previousDepth = next.OtherFairy.depth;
                next.OtherFairy.depth = next.Depth;
            });

            tween.Append(Fairy.transform.DOLocalMove(Hidden.Position, skip ? 0 : 0.3f));
            tween.AppendCallback(() =>
            {
                FairyCharacter.SetActive(false);
                gameObject.GetComponent<UIPanel>().depth = next.Depth + 1;
            });

            // This jump always takes zero time, because the character is already switched off.
            tween.Append(Fairy.transform.DOLocalMove(next.Position, 0));
            tween.Join(Fairy.transform.DOScale(next.Scale, 0));
        }

        // もしターゲットがバルーンを持つ設定で、
        // いま非表示であれば、表示する
        if (next.ShowBaloon && Baloon.alpha != 1)
        {
            tween.Append(DOTween.To(() => Baloon.alpha, x => Baloon.alpha = x, 1, skip ? 0 : 0.5f));
        }

        // 解除
        tween.OnComplete(() =>
        {
            MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        });

        // Both completion and kill unlock the screen, so a later Switch that kills this sequence
        // never leaves the screen locked.
        tween.OnKill(() =>
        {
            MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        });

        if (next.Id == FairyPosition.Help)
        {
            flyingTime = -3;
        }

        baloonTween = tween;

        // 遷移前と遷移先の記録を更新
        LastId = CurrentId;
        CurrentId = next.Id;
    }

    public void Back()
    {
        this.Switch(LastId);
    }

    public void ClearText()
    {
        messages.Clear();
        BaloonLabel.text = string.Empty;
        cooldown = 0;
    }

    public void SetText(string message)
    {
        messages = new List<string>() { message };
        NextText();
    }

    public void SetText(string[] messages)
    {
        this.messages = messages.ToList();
        NextText();
    }

    /// <summary>
    /// The list is kept by reference, not copied, so NextText removes shown lines from the caller's
    /// list as well.
    /// </summary>
    public void SetText(List<string> messages)
    {
        this.messages = messages;
        NextText();
    }

    public void NextText()
    {
        // At Help, asking for the next line with an empty queue opens the tips screen instead.
        if (CurrentId == FairyPosition.Help && messages.Count == 0)
        {
            MonoSingleton<HomeManager>.instance.OpenTips();
            return;
        }

        if (messages.Count == 0)
        {
            // なにもない
            return;
        }

        string text = messages[0];
        messages.RemoveAt(0);

        // A two-character backslash-n becomes a real line break; OpenTips relies on this for the
        // blank line after its title.
        BaloonLabel.text = text.Replace("\\n", "\n");
        BaloonNext.gameObject.SetActive(messages.Count > 0);

        cooldown = 0;
    }

    public void SetReward(UIAtlas atlas, string spriteName, string label) //おまけ
    {
        if (rewardTween != null) rewardTween.Kill();

        RewardSprite.atlas = atlas;
        RewardSprite.spriteName = spriteName;
        RewardLabel.text = label;

        // The reward waits 1.2 s, then fades in over 0.3 s. The earlier reward tween is killed
        // first so the two fades never both write alpha.
        rewardTween = DOTween.To(() => Reward.alpha, x => Reward.alpha = x, 1, 0.3f).SetDelay(1.2f);
    }

    public void ClearReward() //おまけ
    {
        if (rewardTween != null) rewardTween.Kill();

        rewardTween = DOTween.To(() => Reward.alpha, x => Reward.alpha = x, 0, 0.3f);
    }

    public void Update()
    {
        // Example: with AutoNext 4, NextText runs once cooldown passes 4 s, and NextText resets
        // cooldown for the following line.
        if (Baloon.alpha == 1 && messages.Count > 0)
        {
            float autoNext = Current.AutoNext;
            if (autoNext <= 0)
            {
                // This return leaves Update entirely, so the Help orbit below is not stepped in
                // that frame.
                return;
            }

            // 一定時間毎に、次へボタンを擬似的に押す
            cooldown += Time.deltaTime;

            if (cooldown > autoNext)
            {
                this.NextText();
            }
        }

        // 現在のモードと、飛行中か否か
        if (Current != null && Current.Id == FairyPosition.Help)
        {
            UpdateFlying();
        }
    }

    /// <summary>
    /// t is the fraction of the 12 s cycle. posX = 200 − 200·cos(2πt) runs 0, 400, 0, and y bobs
    /// ±25 six times per cycle. The X scale turns negative from t = 0.5 onward. Example: flyingTime
    /// 3 gives t = 0.25, posX 200, y 0, unflipped.
    /// </summary>
    void UpdateFlying()
    {
        flyingTime += Time.deltaTime;
        if (flyingTime <= 0)
        {
            return;
        }

        // Lowering the wing tween duration from Switch's 1 to 0.33 makes the wings beat faster
        // while orbiting.
        SetWingAnimationSpeed(0.33f);

        // 自転して見えるように、振り向きと横移動を行う
        float time = (flyingTime % flyingDuration) / flyingDuration;
        float posX = (float)(200.0 + 200.0 * Math.Cos(time * Math.PI * 2 + Math.PI));
        float y = (float)(25.0 * Math.Sin(time * Math.PI * 2 * 6));

        float dir = time >= 0.5 ? -1 : 1;

        Fairy.transform.localPosition = new Vector3(
            posX + Current.Position.x,
            y + Current.Position.y,
            Current.Position.z);

        Fairy.transform.localScale = new Vector3(
            dir * Current.Scale.x,
            Current.Scale.y,
            Current.Scale.z);
    }

    void SetWingAnimationSpeed(float val)
    {
        foreach(var anim in FairyWingAnimations)
        {
            anim.duration = val;
        }
    }

    /// <summary>
    /// Shows one line made of the title, a blank line and the trimmed body. It also turns on
    /// FadeTips and plays the next in-order voice.
    /// </summary>
    void OpenTips(string title, string message)
    {
        Switch(FairyPosition.Front);
        SetText(title + "\\n\\n" + message.Trim());

        FadeTips.gameObject.SetActive(true);

        PlaySoundInOrder();
    }

    public void CloseTips()
    {
        FadeTips.gameObject.SetActive(false);
        Back();
    }

    public void OpenTipsRandom()
    {
        var tips = new List<string>();
        // Missing or empty keys from TIPS0000 to TIPS0099 are skipped, so gaps in the numbering
        // are allowed.
        for (int i = 0; i < tips_max_no; i++)
        {
            var tip = StringManager.GetString("Tips:TIPS" + i.ToString("D4"));
            if (tip != null && tip != string.Empty)
            {
                tips.Add(tip);
            }
        }

        if (tips.Count > 0)
        {
            var tip = tips[UnityEngine.Random.Range(0, tips.Count)];
            // A tip is split at its first colon, so "A:B:C" gives title A and body "B:C". A tip
            // without a colon opens nothing.
            var cpos = tip.IndexOf(':');
            if (cpos == -1)
            {
                return;
            }
            var title = tip.Substring(0, cpos);
            var message = tip.Substring(cpos + 1);
            OpenTips(title, message);
        }
    }

    public void OpenTipsRandombyGroup(string prefix)
    {
        var tips = new List<string>();
        // Numbering starts at 0001 and stops at the first missing key, so a group must be numbered
        // without gaps.
        for (int i = 1; i < tips_max_no; i++)
        {
            var tip = StringManager.GetString(prefix + i.ToString("D4"));
            if (tip != null && tip != string.Empty)
            {
                tips.Add(tip);
            }
            else
            {
                break;
            }
        }

        var title = string.Empty;
        var message = string.Empty;

        if (tips.Count > 0)
        {
            // Random.Range with ints excludes the max, so every tip in the group can be picked.
            var tip = tips[UnityEngine.Random.Range(0, tips.Count)];
            var cpos = tip.IndexOf(':');
            // Without a colon the tip still opens, with an empty title and an empty body.
            if (cpos > -1)
            {
                title = tip.Substring(0, cpos);
                message = tip.Substring(cpos + 1);
            };

            OpenTips(title, message);
        }
    }

    // フェアリの声をランダムで鳴らす
    public void PlaySoundRandomly()
    {
        SoundManager.PlaySE(randomSounds[UnityEngine.Random.Range(0, randomSounds.Count)]);
    }

    // フェアリの声を順番に鳴らす
    public void PlaySoundInOrder()
    {
        if (idxForSound >= inOrderSounds.Count)
        {
            idxForSound = 0;
        }

        SoundManager.PlaySE(inOrderSounds[idxForSound]);

        idxForSound++;
    }
}
