/*
 * Shows one emerald purchase option. SetData scales the paid and free amounts by timetable rates,
 * fills the total and bonus labels and their shadows, and picks the price sprite. Clicks report
 * the stored button type through OnClickButton, so SetData must run first, and hovering fades the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RenriRia.CS;
using DG.Tweening;

public class ShopEmeraldButton : MonoBehaviour {
    public UISprite PriceSprite;


    public UISprite BonusSprite;
    public UILabel BonusEmeraldPaidLabel;
    public UILabel BonusEmeraldPaidLabelShadow;
    public UILabel BonusEmeraldFreeLabel;
    public UILabel BonusEmeraldFreeLabelShadow;

    public UIWidget Panel;
    public UIButton Button;
    public UILabel CostLabel;
    public UILabel CostLabelShadow;
    public Action<EmeraldButtonType> OnClickButton;
    public Dictionary<EmeraldButtonType, string> priceMap = new Dictionary<EmeraldButtonType, string>(){{EmeraldButtonType.Emerald1, "dollar_01"},
            {EmeraldButtonType.Emerald6, "dollar_05"}, {EmeraldButtonType.Emerald15, "dollar_10"}, {EmeraldButtonType.Emerald35, "dollar_20"},
            {EmeraldButtonType.Emerald60, "dollar_30"}, {EmeraldButtonType.Emerald100, "dollar_40"}};
    public Dictionary<EmeraldButtonType, int> EmeraldFree = new Dictionary<EmeraldButtonType, int>(){{EmeraldButtonType.Emerald1, 0},
            {EmeraldButtonType.Emerald6, 1}, {EmeraldButtonType.Emerald15, 5}, {EmeraldButtonType.Emerald35, 15},
            {EmeraldButtonType.Emerald60, 30}, {EmeraldButtonType.Emerald100, 60}};
    public Dictionary<EmeraldButtonType, int> EmeraldPaid = new Dictionary<EmeraldButtonType, int>() {{EmeraldButtonType.Emerald1, 1},
            {EmeraldButtonType.Emerald6, 5}, {EmeraldButtonType.Emerald15, 10}, {EmeraldButtonType.Emerald35, 20},
            {EmeraldButtonType.Emerald60, 30}, {EmeraldButtonType.Emerald100, 40}};
    private EmeraldButtonType buttonType;
    Tween tween;
    public void OnEnable() {
        if (Language.IsEnglish) {
            BonusSprite.spriteName = "bonus_empty";
        }
        else {
            BonusSprite.spriteName = "bonus_jp_empty";
        }
    }
    public void SetData(EmeraldButtonType type) {
        buttonType = type;
        // Each base amount is multiplied by a timetable rate, which defaults to 1, and rounded up.
        // For Emerald15 at a free rate of 1.5, the free 5 becomes 8, and with the paid 10 the cost
        // label shows 18.
        int free = Mathf.CeilToInt(EmeraldFree[type] * Singleton<UserData>.Instance.GetTimeTableContent<float>("shop_free_emerald_rate", 1));  
        int paid = Mathf.CeilToInt(EmeraldPaid[type] * Singleton<UserData>.Instance.GetTimeTableContent<float>("shop_paid_emerald_rate", 1));  
        PriceSprite.spriteName = priceMap[type];
        CostLabel.text = (free + paid).ToString();
        // The bonus badge shows only when some free emeralds are given, so Emerald1 at its free
        // base of 0 shows none.
        BonusSprite.gameObject.SetActive(free > 0); 
        BonusEmeraldPaidLabel.text = paid.ToString();
        BonusEmeraldFreeLabel.text = free.ToString();
        CostLabelShadow.text = CostLabel.text;
        BonusEmeraldPaidLabelShadow.text = BonusEmeraldPaidLabel.text;
        BonusEmeraldFreeLabelShadow.text = BonusEmeraldFreeLabel.text;
    }
 
    public void OnHover(bool isOver) {
        // Any running fade is killed first, so quick hovers don't overlap; the alpha moves to 0.5
        // over 0.3 seconds on hover and back to 1 when the pointer leaves.
        if (tween != null) {
            tween.Kill(false);
        }
        tween = DOTween.To(()=>Panel.alpha, (float x)=>Panel.alpha = x, isOver ? 0.5f : 1.0f, 0.3f);
    }
  
    public void OnClick() {
        if (OnClickButton != null) {
            OnClickButton(buttonType);
        }
    }
}
