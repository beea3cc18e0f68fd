/*
 * Runs the gacha altar carousel. SetData builds one altar sprite per gacha type. The move methods
 * rotate the selection, and Update bobs the selected altar up and down. Button clicks become
 * confirmation dialogs and draw requests to HomeManager. Those requests pass PlayAnimation as the
 * result callback, and it plays the altar animation before handing the drawn fangs back to
 * HomeManager. The Busy flag is shared by every entry point. It blocks clicks and bobbing and
 * disables the back button, so each path that sets it must eventually clear it.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using RenriRia.ConfigureManager;
using RenriRia.CS;
using MiniJSON;

public class AltarManager : MonoBehaviour
{
    public event Action GachaStarted;
    public event Action PopupOpened;
    public event Action PopupClosed;

    public AutoRotate AutoRotateController;
    public GameObject TicketPanel;
    public GachaTicketController ticketController;
    public GameObject altarContainer;
    public GameObject friendPanel;

    /// <summary>
    /// Sprite name for each gacha type's altar; Premium and Event001 share one sprite. A type
    /// missing here throws KeyNotFoundException in SetData and UpdateTransitionUI.
    /// </summary>
    Dictionary<GachaType, string> altarMap = new Dictionary<GachaType, string>
    {
        { GachaType.Premium, "shrine_premium"},
        { GachaType.Event001, "shrine_premium"},
        { GachaType.Friend, "shrine_friend" },
        { GachaType.Normal, "shrine_normal" },
    };
    public GameObject baseAltar;

    public GameObject NormalGachaButtonContainer;
    public GameObject FriendGachaButtonContainer;
    public GameObject FriendGachaDisabledNotice;

    int currentIndex;
    GachaType currentType;
    List<GachaType> gachaTypes;
    List<Altar> altarObjects = new List<Altar>();
    public GachaButton RightButton;
    public GachaButton LeftButton;
    public GameObject ButtonButton;

    bool busy;
    /// <summary>
    /// The setter also toggles the home panel's back button, so while Busy is true the player
    /// cannot leave this screen.
    /// </summary>
    bool Busy
    {
        get
        {
            return busy;
        }
        set
        {
            busy = value;
            MonoSingleton<HomeManager>.Instance.panelManager.IsBackButtonEnable = !value;
        }
    }

    float angle;
    float baseYPos;
    float speed = 0.1f;
    float amplitude = 4;
    /// <summary>
    /// Seconds before bobbing starts. It counts down only while not busy and is not reset here, so
    /// it delays just the first bob.
    /// </summary>
    float cooldown = 1.25f;

    /// <summary>
    /// Costs are read from configuration once, when the component is created; the defaults are 1
    /// ticket, 5 emeralds and 20 scales per draw.
    /// </summary>
    int requiredTicket = Configure.GetInt("gacha_ticket_cost", 1);
    int requiredEmerald = Configure.GetInt("gacha_emerald_cost", 5);
    int requiredScale = Configure.GetInt("gacha_scale_cost", 20);

    bool isFriendGachaOpen = false;

    /// <summary>
    /// Bob: y = baseYPos + 4·sin(angle), and angle grows by 0.1 per unbusy frame, so one full cycle
    /// takes about 63 frames (2π / 0.1). z is forced to 1.
    /// </summary>
    void Update()
    {
        if (Busy)
            return;

        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
            return;
        }

        var pos = altarObjects[currentIndex].transform.localPosition;
        altarObjects[currentIndex].transform.localPosition = new Vector3(pos.x, baseYPos + amplitude * Mathf.Sin(angle), 1);
        angle += speed;
    }

    /// <summary>
    /// currentIndex is not reset, so the selection keeps its position across calls. baseYPos is
    /// sampled from the selected altar only, and later bobbing on other altars uses that same base.
    /// </summary>
    public void SetData(List<GachaType> gachaTypes)
    {
        Busy = true; isFriendGachaOpen = false;
        
        this.gachaTypes = gachaTypes;
        // Children are destroyed in reverse so the indices still to be visited stay valid as each
        // child is removed.
        for (int i = altarContainer.transform.childCount - 1; i >= 0; i--)
            DestroyImmediate(altarContainer.transform.GetChild(i).gameObject);

        altarObjects.Clear();
        var ordered = gachaTypes;
        foreach (GachaType type in ordered)
        {
            var go = (GameObject)Instantiate(baseAltar, altarContainer.transform, false);
            go.GetComponent<UISprite>().spriteName = altarMap[type];
            go.name = type.ToString();
            altarObjects.Add(go.GetComponent<Altar>());
        }

        currentType = gachaTypes[currentIndex];
        UpdateUI();
        AutoRotateController.SetUp(0);
        baseYPos = altarObjects[currentIndex].transform.localPosition.y;
        Busy = false;
    }

    /// <summary>
    /// Gacha buttons are hidden during the rotation and restored by UpdateUI in the completion
    /// callback. The index steps backward with wrap-around: with 3 types, 0 becomes 2.
    /// </summary>
    public void MoveRight(Action cb)
    {
        Busy = true;

        NormalGachaButtonContainer.SetActive(false);
        FriendGachaButtonContainer.SetActive(false);
        FriendGachaDisabledNotice.SetActive(false);

        AutoRotateController.RightClicked(() =>
        {
            if (currentIndex == 0)
                currentIndex = gachaTypes.Count - 1;
            else
                currentIndex--;
            Busy = false;
            currentType = gachaTypes[currentIndex];

            UpdateTransitionUI();
            UpdateUI();
            cb();
        });
    }
    /// <summary>
    /// Mirror of MoveRight, stepping forward with wrap-around: with 3 types, 2 becomes 0. The extra
    /// 1f is passed to LeftClicked.
    /// </summary>
    public void MoveLeft(Action cb)
    {
        Busy = true;

        NormalGachaButtonContainer.SetActive(false);
        FriendGachaButtonContainer.SetActive(false);
        FriendGachaDisabledNotice.SetActive(false);
        AutoRotateController.LeftClicked(() =>
        {
            if (currentIndex == gachaTypes.Count - 1)
                currentIndex = 0;
            else
                currentIndex++;
            Busy = false;
            currentType = gachaTypes[currentIndex];

            UpdateTransitionUI();
            UpdateUI();
            cb();
        }, 1f);
    }

    /// <summary>
    /// Records on the "summon" transition panel which altar sprite is now selected.
    /// </summary>
    void UpdateTransitionUI()
    {
        var transition = MonoSingleton<HomeManager>.instance.panelManager.Transitions.FirstOrDefault(x => x.Name == "summon");
        var summonTransition = transition.Panel.GetComponent<SummonTransition>();
        summonTransition.LastAltarId = altarMap[currentType];
    }

    /// <summary>
    /// For Friend, only the friend button or the disabled notice is shown, depending on the config
    /// flag and whether the friend panel is already open. For Premium and Event001, the single draw
    /// uses tickets if any are held, otherwise emeralds. The 11-draw costs ten single costs, so
    /// with defaults that is 10 tickets or 50 emeralds. Other types pay in scales: 20 for 1 draw,
    /// or 200 for 10.
    /// </summary>
    public void UpdateUI()
    {
        if (this.FriendGachaButtonContainer == null)
            return;

        var isFriendGacha = currentType == GachaType.Friend;
        var isFriendGachaActive = Configure.GetBool("is_friendGacha_active", false);
        FriendGachaButtonContainer.SetActive(isFriendGacha && !isFriendGachaOpen && isFriendGachaActive);
        FriendGachaDisabledNotice.SetActive(isFriendGacha && !isFriendGachaOpen && !isFriendGachaActive);

        NormalGachaButtonContainer.SetActive(!isFriendGacha);
        if (isFriendGacha) return;

        if (currentType == GachaType.Premium || currentType == GachaType.Event001)
        {
            if (UserData.Instance.FindStackItemById(1001).Num > 0)
            {
                LeftButton.SetData(currentType, GachaButtonType.Ticket, requiredTicket, 1, false);
            }
            else
            {
                LeftButton.SetData(currentType, GachaButtonType.Emerald, requiredEmerald, 1, false);
            }

            if (UserData.Instance.FindStackItemById(1001).Num >= requiredTicket * 10)
            {
                RightButton.SetData(currentType, GachaButtonType.Ticket, requiredTicket * 10, 11, true);
            }
            else
            {
                RightButton.SetData(currentType, GachaButtonType.Emerald, requiredEmerald * 10, 11, true);
            }
            ButtonButton.SetActive(true);
        }
        else
        {
            LeftButton.SetData(currentType, GachaButtonType.Scale, requiredScale, 1, false);
            RightButton.SetData(currentType, GachaButtonType.Scale, requiredScale * 10, 10, false);
            ButtonButton.SetActive(false);
        }
    }

    /// <summary>
    /// Tickets are used when enough are held; the shop prompt appears only when neither tickets nor
    /// emeralds suffice. Dialog index 0 is "yes", and any other answer clears Busy. On "yes", Busy
    /// stays set, because PlayAnimation clears it only for mode -1.
    /// </summary>
    void ExecutePremiumGacha1()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;

        var ticketAmount = userData.FindStackItemById(1001).Num;
        var useItem = ticketAmount >= requiredTicket;
        var notEnoughEmerald = userData.Emerald < requiredEmerald;
        if (notEnoughEmerald && !useItem)
        {
            OpenConfirmationForEmeraldShop();
            return;
        }

        var useItemText = useItem ? StringManager.T("L178") : StringManager.T("L179");
        CommonDialog.Instance.Open2(StringManager.T("L177"), useItemText, (n) =>
        {
            if (n != 0) { Busy = false; return; }
            hm.gachaPremiumPlay(PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");
    }

    /// <summary>
    /// Same flow as the single premium draw with tenfold thresholds: with defaults, 10 tickets or
    /// 50 emeralds.
    /// </summary>
    void ExecutePremiumGacha10()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;

        var ticketAmount = userData.FindStackItemById(1001).Num;
        var useItem = ticketAmount >= requiredTicket * 10;
        var notEnoughEmerald = userData.Emerald < requiredEmerald * 10;
        if (notEnoughEmerald && !useItem)
        {
            OpenConfirmationForEmeraldShop();
            return;
        }

        var title = StringManager.T("L177");
        var useItemText = useItem ? StringManager.T("B104", requiredTicket * 10, title) : StringManager.T("L182");
        CommonDialog.Instance.Open2(title, useItemText, (n) =>
        {
            if (n != 0) { Busy = false; return; }
            hm.gachaPremiumPlay10(PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");

    }

    /// <summary>
    /// Busy is cleared before the dialog opens, and closing the dialog always opens the emerald
    /// shop, whatever value comes back.
    /// </summary>
    void OpenConfirmationForEmeraldShop()
    {
        Busy = false;
        var title = StringManager.T("B15");
        var body = StringManager.T("System:NOT_ENOUGH_EMERALD_IN_SHOP");
        CommonDialog.Instance.Open(title, body, (val) =>
        {
            PortableEmeraldShopManager.Instance.Open(true);
        }, key1: "DEFAULT_CLOSE");
    }

    /// <summary>
    /// Ignored while busy or while HomeManager reports a gacha in progress, which prevents double
    /// submission. Friend type reaches the default branch, since it uses its own button.
    /// </summary>
    public void ClickLeftButton()
    {
        if (Busy) return;
        if (MonoSingleton<HomeManager>.Instance.now_gacha_play) return;
        Busy = true;
        SoundManager.PlaySE("button_on");

        switch (currentType)
        {
            case GachaType.Premium:
                ExecutePremiumGacha1();
                break;
            case GachaType.Normal:
                ExecuteNormalGacha1();
                break;
            case GachaType.Event001:
                ExecuteSpecialGacha1();
                break;
            default:
                Debug.LogError("UnExpected type" + currentType);
                this.Busy = false;
                break;
        }
    }

    /// <summary>
    /// Resets Busy, which re-enables the back button, so the screen is not left locked if it is
    /// disabled mid-flow.
    /// </summary>
    private void OnDisable()
    {
        this.Busy = false;
    }

    /// <summary>
    /// Needs ten times the scale cost (200 by default). When short, the player gets only a close
    /// dialog that clears Busy; there is no shop redirect here.
    /// </summary>
    void ExecuteNormalGacha10()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;

        if (userData.Scale < requiredScale * 10)
        {
            CommonDialog.Instance.Open(StringManager.T("L180"), StringManager.T("L183"), (n) =>
            {
                Busy = false;
            }, key1: "DEFAULT_CLOSE");
            return;
        }
        CommonDialog.Instance.Open2(StringManager.T("L184"), StringManager.T("L186", requiredScale * 10, 10), (n) =>
        {
            if (n != 0) { Busy = false; return; }
            hm.gachaNormalPlay10(PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");
    }
    void ExecuteNormalGacha1()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;

        if (userData.Scale < requiredScale)
        {
            CommonDialog.Instance.Open(StringManager.T("L180"), StringManager.T("L183"), (n1) =>
            {
                Busy = false;
            }, key1: "DEFAULT_CLOSE");
            return;
        }
        CommonDialog.Instance.Open2(StringManager.T("L184"), StringManager.T("L185"), (n1) =>
        {
            if (n1 != 0) { Busy = false; return; }
            hm.gachaNormalPlay(PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");
    }

    /// <summary>
    /// Mode -1 from HomeManager ends the flow and clears Busy. Otherwise a single fang plays the
    /// one-draw animation, and any other count plays the multi-draw animation. When the animation
    /// finishes, the results go back to HomeManager.
    /// </summary>
    public void PlayAnimation(int mode, List<MonsterFang> fangs)
    {
        if (mode == -1)
        {
            Busy = false;
            return;
        }
        if (GachaStarted != null)
            GachaStarted();
        var currentAltar = altarObjects[currentIndex];
        if (fangs.Count == 1)
        {
            currentAltar.PlayAnim(AltarAnimType.Gacha1, fangs, () =>
            {
                MonoSingleton<HomeManager>.Instance.makeGachaPlay(mode, fangs[0], false);
            });
        }
        else
        {
            currentAltar.PlayAnim(AltarAnimType.Gacha10, fangs, () =>
            {
                MonoSingleton<HomeManager>.Instance.makeGachaPlay10(mode, fangs, null);
            });
        }
    }

    /// <summary>
    /// Same guards as ClickLeftButton, routing to the multi-draw variants.
    /// </summary>
    public void ClickRightButton()
    {
        if (Busy) return;
        if (MonoSingleton<HomeManager>.Instance.now_gacha_play) return;
        Busy = true;
        SoundManager.PlaySE("button_on");

        switch (currentType)
        {
            case GachaType.Premium:
                ExecutePremiumGacha10();
                break;
            case GachaType.Normal:
                ExecuteNormalGacha10();
                break;
            case GachaType.Event001:
                ExecuteSpecialGacha10();
                break;
            default:
                Debug.LogError("UnExpected type" + currentType);
                this.Busy = false;
                break;
        }
    }

    /// <summary>
    /// The event multi-draw is sent through DrawGachaEx as kind PREMIUM_SP, mode 1, with 11 draws,
    /// after the same ticket-or-emerald check as the premium 10-draw.
    /// </summary>
    void ExecuteSpecialGacha10()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;
        var ticketAmount = userData.FindStackItemById(1001).Num;
        var title = StringManager.T("System:GACHA_HEADER_EVENT");
        var useItem = ticketAmount >= requiredTicket * 10;
        var notEnoughEmerald = userData.Emerald < requiredEmerald * 10;
        if (notEnoughEmerald && !useItem)
        {
            OpenConfirmationForEmeraldShop();
            return;
        }

        var useItemText = useItem ? StringManager.T("B104", requiredTicket * 10, title) : StringManager.T("L190", title);
        CommonDialog.Instance.Open2(title, useItemText, (n2) =>
        {
            if (n2 != 0) { Busy = false; return; }

            var gacha_opt = new HomeManager.DrawGachaOption();
            gacha_opt.Kind = "PREMIUM_SP";
            gacha_opt.Mode = 1;
            gacha_opt.Num = 11;
            hm.DrawGachaEx(gacha_opt, PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");
    }

    /// <summary>
    /// Not guarded by Busy. It adds CloseFriendGachaPanel by method name to the panel's close
    /// button on every call, then hands this component to the system dialog manager's name check.
    /// </summary>
    public void ClickFriendGachaButton()
    {
        if (PopupOpened != null)
            PopupOpened();
        isFriendGachaOpen = true; FriendGachaButtonContainer.SetActive(false);
        friendPanel.SetActive(true);

        var dialogManager = Util.UIFindName("Panel(80_System)").GetComponent<GeneralDialogManager>();
        var panelTransform = friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)/Button(Close)");
        var btn = panelTransform.GetComponent<UIButton>();
        var ed = new EventDelegate() { target = this, methodName = "CloseFriendGachaPanel" };
        btn.onClick.Add(ed);
        dialogManager.OnCheckNameOpen(this);
    }

    /// <summary>
    /// Shows the friend button directly rather than through UpdateUI.
    /// </summary>
    public void CloseFriendGachaPanel()
    {
        if (PopupClosed != null)
            PopupClosed();
        isFriendGachaOpen = false; FriendGachaButtonContainer.SetActive(true);
        friendPanel.SetActive(false);
    }
    /// <summary>
    /// Busy stays set while the ticket panel is open and is cleared only when
    /// CloseSpecialTicketPanel runs.
    /// </summary>
    public void ClickSpecialTicketButton()
    {
        if (Busy) return;
        if (MonoSingleton<HomeManager>.Instance.now_gacha_play) return;
        Busy = true;
        SoundManager.PlaySE("button_on");
        
        if (PopupOpened != null)
            PopupOpened();

        ticketController.Open(currentType, this);
    }

    public void CloseSpecialTicketPanel()
    {
        Busy = false;
        if (PopupClosed != null)
            PopupClosed();
    }

    /// <summary>
    /// The draw options are built before the cost check and captured by the dialog callback. The
    /// dialog text depends on whether any tickets are held, while the shop check compares against
    /// the full ticket cost.
    /// </summary>
    void ExecuteSpecialGacha1()
    {
        var userData = UserData.Instance;
        var hm = MonoSingleton<HomeManager>.Instance;

        var title = StringManager.T("System:GACHA_HEADER_EVENT");
        var mode = "PREMIUM_SP";
        var gacha_opt = new HomeManager.DrawGachaOption();
        gacha_opt.Kind = mode;
        gacha_opt.Num = 1;
        gacha_opt.Mode = 1;
        var ticketAmount = userData.FindStackItemById(1001).Num;
        var useItem = ticketAmount >= requiredTicket;
        var notEnoughEmerald = userData.Emerald < requiredEmerald;
        if (notEnoughEmerald && !useItem)
        {
            OpenConfirmationForEmeraldShop();
            return;
        }

        var useItemText = ticketAmount > 0 ? StringManager.T("L187", title) : StringManager.T("L188", title);
        CommonDialog.Instance.Open2(title, useItemText, (n2) =>
        {
            if (n2 != 0) { Busy = false; return; }
            hm.DrawGachaEx(gacha_opt, PlayAnimation);
        }, key1: "DEFAULT_YES", key2: "DEFAULT_NO");
    }
}
