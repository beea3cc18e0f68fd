using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

// The game's own additions to the generated master messages (Messages.cs): the tables the
// managers' Bind fills, and the values worked out from the rows once they are read.
namespace Master
{
    public partial class ActionSkill
    {
        public static Dictionary<int, ActionSkill> Dict;
    }

    public partial class PassiveSkill
    {
        public static Dictionary<int, PassiveSkill> Dict;

        /// <summary>The parameter JSON in force: the burst one while the fang is bursted.</summary>
        public JObject ParamWithBurst(bool bursted)
        {
            var param = bursted ? BurstParam : Param;
            return string.IsNullOrEmpty(param) ? new JObject() : JObject.Parse(param);
        }

        public void SetPow(int pow)
        {
            pow_ = pow;
        }

        public void SetBurstPow(int pow)
        {
            burst_pow_ = pow;
        }
    }

    public partial class PvpSkill
    {
        public static Dictionary<int, PvpSkill> Dict;

        JObject paramJson;
        /// <summary>Param read as JSON; null when the skill has no parameter.</summary>
        public JObject ParamJson
        {
            get
            {
                if (paramJson == null && !string.IsNullOrEmpty(Param)) paramJson = JObject.Parse(Param);
                return paramJson;
            }
        }
    }

    public partial class PvpSoul
    {
        public static Dictionary<int, PvpSoul> Dict;

        public void SetTarget(string target)
        {
            target_ = target;
        }
    }

    public partial class PvpAttribute
    {
        public static Dictionary<string, PvpAttribute> Dict;
    }

    public partial class HomeLevel
    {
        public static List<HomeLevel> List;
    }

    public partial class MonsterLevel
    {
        public static List<MonsterLevel> List;

        /// <summary>Experience needed from level 1 up to this level, summed by Bind.</summary>
        public int ExpTotal { get; set; }
    }

    public partial class LimitBreakType
    {
        public static Dictionary<string, LimitBreakType> Dict;

        /// <summary>Per limit break, the item codes it needs (each row of ItemsList is "1,1,4").</summary>
        public List<int[]> Items { get; private set; }

        public void OnDeserialized()
        {
            Items = ItemsList.Select(s => s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray()).ToList();
        }

        /// <summary>Hp added by the given number of levels past the template's cap.</summary>
        public int HpTable(int levels) { return GetHp(levels); }
        public int AttackTable(int levels) { return GetAttack(levels); }
        public int DefenseTable(int levels) { return GetDefense(levels); }
    }

    public partial class StackItemTemplate
    {
        public static Dictionary<int, StackItemTemplate> Dict;
    }

    public partial class EmeraldShopItem
    {
        public static Dictionary<string, EmeraldShopItem> Dict;
        /// <summary>The shop's items in id order.</summary>
        public static List<EmeraldShopItem> List { get { return Dict.Values.OrderBy(i => i.Id).ToList(); } }
    }

    public partial class PackItem
    {
        public static Dictionary<string, PackItem> Dict;
    }

    public partial class PvpLeague
    {
        public static Dictionary<int, PvpLeague> Dict;
    }

    public partial class PvpGrade
    {
        public static PvpGrade[] List;
    }

    public partial class PvpUnificationRule
    {
        public static Dictionary<int, PvpUnificationRule> Dict;
    }

    public partial class QuestTemplate
    {
        public static Dictionary<int, QuestTemplate> Dict;
    }

    public partial class UserStatTemplate
    {
        public static Dictionary<int, UserStatTemplate> Dict;
        public static Dictionary<string, UserStatTemplate> DictByName;
    }

    public partial class LoginSheet
    {
        public static Dictionary<string, LoginSheet> Dict;

        /// <summary>The sheet's bonuses in file order, added by Bind.</summary>
        public List<LoginBonus> Bonuses = new List<LoginBonus>();
    }

    public partial class LoginBonus
    {
        public static List<LoginBonus> List;
    }

    public partial class SpecialCutinOption
    {
        public static Dictionary<string, SpecialCutinOption> Dict;
    }

    public partial class SoloDuel
    {
        public static SoloDuel[] List;
    }

    public partial class Enemy
    {
        /// <summary>
        /// The enemy as placed with a parameter suffix ("id:PARAM"): a copy whose driver
        /// parameters also hold the suffix's; no suffix gives the enemy itself.
        /// </summary>
        public Enemy UpdateMagnification(string magnification)
        {
            if (string.IsNullOrEmpty(magnification)) return this;
            var copy = (Enemy)MemberwiseClone();
            copy.driver_param_ = string.IsNullOrEmpty(DriverParam) ? magnification : DriverParam + "," + magnification;
            return copy;
        }
    }

