/*
 * Drives one NGUI tile in a monster list. SetMonster copies a MonsterFang's stats into private
 * fields and sets up the icon, badges and labels, and then one SetParam method chooses which stat
 * the shared level label shows. Update turns a held press into opening the detail window. When a
 * tile has both a plus value and a limit-break count, Update also alternates their two badges on a
 * four-second cycle. Later calls such as SetSelected, SetCostOver, SetBusy or the limit-break
 * checks add marks or change whether the button is enabled. ClearMonster returns the tile to an
 * empty slot with Fang null, so Update skips its press and badge handling.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Master;
using RenriRia.CS;

public class MonsterButton : MonoBehaviour
{
    /// <summary>
    /// Seconds in the recovery countdown: 10 * 60 = 600.
    /// </summary>
    private const int life_recovery_time = 10 * 60;
    /// <summary>
    /// Stored in paramLevel when a fang is at or above its max level; SetParamLevel checks for it
    /// and then shows the max level highlighted instead of "Lv." text.
    /// </summary>
    private const int maxLevelNumber = 9999;
    public UISprite spriteMonster;
    public UISprite spriteMonsterCircle;
    public UISprite spriteMonsterBack;
    public UISprite spriteProtect;
    public UISprite spriteFang;
    public UISprite spriteMark;
    public UISprite spritePlus;
    public UISprite spriteEquip;
    public UISprite spritePVPEquip;
    public UISprite spriteAttribute;
    public UILabel labelLevel;
    public UILabel labelPlus;
    public UILabel labelSpecial;
    public UILabel labelToppaCount;

    /// <summary>
    /// Index given to SetMonster; OnClick passes it, with uid, to MonsterManager.OpenDetail.
    /// </summary>
    private int button_no;
    private long uid;
    private long deadAtSecond;
    private long lastDispRecoverTime;
    private bool isActive = true;
    /// <summary>
    /// Copied from fang.Protected in SetMonster; SetProtect reads it to enable or disable the
    /// button.
    /// </summary>
    private bool isProtect;
    private UIButton myButton;
    private int paramLevel = 1;
    private int paramCost;
    private int paramAttack;
    private int paramDefense;
    private int paramRarity;
    private int paramHp;
    private int paramGold;
    private int paramPlus;
    private int paramLimitBreak;
    /// <summary>
    /// Set in SetMonster when the fang has a limit-break count or plus values; Update blinks the
    /// two badges only while both are true.
    /// </summary>
    private bool is_limitbreak = false;
    private bool is_plus = false;
    private string paramWeaponAbility { set; get; }
    private string paramShieldAbility { set; get; }
    public MonsterFang Fang = null;
    /// <summary>
    /// Seconds the button has been held; reset on release and while the scroll view is dragging.
    /// </summary>
    private float pressTime = 0f;
    private UIScrollView _scrollView;
    /// <summary>
    /// Cleared once a long press opens the detail window, so holding longer does not open it again;
    /// set again on release.
    /// </summary>
    private bool isOpenDetail = true;
    /// <summary>
    /// True for display-only tiles: Update skips press handling, OnClick does nothing, and
    /// SetMonster leaves the object name as it is.
    /// </summary>
    private bool isNotButton = false;
    /// <summary>
    /// Set on a right mouse press and cleared by Update once diff passes 0.5 seconds, so it stays
    /// true for about half a second.
    /// </summary>
    private bool isRightClick = false;
    /// <summary>
    /// Seconds since the last registered right press; grows every frame.
    /// </summary>
    float diff = 0;

    // Use this for initialization
    void Start()
    {
        myButton = this.gameObject.GetComponent<UIButton>();
        // Needs a UIDragScrollView on the same object; its scroll view lets Update cancel a long
        // press while the list is dragged.
        _scrollView = gameObject.GetComponent<UIDragScrollView>().scrollView;

        pressTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {

        // A new right press counts only when none is pending, so repeated presses do not restart
        // the half-second window.
        if (Input.GetMouseButtonDown(1) && isRightClick == false)
        {
            isRightClick = true;
            diff = 0;
        }
        diff += Time.deltaTime;

        if (diff > 0.5f && isRightClick)
        {
            isRightClick = false;
        }

        // The right-click tracking above runs even on empty or display-only tiles; the press and
        // badge logic below needs a fang and a real button.
        if (Fang == null)
        {

            return;
        }
        if (isNotButton)
        {
            return;
        }

        // Dragging resets the hold timer, so scrolling with a finger held down never counts as a
        // long press.
        if (_scrollView != null && _scrollView.isDragging)
        {
            pressTime = 0f;
        }

        if (myButton.state == UIButtonColor.State.Pressed)
        {

            if (isOpenDetail)
            {

                pressTime += Time.deltaTime;
                // After more than 0.36 s held, the detail window opens for Fang, in the normal
                // layout when the monster manager is in list mode and in the evolution layout
                // otherwise.
                if (pressTime > 0.36f)
                {
                    if (HomeManager.instance._monsterManager.IsListMode())
                        HomeManager.instance._monsterManager._detailManager.Open(Fang, (int)MonsterDetailManager.WindowType.NORMAL, false);
                    else
                        HomeManager.instance._monsterManager._detailManager.Open(Fang, (int)MonsterDetailManager.WindowType.EVOLUTION, false);
                    isOpenDetail = false;
                }
            }
        }
        else
        {
            pressTime = 0;
            isOpenDetail = true;
        }
        // Both badges share one spot, so they alternate by the clock. Seconds 0–1 of every four
        // show the plus badge and seconds 2–3 the limit-break badge, each fading in over the first
        // half of its first second and out over the second half of its last second.
        if (is_plus && is_limitbreak)
        {
            int t = DateTime.Now.Second % 4;
            int ms = DateTime.Now.Millisecond;
            bool num = DateTime.Now.Second % 4 < 2;
            if (num == true)
            {
                labelPlus.transform.parent.gameObject.SetActive(num);
                labelToppaCount.transform.parent.gameObject.SetActive(!num);
                // Here t is 0 or 1. For example, t = 0 and ms = 250 gives alpha 0.5, and t = 1 and
                // ms = 750 gives (1000 − 750) / 500 = 0.5; ms of exactly 500 falls through to full
                // alpha.
                if (t < 1 && ms < 500)
                {

                    labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = ms/500f;
                }
                else if (t > 0 && ms > 500)
                {
                    labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha =(1000-ms)/500f;
                }
                else
                {
                    labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
                }

            }
            else if (num == false)
            {
                labelPlus.transform.parent.gameObject.SetActive(num);
                labelToppaCount.transform.parent.gameObject.SetActive(!num);
                // Here t is 2 or 3, so the fade-in covers the first half of second 2 and the
                // fade-out the second half of second 3.
                if (t < 3 && ms < 500)
                {
                    labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = ms / 500f;
                }
                else if (t > 2 && ms > 500)
                {
                    labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = (1000 - ms) / 500f;
                }
                else
                {
                    labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
                }

            }
        }
    }

    public void SetMonster(int no, MonsterFang fang, bool notButton = false, bool isNew = false)
    {
        Fang = fang;
        spriteMonster.gameObject.SetActive(true);
        spriteMonsterCircle.gameObject.SetActive(false);
        labelLevel.gameObject.SetActive(true);
        isActive = true;
        isNotButton = notButton;
        // Display-only tiles keep their object name; others get a zero-padded one, e.g. no = 42
        // gives "monster00042".
        if (!notButton)
        {
            this.gameObject.name = "monster" + no.ToString("D5");
        }
        button_no = no;
        uid = fang.Id;
        isProtect = fang.Protected;
        string iconName = "fang_icon_" + fang.CardId;
        UIAtlas atlas = FangIconManager.Instance.GetAtlas(iconName);
        // If no atlas holds the icon, the previous sprite and button sprite stay as they were.
        if (atlas != null)
        {
            spriteMonster.atlas = atlas;
            spriteMonster.spriteName = iconName;
            this.gameObject.GetComponent<UIButton>().normalSprite = iconName;
        }
        spriteProtect.gameObject.SetActive(isProtect);
        spriteMark.gameObject.SetActive(false);
        spriteEquip.gameObject.SetActive(false);
        if (spriteAttribute != null)
        {
            spriteAttribute.gameObject.SetActive(false);
        }
        paramLevel = fang.Level;
        // Any level at or past MaxLevel is replaced by maxLevelNumber, so the stored value is no
        // longer the real level; SetParamLevel reads Fang.MaxLevel instead.
        if (fang.Level >= fang.MaxLevel)
        {
            paramLevel = maxLevelNumber;
        }
        paramCost = fang.Cost;
        paramAttack = fang.Attack;
        paramDefense = fang.Defense;
        paramRarity = fang.Rarity;
        paramHp = fang.Hp;
        paramGold = fang.Gold;
        // The plus total is the sum of the three plus stats, e.g. 3 + 5 + 2 gives 10; any positive
        // total shows the "+" badge.
        paramPlus = fang.PlusHp + fang.PlusAttack + fang.PlusDefense;
        paramLimitBreak = fang.LimitBreakCount;
        paramWeaponAbility = AbilityTemplate.Dict[fang.Template.WeaponAbilityId].ShortName;
        paramShieldAbility = AbilityTemplate.Dict[fang.Template.ShieldAbilityId].ShortName;
        spriteMonsterBack.spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, paramRarity);
        // spriteFang follows fang.Unopen; OnClick hides it on click.
        spriteFang.gameObject.SetActive(fang.Unopen);
        spritePlus.gameObject.SetActive(true);
        spritePlus.gameObject.GetComponent<UISprite>().spriteName = "fang_icon_rare_" + paramRarity;
        
        if (paramPlus > 0)
        {
            labelPlus.text = "+"+ paramPlus;
            labelPlus.transform.parent.gameObject.SetActive(true);
            labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
            is_plus = true;
        }
        else
        {
            labelPlus.transform.parent.gameObject.SetActive(false);
            is_plus = false;
        }

        if (paramLimitBreak > 0)
        {
            labelToppaCount.text = string.Empty + paramLimitBreak;
            labelToppaCount.transform.parent.gameObject.SetActive(true);
            // When both badges apply on a real button, the limit-break badge starts transparent so
            // Update's cycle can reveal it. Display-only tiles get no cycle, so theirs stays
            // opaque.
            if (is_plus && !notButton)
            {
                labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 0;
            }
            else
            {
                labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
            }
            is_limitbreak = true;

        }
        else
        {
            labelToppaCount.transform.parent.gameObject.SetActive(false);
            is_limitbreak = false;
        }

        // Display-only tiles drop the level text, rarity icon and plus badge, overriding what was
        // set above, and show spriteFang only when isNew is set.
        if (notButton)
        {
            labelLevel.text = string.Empty;
            spritePlus.gameObject.SetActive(false);
            spriteFang.gameObject.SetActive(isNew);
            labelPlus.transform.parent.gameObject.SetActive(false);
        }

        // 特殊確率UP
        if (labelSpecial != null)
        {
            // Cleared first, so a reused tile does not keep the label of an earlier fang.
            labelSpecial.text = string.Empty;
            if (!string.IsNullOrEmpty(fang.SpecialLabel))
            {
                labelSpecial.text = fang.SpecialLabel;
                labelSpecial.fontSize = 28;
                labelSpecial.gameObject.GetComponent<TweenAlpha>().enabled = true;
                labelSpecial.gameObject.GetComponent<TweenPosition>().enabled = false;
                labelSpecial.color = new Color(1, 1, 1);
                labelSpecial.overflowMethod = UILabel.Overflow.ShrinkContent;
            }
        }
    }

    /// <summary>
    /// Marks the tile when any ability in base_anim has the id of this fang's weapon or shield
    /// ability. It replaces SetMonster's label with a larger green localized text and swaps the
    /// alpha tween for the position tween. It reads Fang, so SetMonster must run first; a null Fang
    /// or template leaves the label unchanged.
    /// </summary>
    public void SetAbilityUpMark(Armament base_anim)
    {
        bool flg = false;
        foreach (Ability ab in base_anim.Abilities)
        {
            if (Fang != null && Fang.Template != null)
            {
                if (ab.AbilityId == Fang.Template.WeaponAbilityId || ab.AbilityId == Fang.Template.ShieldAbilityId)
                {
                    flg = true;
                    break;
                }
            }
        }

        if (flg && labelSpecial != null)
        {
            Debug.Log("SetAbilityUpMark");
            labelSpecial.text = StringManager.T("System:PROB_UP");
            labelSpecial.fontSize = 32;
            labelSpecial.gameObject.GetComponent<TweenAlpha>().enabled = false;
            labelSpecial.gameObject.GetComponent<TweenPosition>().enabled = true;
            labelSpecial.color = new Color(0, 1, 0);
            labelSpecial.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
    }

    /// <summary>
    /// Writes labelLevel, as every SetParam method below does, so the last one called decides what
    /// the tile shows. A maxed fang shows its MaxLevel inside NGUI color tags; otherwise the text
    /// is, e.g., "Lv.35".
    /// </summary>
    public void SetParamLevel()
    {
        if (paramLevel == maxLevelNumber)
        {
            labelLevel.text = "[FFE600]" + Fang.MaxLevel + "[FFFFFF]";
        }
        else
        {
            labelLevel.text = "Lv." + paramLevel;
        }
    }

    public void SetParamCost()
    {
        labelLevel.text = string.Empty + paramCost;
    }

    public void SetParamAttack()
    {
        labelLevel.text = string.Empty + paramAttack;
    }

    public void SetParamDefense()
    {
        labelLevel.text = string.Empty + paramDefense;
    }

    public void SetParamRarity()
    {
        labelLevel.text = string.Empty + paramRarity;
    }

    public void SetParamHp()
    {
        labelLevel.text = string.Empty + paramHp;
    }

    public void SetParamPlus()
    {
        labelLevel.text = string.Empty + paramPlus;
    }

    public void SetParamGold()
    {
        labelLevel.text = string.Empty + paramGold;
    }
    public void SetParamLimitBreak()
    {
        labelLevel.text = string.Empty + paramLimitBreak;
    }
    public void SetParamWeaponAblity()
    {
        labelLevel.text = string.Empty + paramWeaponAbility;
    }
    public void SetParamShieldAbility()
    {
        labelLevel.text = string.Empty + paramShieldAbility;
    }

    /// <summary>
    /// Shows the empty-slot circle, hides every badge and resets both badge alphas to 1 so a later
    /// SetMonster starts from full opacity. With isActive false OnClick ignores clicks, and with
    /// Fang null Update skips press and badge handling.
    /// </summary>
    public void ClearMonster()
    {
        isActive = false;
        spriteMonster.gameObject.SetActive(false);
        spriteMonsterCircle.gameObject.SetActive(true);
        spriteFang.gameObject.SetActive(false);
        spriteProtect.gameObject.SetActive(false);
        spriteMark.gameObject.SetActive(false);
        labelLevel.gameObject.SetActive(false);
        spritePlus.gameObject.SetActive(false);
        spriteEquip.gameObject.SetActive(false);
        spritePVPEquip.gameObject.SetActive(false);
        spriteAttribute.gameObject.SetActive(false);
        labelPlus.transform.parent.gameObject.SetActive(false);
        labelSpecial.text = string.Empty;
        labelToppaCount.transform.parent.gameObject.SetActive(false);
        labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
        labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1;
        Fang = null;
    }

    void OnClick()
    {
        if (!isNotButton && isActive)
        {
            // Climbs three parents to reach the MonsterManager, so the tile must sit exactly three
            // levels below it; a click also hides the unopened marker.
            transform.parent.parent.transform.parent.gameObject.GetComponent<MonsterManager>().OpenDetail(button_no, uid);
            spriteFang.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// mark_no is zero-based, so mark_no 0 selects sprite "select_mark1"; selectable decides
    /// whether the button stays clickable while marked.
    /// </summary>
    public void SetSelected(int mark_no, bool selectable = true)
    {
        spriteMark.spriteName = "select_mark" + (mark_no + 1);
        spriteMark.MakePixelPerfect();
        spriteMark.gameObject.SetActive(true);
        if (selectable)
        {
            SetEnable();
        }
        else
        {
            SetDisable();
        }
    }

    /// <summary>
    /// Enables the button whatever earlier call disabled it, such as cost-over or protection.
    /// </summary>
    public void UnsetSelected()
    {
        spriteMark.gameObject.SetActive(false);
        SetEnable();
    }

    public void SetDisable()
    {
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
    }

    public void SetEnable()
    {
        this.gameObject.GetComponent<UIButton>().isEnabled = true;
    }

    /// <summary>
    /// 再生時間の文字列作成
    /// 以前は1分単位だったが、1秒以下の誤差が生じるので
    /// 秒まで算出した時間から計算する
    /// </summary>
    /// <returns></returns>
    private string make_recovery_text()
    {
        // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; for example, 120 s
        // after deadAtSecond the remaining time is 600 − 120 = 480.
        long now_second = (DateTime.Now.Ticks / 10000000);
        lastDispRecoverTime = life_recovery_time - (now_second - deadAtSecond);
        return StringManager.T("System:REST_SECOND", lastDispRecoverTime);
    }

    /// <summary>
    /// MonsterButtonManager.SetCostLimit calls this when the stored cost of the column exceeds the
    /// limit.
    /// </summary>
    public void SetCostOver()
    {
        spriteMark.spriteName = "icon_costover";
        spriteMark.MakePixelPerfect();
        spriteMark.gameObject.SetActive(true);
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
    }

    /// <summary>
    /// SetBusy disables the button and shows the equip icon, SetBusyPVP only shows the equip icon,
    /// and SetPVPBusy disables the button and shows the PvP equip icon.
    /// </summary>
    public void SetBusy()
    {
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
        spriteEquip.gameObject.SetActive(true);
    }

    public void SetBusyPVP()
    {
        spriteEquip.gameObject.SetActive(true);
    }

    public void SetPVPBusy()
    {
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
        spritePVPEquip.gameObject.SetActive(true);
    }

    /// <summary>
    /// is_main picks the main or the base mark icon; either way the button is disabled.
    /// </summary>
    public void SetBaseMonster(bool is_main = false)
    {
        if (is_main)
        {
            spriteMark.spriteName = "icon_main";
        }
        else
        {
            spriteMark.spriteName = "icon_base";
        }
        spriteMark.MakePixelPerfect();
        spriteMark.gameObject.SetActive(true);
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
    }

    public void SetProtect()
    {
        if (isProtect)
        {
            this.gameObject.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            this.gameObject.GetComponent<UIButton>().isEnabled = true;
        }
    }

    public void SetEquip()
    {
        spriteEquip.gameObject.SetActive(true);
    }

    public void SetPVPEquip()
    {
        spritePVPEquip.gameObject.SetActive(true);
    }

    public void SetAttribute()
    {
        // Takes the first PvP attribute whose Id contains "type" and builds the sprite name from
        // "fang_icon_" plus that Id; with no match the attribute icon stays as SetMonster left it.
        if (Fang != null && Fang.PvpAttributes != null)
        {
            IList<PvpAttribute> model = Fang.PvpAttributes;
            foreach (PvpAttribute pvpAttribute in model)
            {
                if (pvpAttribute.Id.Contains("type"))
                {
                    string iconName = "fang_icon_" + pvpAttribute.Id;
                    spriteAttribute.atlas = FangIconManager.Instance.GetAtlas(iconName);
                    spriteAttribute.spriteName = iconName;
                    spriteAttribute.MakePixelPerfect();
                    spriteAttribute.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Can only disable: a button that an earlier call disabled stays disabled, otherwise it
    /// follows Fang.LimitBreakReady.
    /// </summary>
    public void SetLimitBreakAvailable()
    {
        if (!this.gameObject.GetComponent<UIButton>().isEnabled) return;
        if (Fang != null)
        {
            this.gameObject.GetComponent<UIButton>().isEnabled = Fang.LimitBreakReady;
        }
    }

    /// <summary>
    /// Unlike the checks around it, this overwrites the enabled state, allowing the tile only when
    /// target_fang accepts Fang as a partner and Fang is not protected.
    /// </summary>
    public void SetLimitBreakFeeds(MonsterFang target_fang)
    {
        if (Fang != null)
        {
            this.gameObject.GetComponent<UIButton>().isEnabled = target_fang.IsPartner(Fang) && !Fang.Protected;
        }
    }


    /// <summary>
    /// Also only narrows: an enabled button stays enabled only when Fang.LimitBreakItem is 0.
    /// </summary>
    public void SetLimitBreakItem()
    {
        if (!this.gameObject.GetComponent<UIButton>().isEnabled) return;
        if (Fang != null)
        {
            this.gameObject.GetComponent<UIButton>().isEnabled = (Fang.LimitBreakItem == 0);
        }
    }
}
