/*
 * Drives a sort-and-filter window. On frame start it reads a title from the URL parameters and a
 * SortOption from the frame parameter, paints every button from that option, and changes which
 * sort buttons show in armament-merge or add-ability mode. Each button's key is the text after ':'
 * in its GameObject name, parsed as a FilterKey or SortKey. Filter presses flip a bit and repaint
 * the buttons, while sort presses pick a key or flip its direction and then pop the frame. When
 * the frame finishes, OnClose receives this window so its caller can read Option.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UniRx;
using UnityEngine;

public class MonsterSortButtonManager : FrameWindowBase
{
    public UILabel TitleLabel;

    public UIButton[] FilterButtons;
    public UIButton[] SortButtons;

    public SortOption Option;

    public Action<MonsterSortButtonManager> OnClose;
    public override System.IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        var viewName = opt.urlParam["title"];
        TitleLabel.text = StringManager.T("System:FANG_SORT_FILTER_TITLE", viewName);

        // A missing parameter gives a fresh default option, so the code below never works with a
        // null Option.
        Option = (SortOption)opt.Param;
        if (Option == null)
        {
            Option = new SortOption();
        }

        this.Refresh(Option);

        if (MonoSingleton<HomeManager>.HasInstance)
        {
            if (MonoSingleton<HomeManager>.Instance._monsterManager.IsArmamentMergeMode()) //武具売却モード時は対応してないボタンを非表示にする
            {
                SortButtons[7].gameObject.SetActive(false); //武具売却非対応ボタン
                SortButtons[12].gameObject.SetActive(true); //LV順ボタンを表示
            }
            else if (MonoSingleton<HomeManager>.instance._monsterManager.IsAddAbilityMode)
            {
                // In add-ability mode the protect sort button is hidden, and the ability sort
                // button matching the armament's kind is shown.
                var controller = new AddAbilitySortButton(this.SortButtons);
                var addModeManager = new AddAbilityModeManager();
                controller.Convert(addModeManager.Armament);
            }
        }

        return Observable.Return(Unit.Default);
    }

    public override System.IObservable<Unit> OnFrameFinish()
    {
        if (OnClose != null)
        {
            OnClose(this);
        }
        return Observable.Return(Unit.Default);
    }

    private void Refresh(SortOption opt)
    {
        foreach (var button in FilterButtons)
        {
            // Buttons are named like "Button:PROTECT". The part after the colon must match an enum
            // member exactly, or Enum.Parse throws.
            var keyname = button.name.Split(':')[1];
            var key = (FilterKey)Enum.Parse(typeof(FilterKey), keyname);
            var label = button.transform.FindChild("Label").GetComponent<UILabel>();
            // Keys of 64 or more are shown by swapping sprites: green when on, locked when off.
            // Lower keys only change the tint and the label alpha.
            if ((int)key >= 64) //武具売却フィルターが有効だったら
            {
                button.normalSprite = button.normalSprite; //spriteは画像を変更する
                // FilterKey is used as bit flags, and a button counts as on when its bit is set in
                // the option.
                if ((opt.FilterKey & key) != 0)
                {
                    button.normalSprite = "button_round_green";
                    button.defaultColor = Color.white;
                }
                else
                {
                    button.normalSprite = "button_lock";
                    button.defaultColor = Color.gray;
                }
                continue;
            }
            if ((opt.FilterKey & key) != 0)
            {
                button.defaultColor = Color.white;
                label.alpha = 1;
            }
            else
            {
                button.defaultColor = new Color(0.39f, 0.39f, 0.39f);
                label.alpha = 0.5f;
            }
        }

        foreach (var button in SortButtons)
        {
            var keyname = button.name.Split(':')[1];
            var key = (SortKey)Enum.Parse(typeof(SortKey), keyname);
            var sprite = button.GetComponent<UISprite>();
            var arrow = button.transform.FindChild("Label(Arrow)").gameObject;
            // Only the current sort key gets the green sprite and a visible arrow, ▼ when
            // descending and ▲ when ascending.
            if (Option.SortKey == key)
            {
                sprite.spriteName = "button_general_rectangle_green";
                arrow.SetActive(true);
                if (Option.IsDesc)
                {
                    arrow.GetComponent<UILabel>().text = "▼";
                }
                else
                {
                    arrow.GetComponent<UILabel>().text = "▲";
                }
                continue;
            }
            sprite.spriteName = "button_general_rectangle";
            arrow.SetActive(false);
        }
    }

    public void OnFilterButtonPushed()
    {
        SoundManager.PlaySE("button_on");
        var button = UIButton.current;
        var keyname = button.name.Split(':')[1];
        var key = (FilterKey)Enum.Parse(typeof(FilterKey), keyname);

        // XOR flips only this button's bit. For example, flags 0b0101 with key 0b0100 become
        // 0b0001, and pressing again restores 0b0101.
        Option.FilterKey = Option.FilterKey ^ key;
        Refresh(Option);
    }
    public void OnSortButtonPushed()
    {
        SoundManager.PlaySE("button_on");
        var button = UIButton.current;
        var keyname = button.name.Split(':')[1];
        var key = (SortKey)Enum.Parse(typeof(SortKey), keyname);

        // Pressing the active key reverses the order, while a new key always starts descending.
        // The frame is popped right after, so one press applies the choice and closes the window.
        if (Option.SortKey == key)
        {
            Option.IsDesc = !Option.IsDesc;
        }
        else
        {
            Option.SortKey = key;
            Option.IsDesc = true;
        }

        WindowManager.PopFrame(null);
    }
    public void OnCloseButtonPushed()
    {
        SoundManager.PlaySE("button_on");
        WindowManager.PopFrame(null);
    }

    /// <summary>
    /// Holder that gives subclasses read-only access to the button array it was built with.
    /// </summary>
    private class SortButton
    {
        public SortButton(UIButton[] _button)
        {
            this.Buttons = _button;
        }

        protected UIButton[] Buttons { get; private set; }
    }

    private class AddAbilitySortButton : SortButton
    {
        public AddAbilitySortButton(UIButton[] _button)
            : base(_button)
        {
        }

        public void Convert(Armament armament)
        {
            this.Buttons.FirstOrDefault(b => b.name == "Button:PROTECT").gameObject.SetActive(false);

            // Kinds other than Weapon and Shield leave both ability buttons as they were.
            switch (armament.ArmKind)
            {
                case ArmKind.Weapon:
                    this.Buttons.FirstOrDefault(b => b.name == "Button:WEAPON_ABILITY").gameObject.SetActive(true);
                    break;
                case ArmKind.Shield:
                    GameObjectPartial.SafeActive(this.Buttons.FirstOrDefault(b => b.name == "Button:SHIELD_ABILITY").gameObject, true);
                    break;
            }
        }
    }
}
