/*
 * Drives the gacha selection carousel, with one banner per gacha type plus header counters and an
 * info button for whichever banner is current. SetData builds the banners from a type list, reads
 * each banner's JSON from the user's timetable data and loads its image over HTTP, then UpdateUI
 * fills the header and footer for currentIndex. MoveRight and MoveLeft step currentIndex with
 * wraparound and animate the banners with DOTween. They then raise OnMoveRight or OnMoveLeft with
 * a callback that clears isBusy. While isBusy is set, moves and the two click handlers are
 * ignored, and DisableButtons, ActivateButtons and OnDisable also set or clear it.
 */
using System;
using UnityEngine;
using yukar;
using RenriRia.CS;
using System.Collections.Generic;
using DG.Tweening;

public class GachaInfoManager : MonoBehaviour
{
    /// <summary>
    /// Stack item id whose count fills the left header for the Friend gacha.
    /// </summary>
    private const int friend_ticket_id = 1006;
    /// <summary>
    /// UITexture depths: a banner at topHeight draws over one at secondHeight, which decides which
    /// banner is in front while two overlap during a slide.
    /// </summary>
    const int topHeight = 5;
    const int secondHeight = 4;
    public UIButton LeftArrow;
    public UIButton RightArrow;
    public UILabel HeaderTxt;
    public UISprite HeaderSprite;
    public GameObject LeftHeader;
    public UISprite LeftHeaderSprite;
    public UILabel LeftHeaderTxt;
    public GameObject RightHeader;
    public GameObject InfoButton;
    public GameObject PossibilityButton;
    public GameObject BaseBanner;
    public GameObject BannerContainer;
    public UISprite RightHeaderSprite;
    public UILabel RightHeaderTxt;
    /// <summary>
    /// Gacha types in carousel order; index i here matches infoObjects[i] and key i of infoURL.
    /// </summary>
    private List<GachaType> gachaKeys;
    private List<GameObject> infoObjects = new List<GameObject>();
    /// <summary>
    /// Index into gachaKeys of the banner currently shown; SetData keeps whatever value it already
    /// has.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Prefix for a banner's fallback image, completed in SetTexture with the banner's sprite name
    /// and ".png".
    /// </summary>
    private string baseUrl = "http://www.game-cdn.example/images/banner/";
    /// <summary>
    /// Per-banner info link keyed by banner index; an index with no non-empty url has no entry,
    /// which hides the info button.
    /// </summary>
    private Dictionary<int, string> infoURL = new Dictionary<int, string>();