    public partial class Item
    {
        public enum ACTION_PUTON_TYPE { NOT, BROKEN, LOST }
        public enum ACTION_THROW_TYPE { NOT, BROKEN, LOST }

        /// <summary>Param read as JSON by ExcelDataManager.Bind when it is an object.</summary>
        public JObject ParamJson;

        /// <summary>The shuffled name number the item shows until it is judged; 0 for none.</summary>
        public int DummyItemNameNo { get; private set; }

        public void SetDummyItemNameNo(int no)
        {
            DummyItemNameNo = no;
        }

        /// <summary>Gold on the floor ("money"): counted into the purse, never a bag slot.</summary>
        public bool IsGold { get { return FittingType.Contains("money"); } }

        /// <summary>An item kept in the extra bag ("ex_stack_item"), not in the bag.</summary>
        public bool IsInExItem { get { return FittingType.Contains("ex_stack_item"); } }

        /// <summary>The special item command the Param's "action" holds under name ("put_away", "throw_hit", ...); null for none.</summary>
        public JToken ActionCommand(string name)
        {
            if (ParamJson == null || ParamJson["action"] == null) return null;
            return ParamJson["action"][name];
        }
    }

    public partial class EnemyAnim
    {
        public static Dictionary<int, EnemyAnim> Dict;

        public EnemyAnimSprite AttackSprite { get; private set; }
        public EnemyAnimSprite SpecialSprite { get; private set; }
        public EnemyAnimDistance AttackDistance { get; private set; }

        /// <summary>Looks up the frame tables the row names; an id of 0 gives an empty table.</summary>
        public void OnDeserialized()
        {
            AttackSprite = AttackSpriteId == 0 ? EnemyAnimSprite.DefaultInstance : EnemyAnimSprite.Dict[AttackSpriteId];
            SpecialSprite = SpecialSpriteId == 0 ? EnemyAnimSprite.DefaultInstance : EnemyAnimSprite.Dict[SpecialSpriteId];
            AttackDistance = AttackDistanceId == 0 ? EnemyAnimDistance.DefaultInstance : EnemyAnimDistance.Dict[AttackDistanceId];
        }
    }

    public partial class EnemyAnimDistance
    {
        public static Dictionary<int, EnemyAnimDistance> Dict;
    }

    public partial class EnemyAnimSprite
    {
        public static Dictionary<int, EnemyAnimSprite> Dict;
    }

    public partial class ArmamentTemplate
    {
        public static Dictionary<int, ArmamentTemplate> Dict;

        public enum PropertyEnum { NONE, FIRE, WATER, TREE, LIGHT, DARK }

        /// <summary>The property a name stands for ("FIRE", "fire"); NONE for any other.</summary>
        public static PropertyEnum GetProperty(string property)
        {
            PropertyEnum p;
            return Enum.TryParse(property, true, out p) ? p : PropertyEnum.NONE;
        }
    }

    public partial class AbilityTemplate
    {
        public static Dictionary<int, AbilityTemplate> Dict;
    }

    public partial class AbilityGroup
    {
        public static Dictionary<int, AbilityGroup> Dict;
    }

    public partial class AreaData
    {
        /// <summary>The area's dungeons in play order, chained by StageDataManager.prepareArea.</summary>
        public List<DungeonData> dungeons = new List<DungeonData>();
        public int AreaNo { get; set; }
    }

    public partial class DungeonData
    {
        public AreaData area;
        public int DungeonNo { get; set; }

        List<JObject> missions;
        /// <summary>The dungeon's missions (Mission, a JSON array); null when it has none.</summary>
        public List<JObject> mission_jobject
        {
            get
            {
                if (missions == null && !string.IsNullOrEmpty(Mission)) missions = JArray.Parse(Mission).Cast<JObject>().ToList();
                return missions;
            }
        }

        public int GetStageMaxGold() { return StageMaxGold; }
        public int GetStageMaxExp() { return StageMaxExp; }
    }

    public partial class StageData
    {
        public List<string> bgNameList { get { return BgNameList.ToList(); } }
        public bool isMultiBaseName { get { return MultiBase; } }
    }

    public partial class RoomData
    {
        // Filled from the room's map (RoomInfo) by StageDataManager.
        public int Width { get; set; }
        public int Height { get; set; }
        public byte Attribute { get; set; }
        public byte Direction { get; set; }
    }

    /// <summary>A user's count of one stat: Num now, OrigNum as the server last sent it.</summary>
    public class UserStat
    {
        public int StatId;
        public int Num;
        public int OrigNum;
    }

    public static class DungeonClearTemplate
    {
        /// <summary>Clear records by DungeonId.</summary>
        public static Dictionary<int, DungeonClear> Dict;
    }

    public static class SteamDLC
    {
        public static List<SteamDlc> List;
    }
}
