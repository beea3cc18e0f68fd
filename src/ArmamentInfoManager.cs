/*
 * Shows one armament in a frame window: its name, status, lock state, large icon, a colored aura
 * and one row per ability slot. OnFrameStart reads the frame's URL parameters and takes either the
 * passed Armament or the one found by id in UserData, then calls Redraw, which rebuilds the slot
 * rows from pooled templates. Slot, lock, close and sell clicks are gated by the viewonly and
 * nolockedit flags set at start. A lock toggle only changes local state and sets a flag, and the
 * server is told once in OnFrameDeactivate. The static Open builds the URL query that OnFrameStart
 * parses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;

public class ArmamentInfoManager : FrameWindowBase
{
    public enum Mode
    {
        Normal,
    }

    public Armament item;

	public UILabel nameLabel;
	public UILabel statusLabel;
    public GameObject background;
    public ArmamentIconManager icon;
	public UISprite lockIcon;
    public UIButton sellButton;
    [System.NonSerialized]
    public GameObject abilityInfoList;
    [System.NonSerialized]
    public Mode mode = Mode.Normal;
    [System.NonSerialized]
    public bool viewonly = false;
    [System.NonSerialized]
    public bool nolockedit = false;
	/// <summary>
	/// Set by OnLockClick so that OnFrameDeactivate sends the protect request with the final
	/// Protected value; toggling twice still sends one request.
	/// </summary>
	bool changed;
    /// <summary>
    /// Rows made by the latest Redraw, kept so the next Redraw can destroy them.
    /// </summary>
    List<GameObject> abilityInfos = new List<GameObject>();

    /// <summary>
    /// Index 0 is the aura for rarity below 4 and index 1 for rarity 4 and above; OnFrameStart
    /// switches both off before choosing one.
    /// </summary>
    public UnityEngine.ParticleSystem[] effectAuraObjects = new UnityEngine.ParticleSystem[2];
    public UnityEngine.ParticleSystem effectAura;
    public UISprite largeIconSprite;
    public UISprite statusIcon;

    public PoolBehavior AbilityBase;
    public PoolBehavior NativeAbilityBase;
    public PoolBehavior BlankAbilityBase;
    public PoolBehavior SealedAbilityBase;
    public PoolBehavior NoneAbilityBase;


    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        opt.HeaderTitle = StringManager.T("System:FRIEND_INFO_TITLE");
        opt.HeaderDesc = string.Empty;
        this.largeIconSprite.atlas = null;
        statusIcon = Util.FindByName<UISprite>(this.gameObject, "Sprite(IconSword)");

        // Enum.Parse with ignoreCase true maps the default "normal" onto Mode.Normal; a value not
        // in Mode throws.
        mode = (Mode)Enum.Parse(typeof(Mode), opt.urlParam.Get("mode", "normal"), true);
        viewonly = opt.urlParam.ContainsKey("viewonly");
        nolockedit = opt.urlParam.ContainsKey("nolockedit");
        // Param, set by the static Open, takes precedence over the id URL parameter; int.Parse
        // throws if the id is not a number, and if no armament has that id, item is null and
        // Redraw draws nothing.
        if (opt.Param != null)
        {
            item = (Armament)opt.Param;
            Redraw();
        }
        else
        {
            var id = int.Parse(opt.urlParam.Get("id"));
            item = UserData.Instance.Armaments.Find(i => i.Id == id);
            Redraw();
        }

        this.effectAuraObjects[0].gameObject.SetActive(false);
        this.effectAuraObjects[1].gameObject.SetActive(false);
        if (item.Rarity >= 4)
        {
            this.effectAura = this.effectAuraObjects[1];
        }
        else
        {
            this.effectAura = this.effectAuraObjects[0];
        }

        // Colors are RGBA divided by 255, each with alpha 128/255, about half; a property not
        // listed keeps the particle system's existing start color.
        switch (item.Property)
        {
            case "FIRE":
                this.effectAura.startColor = new UnityEngine.Color(200f / 255f, 60f / 255f, 0f / 255f, 128f / 255f);
                break;
            case "WATER":
                this.effectAura.startColor = new UnityEngine.Color(0f / 255f, 100f / 255f, 255f / 255f, 128f / 255f);
                break;
            case "TREE":
                this.effectAura.startColor = new UnityEngine.Color(40f / 255f, 150f / 255f, 0f / 255f, 128f / 255f);
                break;
            case "NONE":
                this.effectAura.startColor = new UnityEngine.Color(128f / 255f, 128f / 255f, 128f / 255f, 128f / 255f);
                break;
            case "LIGHT":
                this.effectAura.startColor = new UnityEngine.Color(100f / 255f, 100f / 255f, 0f / 255f, 128f / 255f);
                break;
            case "DARK":
                this.effectAura.startColor = new UnityEngine.Color(60f / 255f, 0f / 255f, 230f / 255f, 128f / 255f);
                break;
            default:
                break;
        }
        this.effectAura.gameObject.SetActive(true);

        // The open request is sent without waiting for its response, and the local flag is cleared
        // at once so reopening does not send it again.
        if (item.Unopen)
        {
            WebApiManager.Request("armament/open", new JObject { { "id", item.Id } }).Subscribe();
            item.Unopen = false;
        }

        // Present only when Open was called with withEffect; otherwise the query carries d=1.
        if (opt.urlParam.ContainsKey("effect"))
        {
            ScriptMachine.Instance.ExecuteSafe("Hooks.GetNewArmament", this.gameObject, item.Rarity);
        }

        return Observable.Return(Unit.Default);
    }

    public override IObservable<Unit> OnFrameActivate()
    {
        var ur = UserData.Instance;
        // Compares by reference: if UserData's list no longer holds this same object, the current
        // copy is looked up by Id and redrawn.
        if (ur.Armaments.Any(a => a == item) == false)
        {
            item = ur.Armaments.Find(a => a.Id == item.Id);
            Redraw();
        }
        return Observable.ReturnUnit();
    }

    public override IObservable<Unit> OnFrameDeactivate()
    {
        // Sends the final Protected value only if the lock was toggled while this frame was shown.
        if (changed)
        {
            var param = new JObject { { "id", item.Id }, { "value", item.Protected } };
            return WebApiManager.Request("armament/protect", param).AsUnitObservable();
        }
        else
        {
            return Observable.Return(Unit.Default);
        }
    }

    public void Redraw()
    {
        if (item != null)
        {
            icon.item = item;
            nameLabel.text = item.GetNameWithLevel();
            statusLabel.text = item.StatusStr;
            lockIcon.spriteName = item.Protected ? "btn_monster_locked" : "btn_monster_unlocked";
            if (statusIcon != null)
            {
                this.statusIcon.spriteName = item.StatusIcon;
            }
            // The atlas name is the template image id zero-padded to four digits, so ImageId 7
            // gives "ArmLarge0007Atlas"; the load is reference-counted against this game object,
            // and the sprite is set only when the atlas arrives, after OnFrameStart cleared it.
            ResourceCache.LoadAndRefCountAsComponent<UIAtlas>(string.Format("ArmLarge{0:D4}Atlas", item.Template.ImageId), this.gameObject).Subscribe(atlas =>
            {
                this.largeIconSprite.atlas = atlas;
                this.largeIconSprite.spriteName = "armlarge";
            });

            var abilities = item.AbilitiesWithEmpty;
            // Rows start at local y 127 and step down 106 units, so slot 0 sits at 127, slot 1 at
            // 21 and slot 2 at -85.
            var y = 127;
            var i = 0;
            // Each call removes the slot objects of the previous call before creating new ones.
            foreach (var old in abilityInfos)
            {
                if (old != null)
                {
                    Destroy(old);
                }
            }
            abilityInfos.Clear();
            foreach (var ability in abilities)
            {
                var info = CreateAbilityInfo(ability, i);
                abilityInfos.Add(info);
                info.transform.SetParent(background.transform, false);
                info.transform.localPosition = new UnityEngine.Vector3(0f, y, 0);
                info.SetActive(true);
                y -= 106;
                i++;
            }
        }
    }

    public void OnCloseClick()
    {
        SoundManager.PlaySE("cancel");
        WindowManager.PopFrame();
    }

    public void OnSellClick()
    {
        SoundManager.PlaySE("button_on");
        // Only choice 0 from the confirm dialog calls SellArmament.
        CommonDialog.Instance.Open2(
            StringManager.T("System:ARM_SELL_ONE_CONFIRM_TITLE"),
            StringManager.T("System:ARM_SELL_ONE_CONFIRM"),
            (n) => {
                if (n == 0)
                {
                    SellArmament(this.item);
                }
            }, "DEFAULT_YES", "DEFAULT_NO");
    }

    /// <summary>
    /// The template is chosen by the first flag that holds in the order sealed, native, blank,
    /// none, otherwise a normal ability; the object is then named "Slot:" plus the slot index.
    /// </summary>
    public GameObject CreateAbilityInfo(Ability ability, int slotIdx)
    {
        GameObject item;

        if (ability.IsSealed)
        {
            item = SealedAbilityBase.Create();
        }
        else if (ability.IsNative)
        {
            item = NativeAbilityBase.Create();
        }
        else if (ability.IsBlank)
        {
            item = BlankAbilityBase.Create();
        }
        else if (ability.IsNone)
        {
            item = NoneAbilityBase.Create();
        }
        else
        {
            item = AbilityBase.Create();
        }
        item.name = "Slot:" + slotIdx;

        // Labels are filled only for abilities that are not empty.
        if(ability.IsEmpty == false)
        {
            var nameLabel = Util.FindByName<UILabel>(item, "NameLabel");
            var effectLabel = Util.FindByName<UILabel>(item, "EffectLabel");
            var levelLabel = Util.FindByName<UILabel>(item, "LevelLabel");

            nameLabel.text = ability.Name;
            try
            {
                // Desc is a format string with Num as argument 0; a bad format throws
                // FormatException, which is logged and leaves the effect label unchanged.
                effectLabel.text = string.Format(ability.Desc, ability.Num);
            }
            catch
            {
                Debug.LogError("Translation error - String format not possible " + ability.Name);
            }
            // For example, level 3 of max 5 shows "3/5".
            levelLabel.text = string.Empty + ability.Level + "/" + ability.MaxLevel;
        }

        // In view-only mode the tap-to-append hint is hidden on blank slots, matching
        // BlankAbilityClick ignoring taps.
        if (viewonly && ability.IsBlank)
        {
            Util.FindByName(item, "Label(TapToAppend)").SetActive(false);
        }

        return item;
    }

    public void BlankAbilityClick()
    {
        if (viewonly)
            return;

        SoundManager.PlaySE("button_on");
        // The slot index is read from the button that raised the click.
        int slotIdx = Util.GetId(UIButton.current);

        WindowManager.ShowModalGenericDialog("DialogAddAbility").Subscribe(n =>
        {
            // Choice 1 opens the add-ability frame and choice 2 the add-by-material frame, each
            // with the armament id and slot in the query; this frame is popped first, so it is
            // replaced rather than stacked.
            if (n == 1)
            {
                WindowManager.PopFrame();
                WindowManager.PushFrame("ArmamentAddAbility?id=" + this.item.Id + "&slot=" + slotIdx).Subscribe();
            }
            else if (n == 2)
            {
                WindowManager.PopFrame();
                WindowManager.PushFrame("ArmamentAddAbilityByMaterial?id=" + this.item.Id + "&slot=" + slotIdx).Subscribe();
            }
        });
    }

    public void NormalAbilityClick()
    {
        if (viewonly)
            return;
        SoundManager.PlaySE("button_on");
        var idx = Util.GetId(UIButton.current);
        // After confirmation this frame is popped before RemoveAbility runs, and the returned
        // armament is shown in a new frame through Open with default flags, so viewonly and
        // nolockedit are not carried over.
        item.ConfirmRemoveAbility(idx).Subscribe(ok =>
        {
            if (ok)
            {
                WindowManager.PopFrame();

                item.RemoveAbility(idx).Subscribe(armAfter => {
                    Open(armAfter).Subscribe();
                });
            }
        });
    }

    public void NativeAbilityClick()
    {
        if (viewonly)
            return;

        CommonDialog.Instance.Open(
            StringManager.T("System:NATIVE_ABILITY_TITLE"),
            StringManager.T("System:NATIVE_ABILITY"));
    }

    public void SealdAbilityClick()
    {
        if (viewonly)
            return;

        CommonDialog.Instance.Open(
            StringManager.T("System:SEALED_ABILITY_TITLE"),
            StringManager.T("System:SEALED_ABILITY"));
    }

    public void OnLockClick()
    {
        if (nolockedit)
            return;
        SoundManager.PlaySE("button_on");
        // Protected is toggled and redrawn locally; the server receives it only on deactivate.
        changed = true;
        item.Protected = !item.Protected;
        Redraw();

        // Resetting the rotation first makes each click play the full 359-degree spin over 0.2
        // seconds from upright.
        this.lockIcon.gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
        TweenRotation.Begin(this.lockIcon.gameObject, 0.2f, UnityEngine.Quaternion.AngleAxis(359f, new UnityEngine.Vector3(0f, 0f, 1f)));
    }

    public static IObservable<Unit> Open(Armament item, bool withEffect = false, bool viewonly = false, bool nolockedit = false)
    {
        var opt = WindowManager.GetDefaultOption();
        opt.Param = item;
        // The query always ends in effect=1 or d=1, so each optional flag can end with "&";
        // OnFrameStart checks only key presence, so the values "1" are not read.
        return WindowManager.ShowModalFrame("ArmamentInfo?" +
            (viewonly ? "viewonly=1&" : string.Empty) +
            (nolockedit ? "nolockedit=1&" : string.Empty) +
            (withEffect ? "effect=1" : "d=1"), opt).AsUnitObservable();
    }

    public void SellArmament(Armament arm)
    {
        return;
    }

    public void CreateEffect(string effect_name)
    {
        // Once loaded, the instance is parented to this window at its origin with unit scale, then
        // activated.
        ResourceCache.Create<GameObject>(effect_name).Subscribe(instance =>
        {
            instance.transform.parent = this.gameObject.transform;
            instance.transform.localPosition = UnityEngine.Vector3.zero;
            instance.transform.localScale = UnityEngine.Vector3.one;
            instance.SetActive(true);
        });
    }
}
