/*
 * Drives the filter and sort buttons of a fang list and keeps one SortOption in step with them.
 * Each button name holds an enum member name after a colon, which is parsed into a FilterKey or
 * SortKey. A filter press toggles a flag, a sort press picks a key and resets to descending, and
 * UpdateSortOrder flips IsDesc. Every path goes through Refresh, which recolours the buttons,
 * updates the header label and arrow, and raises OnUpdatedSort.
 */
using UnityEngine;
using System;
using System.Linq;
using I2.Loc;

public class FangSortButtonManager : MonoBehaviour
{
    public UIButton[] FilterButtons;
    public UIButton[] SortButtons;
    /// <summary>
    /// Shared option that the button handlers change in place before calling Refresh.
    /// </summary>
    public SortOption Option;

    public GameObject SortListPopUp;
    public UILabel SelectedSortButtonLabel;
    public UILabel SelectedSortButtonArrow;

    public event Action<SortOption> OnUpdatedSort;

    private class SortButton
    {
        public SortButton(UIButton[] _button)
        {
            Buttons = _button;
        }


        protected UIButton[] Buttons { get; private set; }
    }


    /// <summary>
    /// Adjusts the sort list for an armament kind by looking up buttons by exact name.
    /// </summary>
    private class AddAbilitySortButton : SortButton
    {
        public AddAbilitySortButton(UIButton[] _button)
            :base(_button)
        {

        }

        public void Convert(Armament armament)
        {
            // The protect button is hidden for every kind; a weapon then shows its ability sort
            // button and a shield shows its own, and any other kind only loses the protect button.
            Buttons.FirstOrDefault(b => b.name == "Button:PROTECT").gameObject.SetActive(false);
            switch (armament.ArmKind)
            {
                case ArmKind.Weapon:
                    // 武器の追加効果ソート項目表示
                    Buttons.FirstOrDefault(b => b.name == "Button:WEAPON_ABILITY").gameObject.SetActive(true);
                    break;
                case ArmKind.Shield:
                    // 盾の追加効果ソート項目表示
                    GameObjectPartial.SafeActive(Buttons.FirstOrDefault(b => b.name == "Button:SHIELD_ABILITY").gameObject, true);
                    break; 
            }
        }

    }


    public void OnEnable()
    {
        // The drop-down starts closed each time this object is enabled.
        SortListPopUp.SetActive(false);
    }

    public void OpenOrCloseDropDown()
    {
        SortListPopUp.SetActive(!SortListPopUp.activeSelf);
    }

    public void Refresh(SortOption opt)
    {
        foreach (var btn in FilterButtons)
        {
            // Button names must hold a colon followed by an exact enum member name, or Split or
            // Enum.Parse fails.
            var enumString = btn.name.Split(':')[1];
            var filterKey = (FilterKey)Enum.Parse(typeof(FilterKey), enumString);

            // Keys valued 64 or more switch between white and gray; smaller keys switch between
            // white and a darker gray of 0.39 per channel.
            if ((int)filterKey >= 64)
            {
                btn.normalSprite = btn.normalSprite;
                if ((opt.FilterKey & filterKey) != 0)
                    btn.defaultColor = Color.white;
                else
                    btn.defaultColor = Color.gray;
                continue;
            }

            if ((opt.FilterKey & filterKey) != 0)
                btn.defaultColor = Color.white;
            else
                btn.defaultColor = new Color(0.39f, 0.39f, 0.39f);
        }

        foreach (var btn in SortButtons)
        {
            var enumString = btn.name.Split(':')[1];
            var sortKey = (SortKey)Enum.Parse(typeof(SortKey), enumString);
            var sprite = btn.GetComponent<UISprite>();
            // Only the button for the current key gets the "on" sprite and supplies the header
            // text; the arrow shows ▼ for descending and ▲ for ascending.
            if (opt.SortKey == sortKey)
            {
                var spriteName = btn.normalSprite = sprite.spriteName = "sort_base_on_btn";

                var localizeTerm = btn.transform.FindChild("Label").GetComponent<Localize>().Term;
                SelectedSortButtonLabel.text = LocalizationManager.GetTranslation(localizeTerm);
                if (opt.IsDesc)
                {
                    SelectedSortButtonArrow.text = "▼";
                }
                else
                {
                    SelectedSortButtonArrow.text = "▲";
                }
            }
            else
                btn.normalSprite = sprite.spriteName = "sort_base_off_btn";
        }


        // Subscribers receive the same option object after every change.
        if (this.OnUpdatedSort != null)
        {
            this.OnUpdatedSort(opt);
        }
    }

    public void OnFilterButtonPushed()
    {
        SoundManager.PlaySE("button_on");

        var clickedButton = UIButton.current;
        var enumName = clickedButton.name.Split(':')[1];
        var filterKey = (FilterKey)Enum.Parse(typeof(FilterKey), enumName);
        // XOR toggles only this flag, so pressing a filter twice restores the previous set.
        Option.FilterKey = Option.FilterKey ^ filterKey;
        Refresh(Option);
    }

    public void OnSortButtonPushed()
    {
        SoundManager.PlaySE("button_on");
        var clickedButton = UIButton.current;
        var enumName = clickedButton.name.Split(':')[1];
        var newSortKey = (SortKey)Enum.Parse(typeof(SortKey), enumName);
        // Pressing the key already chosen does nothing, not even closing the drop-down.
        if (Option.SortKey == newSortKey)
        {
            return;
        }
        Option.SortKey = newSortKey;
        // A newly chosen key always starts descending.
        Option.IsDesc = true;
        Refresh(Option);
        this.SortListPopUp.gameObject.SetActive(false);
    }

    public void UpdateSortOrder()
    {
        Option.IsDesc = !Option.IsDesc;
        Refresh(Option);
    }
}
