/*
 * Runs a screen that adds an ability to an armament from one main fang plus further fangs,
 * previews the ability and its success chance, and sends the merge to the server. OnFrameStart
 * takes the armament from the frame parameter, or by id from the URL parameters, and Redraw draws
 * it. OnAbilityBaseClick and OnAbilityTargetClick open the shared monster menu panel and set
 * callbacks that rebuild mergeFangs and redraw. The main fang always sits at index 0, and the
 * target picker refuses to open until it is set. OnAbilityMergeClick posts the ids and plays the
 * merge effect. Only after that effect emits does it drop the used fangs, store the returned
 * armament and pop the frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using RenriRia.CS;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;

// アビリティマージ画面
public class ArmamentAddAbilityManager : FrameWindowBase
{
    //-------------------个体相关
    public UILabel nameLabel;
    public UILabel statusLabel;
    public GameObject background;
    public ArmamentIconManager icon;
    //--------------------------
    public GameObject abilityInfoObj;
    public UILabel abilityNameLabel;
    public UILabel abilityDescLabel;
    public UILabel successRateLabel;
    public UIButton mergeButton;
    public FangButtonManager[] mergeIcons;
    /// <summary>
    /// Redraw stacks these bars: bar i gets the running total of the first i+1 probabilities and
    /// the colour of the fang at index i. Each bar therefore reaches past the one before it, and
    /// the visible step is that fang's share.
    /// </summary>
    public UIProgressBar[] successRateGauge = new UIProgressBar[5];

    // base武装
    public Armament item;
    // アビリティマージ先fang
    public List<MonsterFang> mergeFangs = new List<MonsterFang>();

    /// <summary>
    /// This value is set only from the URL "slot" parameter. When the frame opens with an armament
    /// in opt.Param it keeps its default 0, and that is what goes out as slot_idx and
    /// AppendAbilityIndex.
    /// </summary>
    int slotIdx;

    public override IObservable<Unit> OnFrameStart( FrameOption opt ) {
        opt.Background = "armament";
        opt.HeaderTitle = StringManager.T("System:ABILITY_ADD");
        opt.HeaderDesc = StringManager.T("System:ARMAMENT_ADD_ABILITY_INFO");

        // The gauges are cleared before any Redraw, because Redraw leaves them untouched while no
        // fang is chosen.
        for( int i = 0; i < 5; i++ ) {
            successRateGauge[i].value = 0f;
        }

        if( opt.Param != null ) {
            item = (Armament)opt.Param;
            Redraw();
        } else {
            // int.Parse throws if "id" or "slot" is missing or not numeric. Find gives null when
            // no armament has the id, and Redraw then draws nothing.
            var aid = int.Parse(opt.urlParam.Get("id"));
            item = UserData.Instance.Armaments.Find( i => i.Id == aid );
            slotIdx = int.Parse(opt.urlParam.Get("slot"));
            Redraw();
        }

        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// The fang list leaves its add-ability mode with this frame: its sort (AddAbilityModeManager)
    /// reads this frame's armament while the mode lasts.
    /// </summary>
    public override IObservable<Unit> OnFrameFinish() {
        MonoSingleton<HomeManager>.instance._monsterManager.SetTopMenuMode();
        return base.OnFrameFinish();
    }

    public void Redraw() {
        if( item != null ) {
            icon.item = item;
            nameLabel.text = item.GetNameWithLevel();
            statusLabel.text = item.StatusStr;

            // With no fang chosen, the ability preview is hidden and merging is disabled.
            if( mergeFangs.Count == 0 ) {
                // 初期表示 対象ベース未選択
                abilityInfoObj.SetActive(false);
                mergeButton.isEnabled = false;
            } else {
                // 追加するスキルのモノ
                Armament.AppendAbilityInfo lax = Armament.GetAppendAbilityInfo(item, mergeFangs.AsEnumerable());
                abilityInfoObj.SetActive(true);
                abilityNameLabel.text = lax.Ability.Name;
                // The description is a format string, filled with the ability's numbers at level
                // 1.
                abilityDescLabel.text = string.Format(lax.Ability.Desc, lax.Ability.NumOfLevel(1));
                // TotalProbability is a fraction that is shown as a rounded percent: 0.456 becomes
                // "46".
                successRateLabel.text = (""+Mathf.RoundToInt(lax.TotalProbability * 100f));

                mergeButton.isEnabled = true;
                float offset = 0f;
                // Example: Probabilities {0.3, 0.2} gives bar 0 = 0.3, bar 1 = 0.5, and bars 2 to
                // 4 = 0.
                for( int i = 0; i < 5; i++ ) {
                    if( i < lax.Probabilities.Length ) {
                        offset += (float)lax.Probabilities[i];
                        successRateGauge[i].value = offset;
                        switch( mergeFangs[i].Property ) {
                        case "FIRE":
                            successRateGauge[i].foregroundWidget.color = new Color(1f, 0.2f, 0.2f, 1f);
                            break;
                        case "WATER":
                            successRateGauge[i].foregroundWidget.color = new Color(0.2f, 0.8f, 1f, 1f);
                            break;
                        case "TREE":
                            successRateGauge[i].foregroundWidget.color = new Color(75f / 255f, 1f, 0.2f, 1f);
                            break;
                        case "NONE":
                            successRateGauge[i].foregroundWidget.color = new Color(196f / 255f, 196f / 255f, 196f / 255f, 1f);
                            break;
                        case "LIGHT":
                            successRateGauge[i].foregroundWidget.color = new Color(1f, 232f / 255f, 0.2f, 1f);
                            break;
                        case "DARK":
                            successRateGauge[i].foregroundWidget.color = new Color(193f / 255f, 0.2f, 1f, 1f);
                            break;
                        // A property not listed here keeps whatever colour the bar already had.
                        default:
                            break;
                        }
                    } else {
                        successRateGauge[i].value = 0;
                    }
                }
            }

            // All five fang icons are rewritten on every redraw, so icons left over from an
            // earlier, larger selection are cleared to null.
            for( int i = 0; i < 5; i++ ) {
                if( (mergeFangs.Count > i) ) {
                    mergeIcons[i].fang = mergeFangs[i];
                } else {
                    mergeIcons[i].fang = null;
                }
            }
        }
    }

    public void OnAbilityBaseClick() {
        SoundManager.PlaySE( "button_on" );

        UserData userData = UserData.Instance;
        HomeManager homeManager = MonoSingleton<HomeManager>.instance;
        MonsterManager monsterMananger = homeManager._monsterManager;

        // 継承
        monsterMananger.onDecide = fang => {
            // Choosing a main fang replaces the whole list, which throws away any extra fangs
            // picked before.
            mergeFangs = new List<MonsterFang>{fang};
            Redraw();
        };

        monsterMananger.onFangSelected = null;
        // If the menu is closed without a decision, the selection is emptied, main fang included.
        monsterMananger.onClose = () => {
            mergeFangs.Clear();
            Redraw();
        };
        // The armament is handed to the menu before Initialize and SetAddAbilityMode run.
        monsterMananger.mergeBaseArm = item;
        homeManager.panelMonsterMenu.SetActive(true);
        monsterMananger.Initialize();
        monsterMananger.SetAddAbilityMode();

        WindowManager.PushFrame( homeManager.panelMonsterMenu, new FrameOption{
            DontDestroy = true,
            BasePosition = new Vector3(0, -568),
            BackgroundColor = Color.gray
        });
    }

    public void OnAbilityTargetClick() {
        if( mergeFangs.Count <= 0 ) {
            // 継承選択済みでなければ表示しない
            SoundManager.PlaySE( "cancel" );
            CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:ARMAMENT_ADD_NO_MAIN_FANG"), null, "DEFAULT_CLOSE");
            return;
        }

        SoundManager.PlaySE( "button_on" );

        UserData userData = UserData.Instance;
        HomeManager homeManager = MonoSingleton<HomeManager>.instance;
        MonsterManager monsterMananger = homeManager._monsterManager;

        monsterMananger.onFangSelected = null;
        monsterMananger.onDecide = fang => {
            // The callback ignores its argument. It keeps the current main fang and rebuilds the
            // rest from the menu's SelectedFangList ids, then puts the main fang back at index 0.
            var main = mergeFangs[0];
            mergeFangs = monsterMananger.SelectedFangList.Select( fid => userData.FindFangById(fid) ).ToList();
            mergeFangs.Insert(0, main);
            Redraw();
        };
        // Closing this picker leaves the current selection as it is.
        monsterMananger.onClose = null;
        homeManager.panelMonsterMenu.SetActive(true);
        monsterMananger.Initialize();
        // The fangs already picked (every entry but the main fang) are passed in so the menu can
        // show them as selected, along with 4.
        monsterMananger.SetArmamentMergeMode(mergeFangs.Skip(1), 4);

        WindowManager.PushFrame( homeManager.panelMonsterMenu, new FrameOption{
            DontDestroy = true,
            BasePosition = new Vector3(0, -568),
            BackgroundColor = Color.gray
        });
    }

    public void OnAbilityMergeClick() {
        var userData = UserData.Instance;

        SoundManager.PlaySE( "button_on" );
        // A main fang on its own is enough to go on; merge_ids is then an empty array.
        if( mergeFangs.Count == 0 ) {
            // 継承fangが選択されていない
            CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:ARMAMENT_ADD_NO_SUB_FANG"), null, "DEFAULT_CLOSE");
            return;
        }

        var addBase = mergeFangs[0].Id;
        var subFangs = mergeFangs.Skip(1).Select( f => f.Id ).ToArray();

        var param = new JObject{
            {"base_id", item.Id},
            {"add_id", addBase},
            {"merge_ids", new JArray((object)subFangs)},
            {"slot_idx", slotIdx}
        };

        // Everything below runs only after the server answers; a failed request changes nothing
        // here.
        WebApiManager.Request("armament/append_soul_by_fang", param).Subscribe( res => {
            var myHome = MonoSingleton<HomeManager>.instance;
            var monsterManager = myHome._monsterManager;

            // クリア
            monsterManager.SelectedFangList.Clear();
            // The menu's shared selection is reset so the next use of the menu starts empty.
            monsterManager.SelectAbilityUid = -1L;

            var fopt = WindowManager.GetDefaultOption();
            // The response's "arm" holds the armament after the merge. The effect frame gets both
            // the old and the new armament to show the change.
            var arm = JsonUtil.Deserialize<Armament>( res["arm"] );
            fopt.Param = new ArmamentMergeEffectManager.Option {
                Item = item,
                AfterItem = arm,
                AppendAbilityIndex = slotIdx
            };
            WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=appendability", fopt).Subscribe( (f) => {
                // Every fang in mergeFangs is removed from the local fang list, the main fang
                // included.
                foreach( var i in mergeFangs ) {
                    userData.Fangs.Remove( i );
                }
                // Armament更新
                userData.UserArms.UpdateArmament( arm );

                // 画面を閉じる
                WindowManager.PopFrame();
            });
        });
    }
}
