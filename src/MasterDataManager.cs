/*
 * Loads the master data tables into static collections on the Master types and then links them
 * together. Awake keeps a single registered instance. Bind reads each table with
 * PbFile.ReadPbListFiles and stores it either as a dictionary or as a list or array, then runs
 * post-processing steps that need several tables already loaded. Bind must finish before
 * GetFangDataBySoul or any reader of these static collections is used. On any exception it logs
 * under the "Dev" condition and rethrows, and any tables assigned before the failure keep their
 * new values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ionic.Zlib;
using Master;
using Newtonsoft.Json;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// マスターデータ管理用
/// </summary>
public class MasterDataManager : MonoBehaviour
{

    private static MasterDataManager instance = null;
    public static MasterDataManager Instance { get { return instance; } }

    /// <summary>
    /// シングルトンにする
    /// </summary>
    void Awake()
    {
        // A later copy destroys its own GameObject and returns, so the first instance stays in the
        // static field.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Bdatをバインド
    /// </summary>
    public void Bind()
    {
        try
        {
            Stopwatch sw = new Stopwatch();
            Configure.Condition("FileManager.BindTimeLog", () =>
            {
                Debug.Log("fileName:bdat Deserialize time:" + sw.ElapsedMilliseconds / 1000f);
            });
            // ToDictionary throws on a repeated Id, so one duplicate key in any table aborts Bind
            // through the catch block below.
            FangTemplate.Dict = PbFile.ReadPbListFiles(FangTemplate.DefaultInstance,  "fang_template").ToDictionary(i => i.Id);
            ActionSkill.Dict = PbFile.ReadPbListFiles(ActionSkill.DefaultInstance, "action_skill").ToDictionary(i => i.Id);
            PassiveSkill.Dict = PbFile.ReadPbListFiles(PassiveSkill.DefaultInstance, "passive_skill").ToDictionary(i => i.Id);
            PvpSkill.Dict = PbFile.ReadPbListFiles(PvpSkill.DefaultInstance, "pvp_skill").ToDictionary(i => i.Id);
            PvpSoul.Dict = PbFile.ReadPbListFiles(PvpSoul.DefaultInstance, "pvp_soul").ToDictionary(i => i.Id);
            PvpAttribute.Dict = PbFile.ReadPbListFiles(PvpAttribute.DefaultInstance, "pvp_attribute").ToDictionary(i => i.Id);
            // List and array tables keep file order and have no key; the running experience sum
            // further down depends on that order for MonsterLevel.
            HomeLevel.List = PbFile.ReadPbListFiles(HomeLevel.DefaultInstance, "home_level").ToList();
            MonsterLevel.List = PbFile.ReadPbListFiles(MonsterLevel.DefaultInstance, "monster_level").ToList();
            LimitBreakType.Dict = PbFile.ReadPbListFiles(LimitBreakType.DefaultInstance, "limit_break_type").ToDictionary(i => i.Id);
            StackItemTemplate.Dict = PbFile.ReadPbListFiles(StackItemTemplate.DefaultInstance, "stack_item_template").ToDictionary(i => i.Id);
            EmeraldShopItem.Dict = PbFile.ReadPbListFiles(EmeraldShopItem.DefaultInstance, "emerald_shop_item").ToDictionary(i => i.Id);
            PackItem.Dict = PbFile.ReadPbListFiles(PackItem.DefaultInstance, "pack_item").ToDictionary(i => i.Id);
            PvpGrade.List = PbFile.ReadPbListFiles(PvpGrade.DefaultInstance, "pvp_grade").ToArray();
            PvpLeague.Dict = PbFile.ReadPbListFiles(PvpLeague.DefaultInstance, "pvp_league").ToDictionary(i => i.Id);
            PvpUnificationRule.Dict = PbFile.ReadPbListFiles(PvpUnificationRule.DefaultInstance, "pvp_unification_rule").ToDictionary(i => i.Id);
            QuestTemplate.Dict = PbFile.ReadPbListFiles(QuestTemplate.DefaultInstance, "quest_template").ToDictionary(i => i.Id);
            UserStatTemplate.Dict = PbFile.ReadPbListFiles(UserStatTemplate.DefaultInstance, "user_stat_template").ToDictionary(i => i.Id);
            LoginSheet.Dict = PbFile.ReadPbListFiles(LoginSheet.DefaultInstance, "login_sheet").ToDictionary(i => i.Id);

            LoginBonus.List = PbFile.ReadPbListFiles(LoginBonus.DefaultInstance, "login_bonus").ToList();
            SpecialCutinOption.Dict = PbFile.ReadPbListFiles(SpecialCutinOption.DefaultInstance, "special_cutin_option").ToDictionary(i => i.Id);
            SoloDuel.List = PbFile.ReadPbListFiles(SoloDuel.DefaultInstance, "solo_duel").ToArray();

            EnemyAnim.Dict = PbFile.ReadPbListFiles(EnemyAnim.DefaultInstance, "enemy_anim").ToDictionary(i => i.Id, i => i);
            EnemyAnimDistance.Dict = PbFile.ReadPbListFiles(EnemyAnimDistance.DefaultInstance, "enemy_anim_distance").ToDictionary(i => i.Id, i => i);
            EnemyAnimSprite.Dict = PbFile.ReadPbListFiles(EnemyAnimSprite.DefaultInstance, "enemy_anim_sprite").ToDictionary(i => i.Id, i => i);
            ArmamentTemplate.Dict = PbFile.ReadPbListFiles(ArmamentTemplate.DefaultInstance, "armament_template").ToDictionary(i => i.Id, i => i);
            AbilityTemplate.Dict = PbFile.ReadPbListFiles(AbilityTemplate.DefaultInstance, "ability_template").ToDictionary(i => i.Id, i => i);
            AbilityGroup.Dict = PbFile.ReadPbListFiles(AbilityGroup.DefaultInstance, "ability_group").ToDictionary(i => i.Id, i => i);
            SteamDLC.List = PbFile.ReadPbListFiles(SteamDlc.DefaultInstance, "steam_dlc").ToList();
            // Keyed by DungeonId rather than Id, so each dungeon may appear only once in this
            // table.
            DungeonClearTemplate.Dict = PbFile.ReadPbListFiles(DungeonClear.DefaultInstance, "dungeon_clear").ToDictionary(i => i.DungeonId, i => i);

            // additional
            foreach (var kv in FangTemplate.Dict)
            {
                // PvpAttribute.Dict is assigned above, so the name lookups below can resolve.
                // Empty or null slots are dropped and the others keep slot order. For example,
                // "a", "", "b", null, "" gives two attributes. A name missing from
                // PvpAttribute.Dict throws KeyNotFoundException.
                kv.Value.OnDeserialized();
                kv.Value.PvpAttributes = new[] { kv.Value.PvpAttribute0, kv.Value.PvpAttribute1, kv.Value.PvpAttribute2, kv.Value.PvpAttribute3, kv.Value.PvpAttribute4 }
                    .Where(s => !String.IsNullOrEmpty(s))
                    .Select(s => PvpAttribute.Dict[s]).ToArray();
            }

            // Builds cumulative experience in list order. For Exp values 100, 150 and 200,
            // ExpTotal becomes 100, 250 and 450.
            int exp_total = 0;
            foreach (var level in MonsterLevel.List)
            {
                exp_total += level.Exp;
                level.ExpTotal = exp_total;
            }

            foreach (var bonus in LoginBonus.List)
            {
                // Each bonus is attached to the sheet named by its SheetId. A SheetId missing from
                // LoginSheet.Dict throws KeyNotFoundException.
                var sheet = LoginSheet.Dict[bonus.SheetId];
                sheet.Bonuses.Add(bonus);
            }

            // A second lookup by Name that shares the same objects. Two templates with the same
            // Name throw.
            UserStatTemplate.DictByName = UserStatTemplate.Dict.ToDictionary(kv => kv.Value.Name, kv => kv.Value);

            foreach (var kv in EnemyAnim.Dict)
            {
                // These hooks run only after every table has been read.
                kv.Value.OnDeserialized();
            }
            foreach (var kv in LimitBreakType.Dict)
            {
                kv.Value.OnDeserialized();
            }
        }
        catch (Exception)
        {
            // The message appears only under the "Dev" condition, and the bare throw keeps the
            // original exception and its stack trace.
            Configure.Condition("Dev", () => Debug.Log("<color=red><b>masterが間違ってます</b></color>"));
            throw;
        }
    }


    public Master.FangTemplate GetFangDataBySoul(int soul_id)
    {
        // Scans every fang template and returns the first whose PskillId equals soul_id, or null
        // when none matches. If several match, the result depends on the dictionary's enumeration
        // order.
        return FangTemplate.Dict.Values.FirstOrDefault(f => f.PskillId == soul_id);
    }
}