    /// <summary>
    /// Header icon per type; Premium and Event001 share one icon, and a type missing here makes
    /// UpdateUI throw KeyNotFoundException.
    /// </summary>
    private Dictionary<GachaType, string> headerSpriteMap = new Dictionary<GachaType, string>
    {
        {GachaType.Premium, "hokora_premium_ico" },
        {GachaType.Event001, "hokora_premium_ico" },
        {GachaType.Friend, "hokora_normal_ico" },
        {GachaType.Normal, "hokora_bonus_ico" },
    };
    /// <summary>
    /// Name used to build the timetable key "banner_&lt;name&gt;"; e.g. Friend reads
    /// "banner_friend". A type missing here throws in SetData.
    /// </summary>
    Dictionary<GachaType, string> bannerSpriteMap = new Dictionary<GachaType, string>
    {
        {GachaType.Premium, "premium" },
        {GachaType.Event001, "event001" },
        {GachaType.Friend, "friend" },
        {GachaType.Normal, "normal" },
    };
    /// <summary>
    /// Raised once a move has started; the handler receives an action it must invoke to clear
    /// isBusy, since nothing else in the move clears it.
    /// </summary>
    public event Action<System.Action> OnMoveRight;
    public event Action<System.Action> OnMoveLeft;
    private GachaType currentType;
    /// <summary>
    /// Set while a move or an altar popup is in progress; blocks MoveRight, MoveLeft,
    /// ClickPossibility and ClickInfo.
    /// </summary>
    private bool isBusy;
    /// <summary>
    /// Rebuilds every banner from the given list, which is stored by reference rather than copied.
    /// </summary>
    public void SetData(List<GachaType> gachaKeys)
    {
        this.gachaKeys = gachaKeys;
        isBusy = false;
        // Destroys every existing child of BannerContainer at once, so banners from an earlier
        // call do not stay in the layout.
        ClearUI();
        infoObjects.Clear();
        for (int i = 0; i < gachaKeys.Count; i++)
        {
            var type = gachaKeys[i];
            var go = UnityEngine.Object.Instantiate<GameObject>(BaseBanner);
            // Passing false keeps the prefab's local position and scale under the container
            // instead of preserving its world placement.
            go.transform.SetParent(BannerContainer.transform, false); var texture = go.GetComponent<UITexture>();
            go.name = type.ToString();
            infoObjects.Add(go);
            // Only the current banner is raised to topHeight; the others keep the prefab's depth.
            if (i == currentIndex)
            {
                infoObjects[i].GetComponent<UITexture>().depth = topHeight;
            }
            // Every new banner is tweened to local x 0 with a bounce, so all banners stack at one
            // spot and depth alone decides which one shows.
            MoveBanner(i, true);
            var timeTableContent = UserData.Instance.GetTimeTableContent("banner_" + bannerSpriteMap[type]);
            if (String.IsNullOrEmpty(timeTableContent))
            {
                Debug.LogWarning("banner json is  null");
                // Falls back to a built-in one-entry JSON list so the banner still gets an image;
                // that entry has no url, so this banner gets no info button.
                timeTableContent = "[{\"image_url\":\"http://www.game-cdn.example/images/banner/banner_fgacha_king.png\"}]";
            }
            // Only the first entry of the JSON list is used; an empty list throws here.
            var banner = JsonUtil.Deserialize<List<GachaBanner>>(timeTableContent)[0];
            SetTexture(banner, go, texture);
            if (!String.IsNullOrEmpty(banner.url)) {
                infoURL[i] = banner.url;
            }
        }
        // Hides the template after cloning; SetTexture's load callback sets each clone active once
        // its image has loaded.
        BaseBanner.SetActive(false);
        UpdateUI();
    }
    /// <summary>
    /// Walks the children from last to first, because destroying immediately removes each child
    /// from the list and would shift the indexes still to visit.
    /// </summary>
    private void ClearUI()
    {
        for (var i = BannerContainer.transform.childCount - 1; 0 <= i; i--)
        {
            UnityEngine.Object.DestroyImmediate(BannerContainer.transform.GetChild(i).gameObject);
        }
    }
    public void DisableButtons()
    {
        isBusy = true;
    }
    public void ActivateButtons()
    {
        isBusy = false;
    }
    /// <summary>
    /// Clears isBusy when the component is disabled, so the carousel is not left locked if it is
    /// disabled before a move's callback runs.
    /// </summary>
    void OnDisable() {
        isBusy = false;
    }
    /// <summary>
    /// Picks the image URL in priority order: the English or Japanese URL when that language is
    /// active and the field is set, then image_url, then baseUrl + sprite + ".png". E.g. in
    /// Japanese with only image_url set, image_url is used.
    /// </summary>
    void SetTexture(GachaBanner banner, GameObject go, UITexture texture)
    {
        var url = baseUrl + banner.sprite + ".png";
        if (Language.IsEnglish && !string.IsNullOrEmpty(banner.image_en_url))
        {
            url = banner.image_en_url;
        }
        else if (Language.IsJapanese && !string.IsNullOrEmpty(banner.image_ja_url))
        {
            url = banner.image_ja_url;
        }
        else if (!string.IsNullOrEmpty(banner.image_url))
        {
            url = banner.image_url;
        }
        // The load coroutine runs on HomeManager rather than on this component, so deactivating
        // this object does not stop pending image loads.
        HomeManager.Instance.StartCoroutine(DfangUtil.LoadHttpImage(url, texture, false, () => { go.gameObject.SetActive(true); }));
    }
    /// <summary>
    /// With show set, banner no slides to local x 0 in 1 s with a bounce; otherwise it slides to x
    /// -766 in 0.4 s, the same offset MoveRight starts an incoming banner from.
    /// </summary>
    void MoveBanner(int no, bool show)
    {
        if (show)
        {
            TweenSettingsExtensions.SetEase(ShortcutExtensions.DOLocalMoveX(this.infoObjects[no].transform, 0f, 1f), Ease.OutBounce);
        }
        else
        {
            TweenSettingsExtensions.SetEase(ShortcutExtensions.DOLocalMoveX(this.infoObjects[no].transform, -766f, 0.4f), Ease.OutQuad);
        }
    }
    public void UpdateUI()
    {
        // Does nothing until both header sprites are assigned; past that it needs a non-empty list
        // from SetData, since gachaKeys[currentIndex] is read.
        if (LeftHeaderSprite == null || RightHeaderSprite == null) return;
        this.currentType = this.gachaKeys[this.currentIndex];
        this.HeaderTxt.text = this.GetHeaderTxt(currentType);
        this.HeaderSprite.spriteName = this.headerSpriteMap[this.currentType];
        SetUpHeaderButtons();
        SetUpFooterButtons();
    }

