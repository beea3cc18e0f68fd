/*
 * Draws one armament icon and turns presses on it into actions. Setting item marks the icon dirty,
 * and Update calls Refresh each frame, which rebuilds the sprites, stat labels and slot badge only
 * when dirty. Update also runs long-press detection, which opens the detail window and then calls
 * OnLongtap. It also tracks a right mouse press, so that the next OnClick passes that press to
 * OnClicked as a flag.
 */
using System;
using RenriRia.CS;
using UniRx;
using UnityEngine;
using Newtonsoft.Json;
using Assets.Scripts.Common.Util;

public class WeaponIconManager : MonoBehaviour {
    public bool isOpenDetail = true;
    public bool dontModifyInDetail = true;
    public UISprite iconSprite;
    public UILabel attack;
    public UILabel defence;
    public UILabel ability;
    public UISprite EquipIcon;
    public UISprite SelectedIcon;
    public UISprite NewIcon;
    public UISprite LockIcon;
    public int index;
    public bool noLockEditable;

    UISprite slotLabel;

    /// <summary>
    /// Starts true so that the first Update draws the icon even if item is never set.
    /// </summary>
    bool dirty = true;
    /// <summary>
    /// Seconds since the last right press; it starts at 0.5 so that no right click is pending at
    /// start.
    /// </summary>
    float diff = 0.5f;

    Armament _item;
    public Armament item {
        set {
            // Assigning the same reference does not force a redraw.
            if (value != _item) {
                dirty = true;
                _item = value;
            }
        }
        get {
            return _item;
        }
    }

    [NonSerialized]
    public Action<WeaponIconManager> OnLongtap = null;
    [NonSerialized]
    public Action<long, bool> OnClicked = null;
    UIButton button;
    /// <summary>
    /// Seconds the button has been held.
    /// </summary>
    float pressTime = 0.0f;

    void Awake() {
        button = this.gameObject.GetComponent<UIButton>();
        // The tutorial flag defaults to true when no pref is stored.
        var isTutorial = RenriRia.CS.PlayerPrefs.GetBool("is_tutorial", true);
        if(isTutorial)
        {
            gameObject.AddComponent<SimulateUIButtonClick>();
        }
    }

    void Update(){
        DetectLongTap();
        Refresh();

        // Simulate LongTap
        if (Input.GetMouseButtonDown(1) && !isRightClick)
        {
            isRightClick = true;
            diff = 0f;
        }
        // A right press stays pending for 0.5 seconds; if no OnClick consumes it in that time, it
        // is dropped.
        diff += Time.deltaTime;
        if (diff > 0.5 && isRightClick)
        {
            isRightClick = false;
        }
    }

    public void OnSingleTapOpen() {
        // Opens for any non-null item, including ArmId 0, which the long press excludes.
        if (isOpenDetail && item != null) {
            SoundManager.PlaySE("button_on");
            ArmamentInfoManager.Open(item,false, dontModifyInDetail, noLockEditable).Subscribe(_ =>
            {
                return;
            });
        }
    }

    void DetectLongTap() {
        //スクロール中は反応しない
        var scrollView = gameObject.GetComponent<UIDragScrollView>();
        // Dragging resets the timer, so a press during a scroll never reaches the threshold.
        if (scrollView != null && scrollView.scrollView != null && scrollView.scrollView.isDragging) {
            pressTime = 0.0f;
        }

        if (button != null && button.state == UIButtonColor.State.Pressed) {
            pressTime += Time.deltaTime;
            // At 60 frames per second, 0.36 seconds is exceeded on the 22nd held frame.
            if (pressTime > 0.36f) {
                if (isOpenDetail && item != null && item.ArmId != 0) {
                    SoundManager.PlaySE("button_on");
                    ArmamentInfoManager.Open(item, false, dontModifyInDetail, noLockEditable)
                        .Subscribe(new Action<Unit>(_ =>
                        {
                            if (OnLongtap != null)
                            {
                                // Runs only after the detail window's observable emits, so
                                // listeners see any change made there.
                                OnLongtap(this);
                            }
                            return;
                        }));
                }
                // The negative value keeps the rest of the same press far below the threshold;
                // releasing resets it to 0.
                pressTime = -1000f;
            }
        } else {
            pressTime = 0f;
        }
    }

    private bool isRightClick;
    /// <summary>
    /// Passes the item id and whether a right press preceded the click, then clears that state.
    /// </summary>
    public void OnClick() {
        if (OnClicked != null && item != null) {
            OnClicked(item.Id, isRightClick);
        }
        if (isRightClick)
        {
            diff = 0f;
            isRightClick = false;
        }
    }

    /// <summary>
    /// The badge is created once as a child of this icon; later calls change only its sprite and
    /// atlas.
    /// </summary>
    public void SetSlotLabel(int slot) {
        if (slotLabel == null) {
            var slotLabelObj = new GameObject("SlotLabel");
            slotLabel = slotLabelObj.AddComponent<UISprite>();
            slotLabel.width = 120;
            slotLabel.height = 120;
            slotLabel.depth = 250;
            slotLabel.transform.SetParent(transform, false);
        }

        // For example, slot 3 gives "arm_icon_slot3". Refresh passes SlotNum + 1, or 0 for an
        // empty icon.
        slotLabel.spriteName = "arm_icon_slot" + slot;
        slotLabel.atlas = FangIconManager.instance.GetAtlas(slotLabel.spriteName);
    }


    /// <summary>
    /// A null item clears the sprite and zeroes the labels. ArmId 0 shows the id-0 sprite but
    /// leaves the labels unchanged. Otherwise the stats, ability text and sprite come from the
    /// item.
    /// </summary>
    public void Refresh() {
        if (!dirty) {
            return;
        }
        if (item == null) {
            //null Icon
            iconSprite.spriteName = string.Empty;
            if (attack != null) {
                attack.text = "0";
            }
            if (defence != null) {
                defence.text = "0";
            }
            if (ability != null) {
                ability.text = "0/0";
            }
            SetSlotLabel(0);
        } else if (item.ArmId == 0) {
            var spriteInfo = ArmIconManager.instance.GetSpriteInfo(0);
            iconSprite.atlas = spriteInfo.IconAtlas;
            iconSprite.spriteName = spriteInfo.IconSprite;
            SetSlotLabel(0);
        } else {
            var spriteInfo = ArmIconManager.instance.GetSpriteInfo(item.ArmId);
            if (attack != null) {
                attack.text = "+" + item.Attack.ToString();
            }
            if (defence != null) {
                defence.text = "+" + item.Defense.ToString();
            }
            if (ability != null) {
                ability.text = item.GetAbilityTxtCount();
            }
            iconSprite.atlas = spriteInfo.IconAtlas;
            iconSprite.spriteName = spriteInfo.IconSprite;
            SetSlotLabel(item.SlotNum + 1);
        }
        // Looked up again in case Awake found none; both button sprites follow the icon so
        // pressing keeps the picture.
        if (button == null) {
            button = gameObject.GetComponent<UIButton>();
        }
        if (button != null) {
            button.normalSprite = iconSprite.spriteName;
            button.pressedSprite = iconSprite.spriteName;
        }
        dirty = false;
    }
}
