/*
 * Models one owned fang: stored identity and progress values, plus stats, skills and souls derived
 * from the master tables by Recalc. Recalc runs after deserialization and from the factory
 * methods; it clamps the level to the template cap plus five per limit break, fills base stats
 * through ParamsOfLevel and ExpOfLevel, then adds the plus values. The static helpers preview a
 * merge (experience, skill experience, plus and luck gains and their costs) and check a limit
 * break, reporting each unmet condition as a combined flag. Most numeric and flag values sit in
 * Obscured wrapper fields behind plain int and bool properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Google.ProtocolBuffers.Collections;
using Pellevo.HQ.MasterProto;
using Fang.Extention;
using RenriRia.CS;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using Master;

public class MonsterFang
{
    /// <summary>
    /// Master row for CardId, assigned by Recalc; the many pass-through properties below read it,
    /// so they need Recalc to have run first.
    /// </summary>
    public FangTemplate Template;

    /// <summary>
    /// Stats and experience bounds for one level, as built by ParamsOfLevel; ExpTotal is the total
    /// needed to reach Level and NextExpTotal the total for Level + 1.
    /// </summary>
    public class LevelParam
    {
        public int Level;
        public int Hp;
        public int Attack;
        public int Defense;

        public int ExpTotal;
        public int NextExpTotal;
    }

    /// <summary>
    /// Result of GetMergeInfo. After capping, PlusHp, PlusAttack, PlusDefense and PlusLuck hold the
    /// base fang's resulting totals rather than the amounts added, whenever their cap branch ran.
    /// </summary>
    public class MergeInfo
    {
        public int Num;
        public int BaseCost;
        public int LuckCost;
        public int PlusCost;
        public int TotalCost { get { return BaseCost + LuckCost + PlusCost; } }
        public int Exp;
        public int SkillExp;
        public int PlusHp;
        public int PlusAttack;
        public int PlusDefense;
        public int PlusLuck;
    }

    /// <summary>
    /// Bit flags so ValidateLimitBreak can report several failures at once; for example, a low
    /// level with no partner gives NOT_ENOUGH_LEVEL | NO_PARTNER, value 3, and OK (0) means no flag
    /// was set.
    /// </summary>
    [Flags]
    public enum LimitBreakState
    {
        OK = 0,
        NOT_ENOUGH_LEVEL = 1 << 0,
        NO_PARTNER = 1 << 1,
        NOT_ENOGH_ITEM = 1 << 2,
        OVER_LIMIT_BREAK = 1 << 3,
    }

    /// <summary>
    /// Result of ValidateLimitBreak: the failure flags, the next limit-break type and count, and
    /// the owned fangs picked to fulfil the requirement.
    /// </summary>
    public class LimitBreakInfo
    {
        public LimitBreakState State;
        public List<MonsterFang> NecessaryFangs; // This value can be null.
        public Master.LimitBreakType LimitBreakType;
        /// <summary>
        /// The count the base fang would reach, which is its current count + 1.
        /// </summary>
        public int LimitBreakCount 
        { 
            get { return _LimitBreakCount; } 
            set { _LimitBreakCount = value; } 
        } 
        private ObscuredInt _LimitBreakCount;
        /// <summary>
        /// Owned fangs matched one by one to the required card ids; left null when the fang is
        /// already over its limit.
        /// </summary>
        public List<MonsterFang> Fangs;
        /// <summary>
        /// Number of items of kind 2 needed at this step; only set for steps before the fifth.
        /// </summary>
        public int CustomFangNum
        { 
            get { return _CustomFangNum; } 
            set { _CustomFangNum = value; } 
        } 
        private ObscuredInt _CustomFangNum;
    }

    /// <summary>
    /// Each property here wraps an Obscured field, so the value is kept in memory in its masked
    /// form and is converted back on every get and set.
    /// </summary>
    public long Id
    {
        get { return (long)this._Id; }
        set { this._Id = value; }
    }
    private ObscuredLong _Id;
    public int Level
    {
        get { return (int)this._Level; }
        set { this._Level = value; }
    }
    private ObscuredInt _Level;
    public int CardId
    {
        get { return (int)this._CardId; }
        set { this._CardId = value; }
    }
    private ObscuredInt _CardId;
    public int Exp
    {
        get { return (int)this._Exp; }
        set { this._Exp = value; }
    }
    private ObscuredInt _Exp;
    public int SkillLevel
    {
        get { return (int)this._SkillLevel; }
        set { this._SkillLevel = value; }
    }
    private ObscuredInt _SkillLevel;
    public int SkillExp
    {
        get { return (int)this._SkillExp; }
        set { this._SkillExp = value; }
    }
    private ObscuredInt _SkillExp;

    /// <summary>
    /// Up to five soul ids stored plainly; Recalc drops the zeros and keeps the others in order in
    /// CustomSoulIds.
    /// </summary>
    public int CustomSoul0;
    public int CustomSoul1;
    public int CustomSoul2;
    public int CustomSoul3;
    public int CustomSoul4;

    public int[] CustomSoulIds;

    public bool Protected
    {
        get { return (bool)this._Protected; }
        set { this._Protected = value; }
    }
    private ObscuredBool _Protected;
    public bool Unopen
    {
        get { return (bool)this._Unopen; }
        set { this._Unopen = value; }
    }
    private ObscuredBool _Unopen;
    public bool Discovery
    {
        get { return (bool)this._Discovery; }
        set { this._Discovery = value; }
    }
    private ObscuredBool _Discovery;
    public int PlusHp
    {
        get { return (int)this._PlusHp; }
        set { this._PlusHp = value; }
    }
    private ObscuredInt _PlusHp;
    public int PlusAttack
    {
        get { return (int)this._PlusAttack; }
        set { this._PlusAttack = value; }
    }
    private ObscuredInt _PlusAttack;
    public int PlusDefense
    {
        get { return (int)this._PlusDefense; }
        set { this._PlusDefense = value; }
    }
    private ObscuredInt _PlusDefense;
    public int LimitBreakCount
    {
        get { return (int)this._LimitBreakCount; }
        set { this._LimitBreakCount = value; }
    }
    private ObscuredInt _LimitBreakCount;
    public int MvpCount
    {
        get { return (int)this._MvpCount; }
        set { this._MvpCount = value; }
    }
    private ObscuredInt _MvpCount;
    public int Luck
    {
        get { return (int)this._Luck; }
        set { this._Luck = value; }
    }
    private ObscuredInt _Luck;

    /// <summary>
    /// Template MaxLevel plus 5 per limit break, set only by Recalc.
    /// </summary>
    public int MaxLevel 
    { 
        get { return (int)_MaxLevel; } 
        private set { _MaxLevel = value; } 
    }
    private ObscuredInt _MaxLevel;
    /// <summary>
    /// ExpCurLevel and ExpNextLevel are the total experience at the start of this level and of the
    /// next one, used by ExpRate.
    /// </summary>
    public int ExpCurLevel 
    { 
        get { return (int)_ExpCurLevel; } 
        private set { _ExpCurLevel = value; } 
    }
    private ObscuredInt _ExpCurLevel;
    public int ExpNextLevel 
    { 
        get { return (int)_ExpNextLevel; } 
        private set { _ExpNextLevel = value; } 
    }
    private ObscuredInt _ExpNextLevel;
    public int BaseHp 
    { 
        get { return (int)_BaseHp; } 
        private set { _BaseHp = value; } 
    }
    private ObscuredInt _BaseHp;
    public int BaseAttack 
    { 
        get { return (int)_BaseAttack; } 
        private set { _BaseAttack = value; } 
    }
    private ObscuredInt _BaseAttack;
    public int BaseDefense 
    { 
        get { return (int)_BaseDefense; } 
        private set { _BaseDefense = value; } 
    }
    private ObscuredInt _BaseDefense;

    public int PlusExp
    {
        get { return Template.PlusExp; }
    }

    /// <summary>
    /// Hp, Attack and Defense are the base stats for Level plus the stored plus values, set at the
    /// end of Recalc.
    /// </summary>
    public int Hp 
    { 
        get { return (int)_Hp; } 
        private set { _Hp = value; } 
    }
    private ObscuredInt _Hp;

    public int Attack
    {
        get { return (int)this._Attack; }
        set { this._Attack = value; }
    }
    private ObscuredInt _Attack;
    public int Defense 
    { 
        get { return (int)_Defense; } 
        private set { _Defense = value; } 
    }
    private ObscuredInt _Defense;

    public ActionSkill Skill { get; set; }
    public PassiveSkill PSkill { get; set; }

    public PassiveSkill[] CustomSouls;

    public PvpSkill PvpSkill { get; private set; }
    public PvpSoul[] PvpSouls { get; private set; }

    /// <summary>
    /// Starts as an empty array so it is not null before Recalc fills it.
    /// </summary>
    public int[] PvpSoulIds = new int[0];

    public int LimitBreakDollCount
    {
        get { return (int)this._LimitBreakDollCount; }
        set { this._LimitBreakDollCount = value; }
    }
    private ObscuredInt _LimitBreakDollCount;

    /// <summary>
    /// From the fourth limit break on, a set LimitBreakOpenAt date must have passed on the server
    /// clock; then the fang must be at MaxLevel with a count below both the template's type list
    /// length and the "max_merge_count" setting (2 when unset).
    /// </summary>
    public bool LimitBreakReady
    {
        get
        {
            if (LimitBreakCount >= 4 && !string.IsNullOrEmpty(Template.LimitBreakOpenAt))
            {
                var openAt = DateTime.Parse(Template.LimitBreakOpenAt);
                if (UserData.Instance.ServerNow < openAt) return false;
            }

            int mergeCount = Configure.GetInt("max_merge_count", 2);
            return Level >= MaxLevel && LimitBreakCount < Template.LimitBreakTypeList.Count() && LimitBreakCount < mergeCount;
        }
    }
    public bool Filtered = false;
    public string Name { get { return Template.Name; } }
    public int Rarity { get { return Template.Rarity; } }
    public string RarityString { get { return Template.RarityString; } }
    public int EnemyNo { get { return Template.EnemyNo; } }
    public int Cost { get { return Template.Cost; } }
    public int Gold { get { return Template.Gold; } }
    public int BurstCost { get { return Template.BurstCost; } }
    public int BurstHpRate { get { return Template.BurstHpRate; } }
    public string Property { get { return Template.Property; } }
    public IList<string> Attribute { get { return Template.AttributeList; } }
    public int PlusSkillExp { get { return Template.PlusSkillExp; } }
    public int PlusSkillRarity { get { return Template.PlusSkillRarity; } }
    public IList<string> LimitBreakType { get { return Template.LimitBreakTypeList; } }
    public int LimitBreakItem { get { return Template.LimitBreakItem; } }
    public string Serif { get { return Template.Serif; } }
    public string SpecialText { get { return Template.SpecialText; } }
    public bool NoPlusSkillPropertyBonus { get { return Template.NoPlusSkillPropertyBonus; } }
    public int BraveGuage { get { return Template.BraveGuage; } }
    public string SpecialLabel { get { return Template.SpecialLabel; } }
    public IList<Master.PvpAttribute> PvpAttributes { get { return Template.PvpAttributes; } }
    public IList<string> AutoType { get { return Template.AutoTypeList; } }
    public int PlusLuck { get { return Template.PlusLuck; } }

    public Species Species { get { return Template.Species; } }
    public string Amplify { get { return Template.Amplify; } }

    /// <summary>
    /// Integer math: Hp 1200 with BurstHpRate 150 gives 1800, and any fraction is dropped.
    /// </summary>
    public int BurstedHp { get { return Hp * BurstHpRate / 100; } }
    /// <summary>
    /// Share of the current level already earned, e.g. Exp 150 between totals 100 and 200 gives
    /// 0.5.
    /// </summary>
    public float ExpRate { get { return (float)(Exp - ExpCurLevel) / (float)(ExpNextLevel - ExpCurLevel); } }
    public int PlusTotal { get { return PlusHp + PlusAttack + PlusDefense; } }

    public IList<FangTemplate.Types.FangIds> LimitBreakUseFangIdsList {get{return Template.LimitBreakUseFangIdsList;}}

    /// <summary>
    /// Luck cap indexed by Rarity in GetMergeInfo, so Rarity must fall between 0 and 6.
    /// </summary>
    public static int[] RarityLuck = { 0, 30, 40, 50, 60, 80, 100 };

    /// <summary>
    /// Builds a level 1 fang with no limit breaks and fills every derived value through Recalc.
    /// </summary>
    public static MonsterFang FromCardId(int cardId)
    {
        MonsterFang fang = new MonsterFang();
        fang.CardId = cardId;
        fang.Level = 1;
        fang.Recalc();
        return fang;
    }

    /// <summary>
    /// Also reads LimitBreakReady, which consults server time and configuration; skill parts are
    /// written only when those skills are set.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("Id:").Append(Id)
        .Append(" Name:").Append(Name)
        .Append(" Rarity:").Append(Rarity)
        .Append(" EnemyNo:").Append(EnemyNo)
        .Append(" CardId:").Append(CardId)
        .Append(" Level:").Append(Level)
        .Append(" MaxLevel:").Append(MaxLevel)
        .Append(" Cost:").Append(Cost)
        .Append(" Exp:").Append(Exp)
        .Append(" ExpCurLevel:").Append(ExpCurLevel)
        .Append(" ExpNextLevel:").Append(ExpNextLevel)
        .Append(" Hp:").Append(Hp)
        .Append(" Attack:").Append(Attack)
        .Append(" Defense:").Append(Defense)
        .Append(" Serif:").Append(Serif);
        if (Skill != null)
        {
            sb.Append(" Skill:").Append(Skill.ToString());
        }
        sb.Append(" SkillExp:").Append(SkillExp);
        if (PSkill != null)
        {
            sb.Append(" PSkill:").Append(PSkill.ToString());
        }
        sb.Append(" Gold:").Append(Gold)
        .Append(" Protected:").Append(Protected)
        .Append(" PlusExp:").Append(PlusExp)
        .Append(" BurstCost:").Append(BurstCost)
        .Append(" Unopen:").Append(Unopen)
        .Append(" Property:").Append(Property);
        sb.Append(" Discovery:").Append(Discovery)
        .Append(" BurstHpRate:").Append(BurstHpRate)
        .Append(" PlusHp:").Append(PlusHp)
        .Append(" PlusAttack:").Append(PlusAttack)
        .Append(" PlusDefense:").Append(PlusDefense)
        .Append(" LimitBreakCount:").Append(LimitBreakCount)
        .Append(" LimitBreakReady:").Append(LimitBreakReady);
        sb.Append(" LimitBreakItem:").Append(LimitBreakItem)
        .Append(" PlusSkillExp:").Append(PlusSkillExp)
        .Append(" PlusSkillRarity:").Append(PlusSkillRarity)
        .Append(" NoPlusSkillPropertyBonus:").Append(NoPlusSkillPropertyBonus)
        .Append(" SpecialText:").Append(SpecialText);
        return sb.ToString();
    }

    /// <summary>
    /// The serializer calls this after it has filled the stored fields, so the derived stats,
    /// skills and souls are rebuilt from them.
    /// </summary>
    [OnDeserialized]
    void OnDeserialized(StreamingContext context)
    {
        Recalc();
    }

    /// <summary>
    /// Must run after CardId, Level, LimitBreakCount, the plus values or the custom souls change,
    /// because everything derived is stored rather than computed on read.
    /// </summary>
    void Recalc()
    {
        // An unknown CardId is logged and replaced by a fixed id so the dictionary read below
        // finds a row.
        if (!FangTemplate.Dict.ContainsKey(CardId))
        {
            Debug.LogError("Cannot find fang CardId = " + CardId);
            CardId = 11001;
        }
        var t = Template = FangTemplate.Dict[CardId];
        // For example, a template cap of 50 with 2 limit breaks gives 55.
        MaxLevel = t.MaxLevel + (LimitBreakCount * 5);
        // A stored level above the cap is logged and lowered to it before the stats are looked up.
        if (Level > MaxLevel)
        {
            Debug.LogWarning("レベルの最大値を超えています。ID=" + Id + " Name=" + Name + " Lv=" + Level + " MaxLv=" + MaxLevel);
            Level = MaxLevel;
        }
        LevelParam p = ParamsOfLevel(Level);
        BaseHp = p.Hp;
        BaseAttack = p.Attack;
        BaseDefense = p.Defense;
        ExpCurLevel = p.ExpTotal;
        ExpNextLevel = p.NextExpTotal;
        ActionSkill skill;
        ActionSkill.Dict.TryGetValue(t.SkillId, out skill);
        PassiveSkill pskill;
        PassiveSkill.Dict.TryGetValue(t.PskillId, out pskill);

        // Once the fang has 5 or more limit breaks, both skills are looked up from the template's
        // limit-break skill ids instead.
        if (_LimitBreakCount >= 5)
        {
            ActionSkill.Dict.TryGetValue(t.LimitBreakSkillId, out skill);
            PassiveSkill.Dict.TryGetValue(t.LimitBreakPskillId, out pskill);
        }
        Skill = skill;
        PSkill = pskill;

        CustomSoulIds = new int[]{CustomSoul0, CustomSoul1, CustomSoul2, CustomSoul3, CustomSoul4}
        .Where(i => i != 0).ToArray();

        // Each remaining soul id is read straight from PassiveSkill.Dict with the indexer, not
        // with TryGetValue.
        CustomSouls = CustomSoulIds.Select(id => PassiveSkill.Dict[id]).ToArray();

        PvpSkill pvpSkill;
        PvpSkill.Dict.TryGetValue(t.PvpSkillId, out pvpSkill);
        PvpSkill = pvpSkill;

        // The template's PvP soul always comes first, followed by the PvP soul of each custom soul
        // whose PvpSoulNo is not 0.
        var soulIds = CustomSouls.ToList().FindAll(dt => dt.PvpSoulNo != 0).ConvertAll(dt => dt.PvpSoulNo);
        if(soulIds.Count > 0)
        {
        	soulIds.Insert(0, t.PvpSoulId);
            PvpSoulIds = soulIds.ToArray();
        }
        else
        {
            PvpSoulIds = new int[]{ t.PvpSoulId };
        }

        PvpSouls = PvpSoulIds.Select(id => {
            PvpSoul soul;
            PvpSoul.Dict.TryGetValue(id, out soul);
            return soul;
        }).ToArray();

        Hp = BaseHp + PlusHp;
        Attack = BaseAttack + PlusAttack;
        Defense = BaseDefense + PlusDefense;
    }
    public MonsterFang.LevelParam ParamsOfLevel(int lv)
    {
        var fang = Template;
        MonsterFang.LevelParam p = new MonsterFang.LevelParam();
        // Below the template cap, stats are linear between the template base and max values. For
        // example, with cap 50, BaseHp 100 and MaxHp 1000, level 25 gives 24/49 ≈ 0.49, so
        // 100*0.51 + 1000*0.49 + 0.5 ≈ 541.3, floored to 541.
        if (Level < fang.MaxLevel) {
            float exp = 1f * (lv - 1) / (fang.MaxLevel - 1);
            // A cap of 1 makes the division 0/0, and the NaN is replaced by 1 so the max values
            // are used.
            if (float.IsNaN(exp)) exp = 1;
            float inv = 1 - exp;
            p.Hp = Mathf.FloorToInt(fang.BaseHp * inv + fang.MaxHp * exp + 0.5f);
            p.Attack = Mathf.FloorToInt(fang.BaseAttack * inv + fang.MaxAttack * exp + 0.5f);
            p.Defense = Mathf.FloorToInt(fang.BaseDefense * inv + fang.MaxDefense * exp + 0.5f);
        }
        else {
            p.Hp = fang.MaxHp;
            p.Attack = fang.MaxAttack;
            p.Defense = fang.MaxDefense;
            // Levels above the template cap come from limit breaks, in blocks of 5 per entry in
            // LimitBreakTypeList. For example, level 57 with cap 50 adds the first type's table at
            // 5 and then the second type's table at 2.
            int extra = Level - fang.MaxLevel;
            int idx = 0;
            while (extra > 0) {
                var t = Master.LimitBreakType.Dict[fang.LimitBreakTypeList[idx]];
                if (extra >= 5) {
                    p.Hp += t.HpTable(5);
                    p.Attack += t.AttackTable(5);
                    p.Defense += t.DefenseTable(5);
                    ++idx;
                    extra -= 5;
                }
                else {
                    p.Hp += t.HpTable(extra);
                    p.Attack += t.AttackTable(extra);
                    p.Defense += t.DefenseTable(extra);
                    extra = 0;
                    break;
                }
            }
        }
        // Both totals use lv, so Recalc's ExpCurLevel and ExpNextLevel frame the current level.
        p.ExpTotal = ExpOfLevel(lv);
        p.NextExpTotal = ExpOfLevel(lv + 1);
        return p;
    }

    /// <summary>
    /// MonsterLevel.List is indexed directly by level; a level past its end gets a fixed large
    /// total, so the next level is effectively out of reach.
    /// </summary>
    public int ExpOfLevel(int lv)
    {
        if (MonsterLevel.List.Count() <= lv) return 99999999;
        return MonsterLevel.List [lv].ExpTotal;
    }

    /// <summary>
    /// Skill experience gained when target is merged into fang. A matching skill id gives exactly
    /// 10. Otherwise the target needs PlusSkillExp, and its PlusSkillRarity must be 0 or at least
    /// fang's rarity. A property match doubles the gain unless fang opts out, so PlusSkillExp 5
    /// gives 10 for the same property and 5 otherwise.
    /// </summary>
    public static int GetMergeSkillExp(MonsterFang fang, MonsterFang target)
    {
        int exp = 0;
        bool sameSkill = fang.Skill != null && target.Skill != null && fang.Skill.Id == target.Skill.Id;
        // 同じスキルを持つと+10
        if (sameSkill)
        {
            exp = 10;
        }
        else if (target.PlusSkillExp > 0 && (target.PlusSkillRarity == 0 || target.PlusSkillRarity >= fang.Rarity))
        {
            // スキルレアリティが合わないと、Exp入らない

            bool sameProperty = target.Property == fang.Property && !fang.NoPlusSkillPropertyBonus;

            if (sameProperty)
            {
                exp = target.PlusSkillExp * 2;
            }
            else
            {
                exp = target.PlusSkillExp;
            }
        }

        
        return exp;
    }

    /// <summary>
    /// Adds up every non-null target, then caps the results against the base fang. Plus cost and
    /// luck cost are charged only when a stat or luck can still grow.
    /// </summary>
    public static MonsterFang.MergeInfo GetMergeInfo(MonsterFang baseFang, IEnumerable<MonsterFang> targets)
    {
        MonsterFang.MergeInfo info = new MonsterFang.MergeInfo();
        foreach (var fang in targets)
        {
            if (fang == null)
            {
                continue;
            }
            // Same property gives 1.5x, so a level 10 target with PlusExp 20 yields
            // (int)(10*20*1.5) = 300.
            float prop = fang.Property == baseFang.Property ? 1.5f : 1f;
            info.Exp += (int)(fang.Level * fang.PlusExp * prop);
            info.PlusHp += fang.PlusHp;
            info.PlusAttack += fang.PlusAttack;
            info.PlusDefense += fang.PlusDefense;
            info.PlusLuck += fang.PlusLuck;
            info.SkillExp += GetMergeSkillExp(baseFang, fang);
            // The cost follows the base fang's level, not the target's: base level 30 with 3
            // targets costs 4500.
            info.BaseCost += baseFang.Level * 50;
            info.Num += 1;
        }
        bool canPlus = false;
        // Each plus stat is capped at 33: a base value of 30 plus 5 from targets gives 33. When
        // the base is already at 33, the raw sum stays in info and does not by itself set canPlus.
        if (info.PlusHp > 0 && baseFang.PlusHp < 33)
        {
            info.PlusHp = Math.Min(baseFang.PlusHp + info.PlusHp, 33);
            canPlus = true;
        }
        if (info.PlusAttack > 0 && baseFang.PlusAttack < 33)
        {
            info.PlusAttack = Math.Min(baseFang.PlusAttack + info.PlusAttack, 33);
            canPlus = true;
        }
        if (info.PlusDefense > 0 && baseFang.PlusDefense < 33)
        {
            info.PlusDefense = Math.Min(baseFang.PlusDefense + info.PlusDefense, 33);
            canPlus = true;
        }
        if (canPlus)
        {
            // The cost uses the sum of all three info plus fields, including any left as raw sums,
            // times the "merge_plus_cost" setting (0 when unset).
            info.PlusCost = (info.PlusHp + info.PlusAttack + info.PlusDefense) * Configure.GetInt("merge_plus_cost", 0);
        }

        // For example, Rarity 3 caps luck at 50, so a base luck of 45 plus 10 gives 50. LuckCost
        // is that resulting luck times the "MergeLuckCost" setting.
        int max = RarityLuck[baseFang.Rarity];
        if (info.PlusLuck > 0 && baseFang.Luck < max)
        {
            info.PlusLuck = Math.Min(baseFang.Luck + info.PlusLuck, max);
            info.LuckCost += info.PlusLuck * Configure.GetInt("MergeLuckCost", 0);
        }
        return info;
    }

    /// <summary>
    /// Same as FromCardId apart from the order of the first assignments; ValidateLimitBreak uses it
    /// to turn required card ids into fang objects.
    /// </summary>
    public static MonsterFang GetDummyMonsterFang(int cardId)
    {
        MonsterFang fang = new MonsterFang();
        fang.Level = 1;
        fang.CardId = cardId;
        fang.CustomSoulIds = new int[]{};
        fang.PvpSoulIds = new int[0];
        fang.Recalc();
        return fang;
    }

    /// <summary>
    /// A fang with the same Id is never its own partner. Otherwise a partner either shares the card
    /// id (motomikan aside) or is a fang whose LimitBreakItem is 3 with the same Property and
    /// Species.
    /// </summary>
    public bool IsPartner(MonsterFang fang)
    {
        if (fang == null)
        {
            return false;
        }
        if (Id == fang.Id)
        {
            return false;
        }
        bool sameCardId = CardId == fang.CardId;
        bool motomikan = fang.LimitBreakItem == 3 && Property == fang.Property && Species == fang.Species;

        return sameCardId || motomikan;
    }

    /// <summary>
    /// Checks run independently and their flags are combined, so the result lists every failure.
    /// Requirement details are filled only while the base fang still has a limit-break type left.
    /// </summary>
    public static MonsterFang.LimitBreakInfo ValidateLimitBreak(MonsterFang baseFang, List<MonsterFang> fangs)
    {
        LimitBreakInfo result = new LimitBreakInfo();
        if (!baseFang.LimitBreakReady)
        {
            result.State |= LimitBreakState.NOT_ENOUGH_LEVEL;
        }
        if (!fangs.Any(f => baseFang.IsPartner(f)))
        {
            result.State |= LimitBreakState.NO_PARTNER;
        }
        if (baseFang.LimitBreakCount < baseFang.LimitBreakType.Count())
        {
            string limitType = baseFang.LimitBreakType[baseFang.LimitBreakCount];
            var lbt = Master.LimitBreakType.Dict[limitType];

            result.LimitBreakCount = baseFang.LimitBreakCount + 1;
            result.LimitBreakType = lbt;

            // Items for this step are codes: 1 maps to a fixed card id, and 4 maps to the template
            // with LimitBreakItem 4 and the same Property. Other codes are dropped here, and code
            // 2 is counted further down.
            var items = lbt.Items[baseFang.LimitBreakCount];
            var ragingKing = FangTemplate.Dict.Values.FirstOrDefault(f => f.LimitBreakItem == 4 && f.Property == baseFang.Property);
            var necessaryIds = items
                    .Select(i => {
                        if (i == 1) return 13071; // 目玉
                        if (i == 4) return ragingKing.Id; // 属性キング
                        return 0;
                    })
                    .Where(f => f != 0).ToList();
            // At the fifth and sixth steps, the required ids come from the template's
            // LimitBreakUseFangIdsList entries 0 and 1 instead of the item codes.
            if (baseFang.LimitBreakCount == 4) // 通算9~10体目
            {
                necessaryIds.Clear();
                necessaryIds = baseFang.LimitBreakUseFangIdsList[0].IdsList.ToList();
            }
            else if (baseFang.LimitBreakCount == 5) // 通算11体目、結界進化
            {
                necessaryIds.Clear();
                necessaryIds = baseFang.LimitBreakUseFangIdsList[1].IdsList.ToList();
            }

            result.NecessaryFangs = necessaryIds.Select(c => GetDummyMonsterFang(c)).ToList();

            result.Fangs = new List<MonsterFang>();
            foreach (var necessaryCardId in necessaryIds)
            {
                // Picks the first owned fang with the card id that was not already picked, so two
                // requirements for one card id need two distinct fangs. The first unmatched id
                // sets the flag and stops the search.
                var fang = fangs.Where(f => f.CardId == necessaryCardId && !result.Fangs.Exists(f2 => f2 == f)).FirstOrDefault();
                if (fang == null)
                {
                    result.State |= LimitBreakState.NOT_ENOGH_ITEM;
                    break;
                }
                result.Fangs.Add(fang);
            }
            // Code 2 items are only checked before the fifth step. They are counted against every
            // fang in the list whose LimitBreakItem is 2, including ones already picked above.
            if (baseFang.LimitBreakCount < 4)
            {
                result.CustomFangNum = items.Where(n => n == 2).Count();
                int customFangCount = fangs.Where(f => f.LimitBreakItem == 2).Count();
                if (customFangCount < result.CustomFangNum)
                {
                    result.State |= LimitBreakState.NOT_ENOGH_ITEM;
                }
            }
        }
        else
        {
            result.State |= LimitBreakState.OVER_LIMIT_BREAK;
        }

        return result;
    }

    /// <summary>
    /// Returns other cards of the same Property and Species with Rarity 5 or more whose open date
    /// has passed on the server clock. Each is built fresh, so it has no limit breaks, then raised
    /// to its template cap and recalculated so the stats show that level.
    /// </summary>
    public static List<MonsterFang> GetFangLimitCatalog(MonsterFang fang)
    {
        var now = RenriRia.CS.Singleton<UserData>.Instance.ServerNow;
        return FangTemplate.Dict.Values
                .Where(f => f.Property == fang.Property && f.Species == fang.Species && f.Id != fang.CardId && f.Rarity >= 5 && f.OpenAtDate() <= now)
                .Select(f => {
                    MonsterFang f2 = MonsterFang.FromCardId(f.Id); 
                    f2.Level = f2.MaxLevel; f2.Recalc(); 
                    return f2; })
                .ToList();
    }

    /// <summary>
    /// Returns true only when version parses to 3.04 or lower and CardId is at or below the
    /// threshold for this rarity string; any other rarity string returns false.
    /// </summary>
    public bool IsIncludeVersion(string version)
    {
        // The version is read with a dot as decimal point whatever the current culture.
        var v = float.Parse(version, System.Globalization.CultureInfo.InvariantCulture);
        switch (RarityString)
        {
            case "N":
                if (v <= 3.04f && CardId <= 11038)return true;
                break;
            case "N+":
                if (v <= 3.04f && CardId <= 12037)return true;
                break;
            case "R":
                if (v <= 3.04f && CardId <= 13143)return true;
                break;
            case "R+":
                if (v <= 3.04f && CardId <= 14099)return true;
                break;
            case "SR":
                if (v <= 3.04f && CardId <= 15159)return true;
                break;
            case "SR+":
                if (v <= 3.04f && CardId <= 16175)return true;
                break;
            default:
                break;
        }

        return false;
    }
    // get skill element
    // param is skill json
    // special is scope special
    public string GetSkillElement(JToken param = null,Special special = null){
        // When no Special is passed, it is built from the skill JSON against enemies with this
        // fang as source.
        Special sp = special ?? SpecialUtil.CreateSpecialFromSkillJson(param, MapManager.Instance, RogueLib.SpecialScope.TargetType.ENEMY, this, AttackType.SKILL);
        // Fangs that pass IsIncludeVersion("3.04"), and scopes that set "element", both return the
        // scope value, falling back to "NONE"; all other cases use the Special's computed element.
        if ( IsIncludeVersion("3.04") || sp.Scope.param["element"] != null) {
            
            if (IsIncludeVersion ("3.04")) {
                Debug.Log ("3.0.4以前に追加されているファングは、デフォルト属性の処理をしません");
            }
            if (sp.Scope.param["element"] != null) {
                Debug.Log ("scopeに設定されている属性を使います");
            }
            return sp.Scope.param.GetOrDefault("element", "NONE");
        } else {
            Debug.Log ("デフォルト属性処理をした値を返しています");
            return sp.element;
        }
        
    }


    //MARK:-幻想戦争イベントで超化（超巨化）しているかどうか
    public bool IsEventSuper(int areaId = 0, int stackItemId = 0)
    {
        // クラウンラビット処理
        if (stackItemId > 0)
        {
            // Any stack-bonus entry keyed "all" or keyed by the item id as a string counts. This
            // check comes before the SpecialLabel check, so it does not need a label.
            for (int i = 0; i < Template.StackItemBonusCount; i++)
            {
                FangTemplate.Types.StackItemBonusEntry entry = Template.StackItemBonusList[i];
                if (entry.Key == "all" || entry.Key == stackItemId.ToString())
                {
                    return true;
                }
            }
        }
        // クラウンラビット以外のファング対応
        if (string.IsNullOrEmpty(SpecialLabel)) {
            return false;
        }
        // Amplify is read as a JSON array of objects; any whose "area" equals areaId counts.
        if (!string.IsNullOrEmpty(Amplify)) {
            JToken token = JsonConvert.DeserializeObject<JToken>(this.Amplify);
            var jArray = token.ToJArray ();
            foreach (JToken t in jArray) {
                if ((int)t ["area"] == areaId) {
                    return true;
                }
            }
        }
        return false;
    }
}