    void SetUpHeaderButtons()
    {
        // Premium and Event001 show a ticket count and the emerald count, Friend shows the friend
        // ticket and emeralds, and any other type hides the left header and shows Scale alone.
        if (this.currentType == GachaType.Premium || this.currentType == GachaType.Event001)
        {
            LeftHeader.gameObject.SetActive(true);
            RightHeader.gameObject.SetActive(true);
            LeftHeaderSprite.spriteName = "Premium_ticket";
            RightHeaderSprite.spriteName = "emerald_btn_ico";
            var specialTicketNum = UserData.Instance.FindStackItemById(1001).Num;
            var emerald = UserData.Instance.Emerald;
            // Counts above 999 are capped in the label, e.g. 1500 shows "999+"; Scale below is
            // capped at 9999 instead.
            LeftHeaderTxt.text = specialTicketNum > 999 ? "999+" : specialTicketNum.ToString();
            RightHeaderTxt.text = emerald > 999 ? "999+" : UserData.Instance.Emerald.ToString();
        }
        else if (this.currentType == GachaType.Friend)
        {
            LeftHeader.gameObject.SetActive(true);
            RightHeader.gameObject.SetActive(true);
            LeftHeaderSprite.spriteName = "friend_list_ticket";
            RightHeaderSprite.spriteName = "emerald_btn_ico";
            var friendTicketNum = UserData.Instance.FindStackItemById(friend_ticket_id).Num;
            LeftHeaderTxt.text = friendTicketNum > 999 ? "999+" : friendTicketNum.ToString();
            RightHeaderTxt.text = UserData.Instance.Emerald > 999 ? "999+" : UserData.Instance.Emerald.ToString();
        }
        else
        {
            LeftHeader.gameObject.SetActive(false);
            RightHeader.gameObject.SetActive(true);
            RightHeaderSprite.spriteName = "nail_ico";
            var scale = UserData.Instance.Scale;
            RightHeaderTxt.text = scale > 9999 ? "9999+" : scale.ToString();
        }
    }
    void SetUpFooterButtons()
    {
        // The info button shows only when a link is stored for the current index, so ClickInfo is
        // not reached through it for an index with no entry.
        bool hasInfoUrl = this.infoURL.ContainsKey(currentIndex) && this.infoURL[currentIndex] != null;
        InfoButton.gameObject.SetActive(hasInfoUrl);
    }
    /// <summary>
    /// Steps currentIndex back by one with wraparound; e.g. with three types, index 0 becomes 2.
    /// The incoming banner is raised to topHeight, placed at x -766 and bounced in to x 0 over the
    /// previous banner, which drops to secondHeight.
    /// </summary>
    public void MoveRight()
    {
        // Ignored while busy or while a gacha draw is playing; once set here, isBusy stays set
        // until the OnMoveRight callback, ActivateButtons or OnDisable clears it.
        if (isBusy || HomeManager.Instance.now_gacha_play) return;
        isBusy = true;
        int prevIndex = currentIndex;
        if (currentIndex == 0)
        {
            currentIndex = gachaKeys.Count - 1;
        }
        else
        {
            currentIndex--;
        }
        SoundManager.PlaySE("newRoom");
        var currentGameObject = this.infoObjects[currentIndex];
        currentGameObject.GetComponent<UITexture>().depth = topHeight;
        currentGameObject.transform.localPosition = new Vector3(-766, currentGameObject.transform.localPosition.y, 0);
        infoObjects[prevIndex].GetComponent<UITexture>().depth = secondHeight;
        MoveBanner(currentIndex, true);
        if (OnMoveRight != null) OnMoveRight(()=> { this.isBusy = false; });
        // UpdateUI runs right away, so the headers switch to the new type before the slide
        // finishes.
        UpdateUI();

    }
    /// <summary>
    /// Steps currentIndex forward with wraparound; e.g. the last index becomes 0. The incoming
    /// banner is placed at x 0 beneath the previous banner, which goes to topHeight and slides out
    /// to x -766, revealing it.
    /// </summary>
    public void MoveLeft()
    {
        if (isBusy || HomeManager.Instance.now_gacha_play) return;
        isBusy = true;
        int prevIndex = currentIndex;
        if (currentIndex == gachaKeys.Count - 1)
        {
            currentIndex = 0;

        }
        else
        {
            currentIndex++;
        }
        SoundManager.PlaySE("newRoom");
        var currentGameObject = this.infoObjects[currentIndex];
        currentGameObject.GetComponent<UITexture>().depth = secondHeight;
        currentGameObject.transform.localPosition = new Vector3(0, currentGameObject.transform.localPosition.y, 0);
        infoObjects[prevIndex].GetComponent<UITexture>().depth = topHeight;
        MoveBanner(prevIndex, false);
        if (OnMoveLeft != null) OnMoveLeft(()=> { this.isBusy = false; });
        UpdateUI();
    }
    /// <summary>
    /// Maps the current type to the probability page's kind parameter: Premium and Friend both send
    /// "PREMIUM", and a type not listed throws.
    /// </summary>
    public void ClickPossibility()
    {
        if (isBusy) return;
        var param = new Dictionary<string, string>();
        switch (this.currentType) 
        {
            case GachaType.Premium:
            case GachaType.Friend:
                param["kind"] = "PREMIUM";
                break;
            case GachaType.Event001:
                param["kind"] = "PREMIUM_SP";
                break;
            case GachaType.Normal:
                param["kind"] = "NORMAL";
                break;
            default:
                throw new Exception("UnExpected Current Type" + currentType);
        }
        SoundManager.PlaySE("systemCursor");
        var url = WebApiManager.BuildBackendUrl("/info/lot_probability", param);
        HomeManager.instance.OpenWebView(url, "Summon Content", StringManager.T("Fairy:OPEN_GACHA_PROBABILITIES"));
    }
    /// <summary>
    /// Opens the link stored for the current banner; Friend gets its own title key, and every other
    /// type gets the probabilities title.
    /// </summary>
    public void ClickInfo()
    {
        if (isBusy) return;
        SoundManager.PlaySE("systemCursor");
        var title = currentType == GachaType.Friend ? "Fairy:OPEN_GACHA_FRIEND" : "Fairy:OPEN_GACHA_PROBABILITIES";
        HomeManager.instance.OpenWebView(infoURL[currentIndex],null, StringManager.T(title));
    }
    /// <summary>
    /// Returns localized header text for each of the four listed types; any other value throws.
    /// </summary>
    string GetHeaderTxt(GachaType type)
    {
        switch (type) {
            case GachaType.Event001:
                return StringManager.T("System:GACHA_HEADER_EVENT");
            case GachaType.Premium:
                return StringManager.T("System:GACHA_HEADER_PREMIUM");
            case GachaType.Normal:
                return StringManager.T("System:GACHA_HEADER_NORMAL");
            case GachaType.Friend:
                return StringManager.T("System:GACHA_HEADER_FRIEND");
            default:
                throw new Exception("UnExpected type" + type);
        }
    }
}
