/*
 * Plays the login-bonus presentation as a chain of popups run as coroutines. Setup walks the
 * server results in a fixed order: event sheets (ids not starting with beginner, premium or
 * normal), then each daily bonus, then premium sheets, then normal and beginner sheets. It waits
 * for each popup to finish before starting the next. Each popup locks the screen, rebuilds a grid
 * by cloning that grid's first child, fills in the fairy's messages and reward, then unlocks the
 * screen. It then polls until Next clears the shared WaitForClick flag and fades out. Setup then
 * restores the fairy, hides itself and forces a user refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Master;
using RenriRia.CS;
using UnityEngine;

public class LoginBonusManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake. Each popup tweens its alpha up to 1 on entry and down to 0.01 on exit.
    /// </summary>
    private UIPanel Panel;

    public GameObject NormalPanel;

    public GameObject SpecialPanel;

    public UIGrid NormalGrid;

    public UIGrid SpecialGrid;

    public UIButton NormalButton;

    public UIButton SpecialButton;

    public UILabel NormalTitle;

    public UILabel NormalTitleShadow;

    public UILabel SpecialTitle;

    public UILabel SpecialTitleShadow;

    public GameObject SpecialDateContainer;

    public UILabel SpecialTitleDate;

    public UITexture SpecialBanner;

    /// <summary>
    /// Each popup sets this true before it waits, and only Next clears it. All three popup
    /// coroutines share this one flag, which works because Setup runs them one at a time.
    /// </summary>
    private bool WaitForClick;

    public void Awake()
    {
        Panel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// Must be run with StartCoroutine. If both arrays are empty, only the setup and teardown steps
    /// run. Each sheet id must be a key of LoginSheet.Dict, or the lookup throws.
    /// </summary>
    public IEnumerator Setup(LoginBonusResult.LoginSheetElement[] sheets, LoginBonusResult.BonusElement[] bonuses)
    {
        // Stays true until every popup has been dismissed and is reset at the end of this method.
        MonoSingleton<HomeManager>.instance.is_disp_login_bonus = true;
        NormalPanel.SetActive(false);
        SpecialPanel.SetActive(false);
        base.gameObject.SetActive(true);
        // Starts fully transparent, so the first popup's tween fades in from 0.
        Panel.alpha = 0f;
        MonoSingleton<HomeManager>.instance.fairyManager.Switch(FairyPosition.Front, false);
        LoginBonusResult.LoginSheetElement[] array = sheets;
        foreach (LoginBonusResult.LoginSheetElement sheet in array)
        {
            // A sheet whose id matches none of the three prefixes is treated as an event sheet and
            // shown first, under the event title.
            if (!sheet.SheetId.StartsWith("beginner") && !sheet.SheetId.StartsWith("premium") && !sheet.SheetId.StartsWith("normal"))
            {
                LoginSheet sheetData = LoginSheet.Dict[sheet.SheetId];
                yield return StartCoroutine(PlaySpecialSheet(sheetData, sheet, StringManager.T("System:LOGIN_BONUS_TITLE_EVENT")));
            }
        }
        LoginBonusResult.BonusElement[] array2 = bonuses;
        foreach (LoginBonusResult.BonusElement bonus in array2)
        {
            // Yielding the nested coroutine suspends Setup until that popup has been dismissed and
            // its fade-out wait has passed.
            yield return StartCoroutine(PlayDailyBonus(bonus));
        }
        LoginBonusResult.LoginSheetElement[] array3 = sheets;
        foreach (LoginBonusResult.LoginSheetElement sheet in array3)
        {
            if (sheet.SheetId.StartsWith("premium"))
            {
                LoginSheet sheetData2 = LoginSheet.Dict[sheet.SheetId];
                yield return StartCoroutine(PlaySpecialSheet(sheetData2, sheet, StringManager.T("System:LOGIN_BONUS_TITLE_PREMIUM")));
            }
        }
        LoginBonusResult.LoginSheetElement[] array4 = sheets;
        foreach (LoginBonusResult.LoginSheetElement sheet in array4)
        {
            // Normal and beginner sheets share the normal panel and are shown last, in their array
            // order.
            if (sheet.SheetId.StartsWith("normal") || sheet.SheetId.StartsWith("beginner"))
            {
                LoginSheet sheetData3 = LoginSheet.Dict[sheet.SheetId];
                yield return StartCoroutine(PlayNormalSheet(sheetData3, sheet));
            }
        }
        MonoSingleton<HomeManager>.instance.fairyManager.Back();
        base.gameObject.SetActive(false);
        MonoSingleton<HomeManager>.instance.is_disp_login_bonus = false;
        // Runs only after the last popup has closed.
        MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
    }

    /// <summary>
    /// Shows one daily bonus on the special panel with the bonus name as its title. Every grid
    /// child except the template is destroyed and no cells are added, so only the optional banner
    /// and the fairy's reward are shown.
    /// </summary>
    private IEnumerator PlayDailyBonus(LoginBonusResult.BonusElement bonus)
    {
        // The screen stays locked through the fade-in and the 0.5 s delay. It is unlocked only
        // when the button appears.
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        SpecialButton.gameObject.SetActive(false);
        SpecialPanel.SetActive(true);
        SpecialBanner.gameObject.SetActive(false);
        SpecialDateContainer.gameObject.SetActive(false);
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 1f, 0.3f);
        // Counts down to 1, not 0, so child 0 survives for the sheet popups to clone.
        // DestroyImmediate makes childCount drop at once.
        for (int k = SpecialGrid.transform.childCount - 1; k > 0; k--)
        {
            UnityEngine.Object.DestroyImmediate(SpecialGrid.transform.GetChild(k).gameObject);
        }
        SpecialTitle.text = bonus.Name;
        SpecialTitleShadow.text = bonus.Name;
        // A fixed height is used because this popup adds no grid rows.
        SpecialGrid.transform.GetComponent<UISprite>().height = 250;
        // Raised before the button appears. Only Next lowers it.
        WaitForClick = true;
        if (!string.IsNullOrEmpty(bonus.BannerUrl))
        {
            // The download runs on HomeManager, not on this object. Its callback reveals and
            // resizes the banner when loading ends, and the popup does not wait for it.
            MonoSingleton<HomeManager>.Instance.StartCoroutine(DfangUtil.LoadHttpImage(bonus.BannerUrl, SpecialBanner, true, delegate
            {
                SpecialBanner.name = "BonusBanner" + bonus.AtlasName;
                SpecialBanner.gameObject.SetActive(true);
                SpecialBanner.MakePixelPerfect();
            }));
        }
        // If the action has no display info, no fairy text or reward is set for this bonus.
        PresentAction.DisplayInfo dinfo = bonus.Action.GetDisplayInfo();
        if (dinfo != null)
        {
            List<string> messages = new List<string>();
            // Builds two fairy lines from the keys LOGIN_BONUS0 and LOGIN_BONUS1. The next-reward
            // placeholder is blanked because this popup has no next item to name.
            for (int i = 0; i < 2; i++)
            {
                string msg = StringManager.T("Fairy:LOGIN_BONUS" + i);
                msg = msg.Replace("%%%today_reward%%%", dinfo.itemName);
                msg = msg.Replace("%%%next_reward%%%", string.Empty);
                messages.Add(StringManager.CleanupTags(msg));
            }
            MonoSingleton<HomeManager>.instance.fairyManager.SetText(messages.ToArray());
            // GetNumReward prints counts of 1 or less as "1", so a num of 0 shows "x1".
            MonoSingleton<HomeManager>.instance.fairyManager.SetReward(dinfo.atlas, dinfo.spriteName, "x" + GetNumReward(dinfo.num));
        }
        yield return new WaitForSeconds(0.5f);
        SpecialButton.gameObject.SetActive(true);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        // Polls once per frame until Next is called.
        while (WaitForClick)
        {
            yield return null;
        }
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        MonoSingleton<HomeManager>.instance.fairyManager.ClearText();
        MonoSingleton<HomeManager>.instance.fairyManager.ClearReward();
        SpecialPanel.SetActive(false);
        SpecialButton.gameObject.SetActive(false);
        // Fades to 0.01 rather than 0. The next popup's tween reads the current alpha, so its
        // fade-in starts from this value.
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 0.01f, 0.3f);
        // The 0.5 s wait outlasts the 0.3 s fade, so the fade finishes before the next popup
        // starts.
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
    }

    /// <summary>
    /// Shows a multi-day sheet on the special panel under the given title. Each bonus with display
    /// info gets one cell cloned from grid child 0. Days before sheetElem.Num get the done seal,
    /// and day sheetElem.Num gets the animated seal and the date range.
    /// </summary>
    private IEnumerator PlaySpecialSheet(LoginSheet sheet, LoginBonusResult.LoginSheetElement sheetElem, string title)
    {
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        SpecialButton.gameObject.SetActive(false);
        SpecialPanel.SetActive(true);
        SpecialBanner.gameObject.SetActive(false);
        SpecialDateContainer.gameObject.SetActive(false);
        // Child 0 is the template. The deletion loop below keeps it, and every cell is cloned from
        // it.
        Transform prefab = SpecialGrid.transform.GetChild(0);
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 1f, 0.3f);
        for (int i = SpecialGrid.transform.childCount - 1; i > 0; i--)
        {
            UnityEngine.Object.DestroyImmediate(SpecialGrid.transform.GetChild(i).gameObject);
        }
        SpecialTitle.text = title;
        SpecialTitleShadow.text = title;
        // For more than 20 bonuses, NormalGrid cells become 110 square with six per line;
        // otherwise they are 120 square with five per line.
        if (sheet.Bonuses.Count > 20)
        {
            NormalGrid.cellWidth = 110f;
            NormalGrid.cellHeight = 110f;
            NormalGrid.maxPerLine = 6;
        }
        else
        {
            NormalGrid.cellWidth = 120f;
            NormalGrid.cellHeight = 120f;
            NormalGrid.maxPerLine = 5;
        }
        string today_reward = string.Empty;
        string next_reward = string.Empty;
        // NextSheet.Num is used directly as a list index into the next sheet's Bonuses.
        // sheetElem.Num is instead compared with the one-based day counter below. An index out of
        // range throws.
        LoginSheet next_sheet = LoginSheet.Dict[sheetElem.NextSheet.SheetId];
        PresentAction.DisplayInfo next_dinfo = next_sheet.Bonuses[sheetElem.NextSheet.Num].Action.GetDisplayInfo();
        // A next sheet id that differs from this one selects the LOGIN_BONUS_NEW fairy lines
        // instead of LOGIN_BONUS.
        bool new_sheet = sheetElem.NextSheet.SheetId != sheetElem.SheetId;
        next_reward = next_dinfo != null ? next_dinfo.itemName : string.Empty;
        // One-based day counter. It advances only for bonuses that produce a cell, so skipped
        // bonuses take no day number.
        int index = 1;
        foreach (LoginBonus bonus in sheet.Bonuses)
        {
            PresentAction.DisplayInfo dinfo = bonus.Action.GetDisplayInfo();
            if (dinfo == null)
            {
                continue;
            }
            Transform go = UnityEngine.Object.Instantiate(prefab);
            go.SetParent(SpecialGrid.transform, false);
            UISprite sp_reward = go.transform.FindChild("Sprite(Reward)").gameObject.GetComponent<UISprite>();
            sp_reward.atlas = dinfo.atlas;
            sp_reward.spriteName = dinfo.spriteName;
            UILabel label_reward = go.transform.FindChild("Label(Reward)").gameObject.GetComponent<UILabel>();
            // Counts of 1 or less get no label here, while the normal sheet always fills the
            // label.
            if (dinfo.num > 1)
            {
                label_reward.text = "x" + GetNumReward(dinfo.num);
            }
            UILabel label_day = go.transform.FindChild("Label(Day)").gameObject.GetComponent<UILabel>();
            label_day.text = StringManager.T("System:DAY_COUNT", index);
            if (index < sheetElem.Num)
            {
                go.transform.FindChild("Sprite(SealDone)").gameObject.SetActive(true);
            }
            else if (index == sheetElem.Num)
            {
                go.transform.FindChild("Sprite(SealAnim)").gameObject.SetActive(true);
                today_reward = dinfo.itemName;
                MonoSingleton<HomeManager>.instance.fairyManager.SetReward(dinfo.atlas, dinfo.spriteName, "x" + GetNumReward(dinfo.num));
                // Today counts as day Num. For example, Num 3 on a 7-bonus sheet gives a range
                // from 2 days ago to 4 days ahead; the end uses Bonuses.Count, which includes
                // skipped bonuses.
                DateTime start_date = Singleton<UserData>.Instance.ServerNow.AddDays(1 - sheetElem.Num);
                DateTime end_date = Singleton<UserData>.Instance.ServerNow.AddDays(sheet.Bonuses.Count - sheetElem.Num);
                SpecialTitleDate.text = start_date.ToString(StringManager.T("System:LOGIN_BONUS_DATE_FORMAT")) + " ~ " + end_date.ToString(StringManager.T("System:LOGIN_BONUS_DATE_FORMAT"));
                SpecialDateContainer.gameObject.SetActive(true);
            }
            go.gameObject.SetActive(true);
            index++;
        }
        List<string> messages = new List<string>();
        for (int i = 0; i < 2; i++)
        {
            // The index i is appended to the key, giving LOGIN_BONUS0 and LOGIN_BONUS1 or their
            // NEW forms.
            string msg = StringManager.T("Fairy:" + (new_sheet ? "LOGIN_BONUS_NEW" : "LOGIN_BONUS") + i);
            msg = msg.Replace("%%%today_reward%%%", today_reward);
            msg = msg.Replace("%%%next_reward%%%", next_reward);
            messages.Add(StringManager.CleanupTags(msg));
        }
        MonoSingleton<HomeManager>.instance.fairyManager.SetText(messages.ToArray());
        // Integer division runs before the clamp. With 13 children (the template plus 12 cells),
        // (13-2)/6 is 1, so the height is (1+1)*110 = 220. Any count below 14 gives the minimum of
        // one row.
        int row = Mathf.FloorToInt(Mathf.Max(1, (SpecialGrid.transform.childCount - 2) / 6));
        SpecialGrid.transform.GetComponent<UISprite>().height = (row + 1) * 110;
        SpecialGrid.enabled = true;
        WaitForClick = true;
        // The button appears only after this delay, so it cannot be pressed during the fade-in.
        yield return new WaitForSeconds(0.5f);
        SpecialButton.gameObject.SetActive(true);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        while (WaitForClick)
        {
            yield return null;
        }
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        MonoSingleton<HomeManager>.instance.fairyManager.ClearText();
        MonoSingleton<HomeManager>.instance.fairyManager.ClearReward();
        SpecialPanel.SetActive(false);
        SpecialButton.gameObject.SetActive(false);
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 0.01f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
    }

    /// <summary>
    /// Follows the special-sheet flow on the normal panel, with a fixed title and no banner or date
    /// range. The reward count label is always filled.
    /// </summary>
    private IEnumerator PlayNormalSheet(LoginSheet sheet, LoginBonusResult.LoginSheetElement sheetElem)
    {
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        NormalButton.gameObject.SetActive(false);
        NormalPanel.SetActive(true);
        Transform prefab = NormalGrid.transform.GetChild(0);
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 1f, 0.3f);
        for (int i = NormalGrid.transform.childCount - 1; i > 0; i--)
        {
            UnityEngine.Object.DestroyImmediate(NormalGrid.transform.GetChild(i).gameObject);
        }
        NormalTitle.text = StringManager.T("System:LOGIN_BONUS_TITLE_NORMAL");
        NormalTitleShadow.text = StringManager.T("System:LOGIN_BONUS_TITLE_NORMAL");
        if (sheet.Bonuses.Count > 20)
        {
            NormalGrid.cellWidth = 110f;
            NormalGrid.cellHeight = 110f;
            NormalGrid.maxPerLine = 6;
        }
        else
        {
            NormalGrid.cellWidth = 120f;
            // The five-per-line layout here uses taller cells, 120 wide by 140 high.
            NormalGrid.cellHeight = 140f;
            NormalGrid.maxPerLine = 5;
        }
        string today_reward = string.Empty;
        string next_reward = string.Empty;
        LoginSheet next_sheet = LoginSheet.Dict[sheetElem.NextSheet.SheetId];
        PresentAction.DisplayInfo next_dinfo = next_sheet.Bonuses[sheetElem.NextSheet.Num].Action.GetDisplayInfo();
        bool new_sheet = sheetElem.NextSheet.SheetId != sheetElem.SheetId;
        next_reward = next_dinfo != null ? next_dinfo.itemName : string.Empty;
        int index = 1;
        foreach (LoginBonus bonus in sheet.Bonuses)
        {
            PresentAction.DisplayInfo dinfo = bonus.Action.GetDisplayInfo();
            if (dinfo == null)
            {
                continue;
            }
            Transform go = UnityEngine.Object.Instantiate(prefab);
            go.SetParent(NormalGrid.transform, false);
            UISprite sp_reward = go.transform.FindChild("Sprite(Reward)").gameObject.GetComponent<UISprite>();
            sp_reward.atlas = dinfo.atlas;
            sp_reward.spriteName = dinfo.spriteName;
            UILabel label_reward = go.transform.FindChild("Label(Reward)").gameObject.GetComponent<UILabel>();
            // Always shown, so a count of 0 or 1 reads "x1".
            label_reward.text = "x" + GetNumReward(dinfo.num);
            UILabel label_day = go.transform.FindChild("Label(Day)").gameObject.GetComponent<UILabel>();
            label_day.text = StringManager.T("System:DAY_COUNT", index);
            if (index < sheetElem.Num)
            {
                go.transform.FindChild("Sprite(SealDone)").gameObject.SetActive(true);
            }
            else if (index == sheetElem.Num)
            {
                go.transform.FindChild("Sprite(SealAnim)").gameObject.SetActive(true);
                today_reward = dinfo.itemName;
                MonoSingleton<HomeManager>.instance.fairyManager.SetReward(dinfo.atlas, dinfo.spriteName, "x" + GetNumReward(dinfo.num));
            }
            go.gameObject.SetActive(true);
            index++;
        }
        List<string> messages = new List<string>();
        for (int i = 0; i < 2; i++)
        {
            string msg = StringManager.T("Fairy:" + (new_sheet ? "LOGIN_BONUS_NEW" : "LOGIN_BONUS") + i);
            msg = msg.Replace("%%%today_reward%%%", today_reward);
            msg = msg.Replace("%%%next_reward%%%", next_reward);
            messages.Add(StringManager.CleanupTags(msg));
        }
        MonoSingleton<HomeManager>.instance.fairyManager.SetText(messages.ToArray());
        // Rows step by 120 here. For example, 8 children give (8-2)/6 = 1 row and a height of 240.
        int row = Mathf.FloorToInt(Mathf.Max(1, (NormalGrid.transform.childCount - 2) / 6));
        NormalGrid.transform.GetComponent<UISprite>().height = (row + 1) * 120;
        NormalGrid.enabled = true;
        WaitForClick = true;
        yield return new WaitForSeconds(0.5f);
        NormalButton.gameObject.SetActive(true);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
        while (WaitForClick)
        {
            yield return null;
        }
        MonoSingleton<HomeManager>.instance.panelManager.LockScreen(this);
        MonoSingleton<HomeManager>.instance.fairyManager.ClearText();
        MonoSingleton<HomeManager>.instance.fairyManager.ClearReward();
        NormalPanel.SetActive(false);
        NormalButton.gameObject.SetActive(false);
        DG.Tweening.DOTween.To(() => Panel.alpha, delegate(float x)
        {
            Panel.alpha = x;
        }, 0.01f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<HomeManager>.instance.panelManager.UnlockScreen(this);
    }

    /// <summary>
    /// Clamps zero and negative counts to "1". Other values print as they are, so 25 becomes "25".
    /// </summary>
    private string GetNumReward(int num)
    {
        if (num <= 1)
        {
            return "1";
        }
        return num.ToString();
    }

    /// <summary>
    /// Releases whichever popup is polling WaitForClick. A call made before a popup raises the flag
    /// is overwritten when that popup sets it.
    /// </summary>
    public void Next()
    {
        WaitForClick = false;
    }
}
