/*
 * Shows the kill-bonus overlay. Each Display call fades out the previous bonus effect and spawns
 * one chosen by kill type and chain count under this object. It also sets a new target multiplier,
 * which Update counts toward on the label in steps of 5. The first Display after start or Clear
 * fades the label in and starts the count at 100; later calls keep counting from the value already
 * shown. Clear fades the current effect and the label out and marks the overlay hidden.
 */
using System;
using UnityEngine;
using UniRx;
using RogueLib.PLAYER;

public class KillBonusManager : MonoSingleton<KillBonusManager> {

    public UILabel LabelRate;

    public Animation KillBonusFlash;

    public Animation BeltFire;

    private GameObject bonusEffect;

    /// <summary>
    /// The target multiplier set by Display; 0 until the first Display call, and Update does
    /// nothing while it stays 0.
    /// </summary>
    private float rateNum;

    private float curRateNum;

    public bool IsDisplayed {
        get;
        private set;
    }

	void Start() {
        IsDisplayed = false;
        LabelRate.alpha = 0f;
    }

    void Update() {

        if (rateNum == 0f) {
            return;
        }

        if (curRateNum != rateNum) {
            // Example: with a target of 130 and a shown value of 100, the label reads ×105, ×110 …
            // ×130 over six frames. If the target is lower than the shown value, Math.Min jumps
            // straight to it.
            curRateNum = Math.Min(rateNum, curRateNum + 5f);
            LabelRate.text = "×" + curRateNum;
        }

    }


    public void Display(DATA.KILLTYPE killtype, int chain, int rate) {

        // The old effect floats up and fades over 2 seconds before it is destroyed. The field is
        // cleared now, and the new effect's callback sets it again.
        if (bonusEffect != null) {
            TweenPosition.Begin(bonusEffect, 0.3f, new Vector3(0f, 80f));
            TweenAlpha.Begin(bonusEffect, 2f, 0f);
            Destroy(bonusEffect, 2f);
            bonusEffect = null;
        }

        this.rateNum = rate;

        if (!IsDisplayed) {
            IsDisplayed = true;
            curRateNum = 100;

            TweenAlpha.Begin(LabelRate.gameObject, 1f, 1f);

            LabelRate.GetComponent<Animation>().Play();
        } else {
            LabelRate.GetComponent<Animation>().Play();
        }
        KillBonusFlash.Play();
        
        if (BeltFire != null) {
            BeltFire.GetComponent<Animation>().Play();
        }

        if (killtype == DATA.KILLTYPE.CHAIN) {

            // The chain count used in the prefab name is capped at 5: a chain of 7 loads
            // "KillBonus(5CHAIN)", while the LabelNum text still reads 7.
            int t = Math.Min(chain, 5);

            GameEffectCreator.instance.CreateEffectOnParent(
                    "KillBonus(" + t + "CHAIN)",
                    gameObject,
                    Vector3.one,
                    (effect) => {
                        bonusEffect = effect;
                        var ctn = bonusEffect.transform.FindChild("Container").transform.FindChild("LabelNum");
                        if (ctn != null) {
                            ctn.GetComponent<UILabel>().text = "" + chain;
                        }
                    });
        } else {
            GameEffectCreator.instance.CreateEffectOnParent(
                    "KillBonus(" + killtype + ")",
                    gameObject,
                    Vector3.one,
                    (effect) => {
                        bonusEffect = effect;
                    });

        }

        // Example: chain 0 plays "combo1", chain 3 plays "combo4", and any chain of 4 or more
        // plays "combo5".
        SoundManager.PlaySE("combo" + Math.Min(chain + 1, 5));
    }

    public void Clear() {

        // With no current effect, Clear returns early and leaves the label and IsDisplayed as they
        // are.
        if (bonusEffect == null) {
            return;
        }

        TweenAlpha.Begin(bonusEffect, 1f, 0);
        Destroy(bonusEffect, 1f);
        TweenAlpha.Begin(LabelRate.gameObject, 1f, 0);

        IsDisplayed = false;

    }
}
