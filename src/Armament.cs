using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using Master;

/// <summary>
/// An armament the user owns (武装), as the server sends it. Slot 0 holds the native ability,
/// slots 1 to SlotNum can take abilities, and the slots above SlotNum are sealed.
/// </summary>
public class Armament
{
	public const int MAX_SLOT = 4;

	public long Id;
	public int ArmId;
	public int Level;
	public int SlotNum;
	public bool Protected;
	public bool Unopen;
	public bool Discovery;

	// 個体値 (0 = none); added to the template's values
	public int FixedHp;
	public int FixedAttack;
	public int FixedDefense;

	public int SoulId0;
	public int SoulLevel0;
	public int SoulId1;
	public int SoulLevel1;
	public int SoulId2;
	public int SoulLevel2;
	public int SoulId3;
	public int SoulLevel3;

	public class PowerupInfo
	{
		public bool Enable;
		public int Rate;
	}

	public class AppendAbilityInfo
	{
		public Ability Ability;
		public double[] Probabilities = new double[0];
		public float TotalProbability;
		public bool InvalidKind;
	}

	/// <summary>null for an ArmId the master doesn't hold (the list's "none" entry has 0).</summary>
	[JsonIgnore]
	public ArmamentTemplate Template {
		get {
			ArmamentTemplate t;
			ArmamentTemplate.Dict.TryGetValue(ArmId, out t);
			return t;
		}
	}

	[JsonIgnore]
	public ArmKind ArmKind {
		get {
			switch (Template.Kind) {
			case "W":
				return ArmKind.Weapon;
			case "S":
				return ArmKind.Shield;
			case "M":
				return ArmKind.Material;
			default:
				return ArmKind.Stone;
			}
		}
	}

	[JsonIgnore] public string Name { get { return Template.Name; } }
	[JsonIgnore] public int Rarity { get { return Template.Rarity; } }
	[JsonIgnore] public string Property { get { return Template.Property; } }
	[JsonIgnore] public int MaxLevel { get { return Template.MaxLevel; } }
	[JsonIgnore] public int Gold { get { return Template.Gold; } }
	[JsonIgnore] public int Hp { get { return Template.Hp + Template.HpUp * Level + FixedHp; } }
	[JsonIgnore] public int Attack { get { return Template.Attack + Template.AttackUp * Level + FixedAttack; } }
	[JsonIgnore] public int Defense { get { return Template.Defense + Template.DefenseUp * Level + FixedDefense; } }

	/// <summary>Only weapons and shields can be equipped; materials and stones feed merges.</summary>
	[JsonIgnore]
	public bool IsEquipable {
		get { return ArmKind == ArmKind.Weapon || ArmKind == ArmKind.Shield; }
	}

	/// <summary>The value the kind is about: attack for a weapon, defense for a shield.</summary>
	[JsonIgnore]
	public string StatusStr {
		get {
			switch (ArmKind) {
			case ArmKind.Weapon:
				return string.Empty + Attack;
			case ArmKind.Shield:
				return string.Empty + Defense;
			default:
				return string.Empty;
			}
		}
	}

	[JsonIgnore]
	public string StatusIcon {
		get {
			switch (ArmKind) {
			case ArmKind.Weapon:
				return "pvp_statusicon_total_attack";
			case ArmKind.Shield:
				return "pvp_statusicon_total_defense";
			default:
				return string.Empty;
			}
		}
	}

	public string GetNameWithLevel()
	{
		return Level > 0 ? Name + "+" + Level : Name;
	}

	/// <summary>Every slot, in order, with its state; empty slots included.</summary>
	[JsonIgnore]
	public Ability[] AbilitiesWithEmpty {
		get {
			var ids = new[] { SoulId0, SoulId1, SoulId2, SoulId3 };
			var levels = new[] { SoulLevel0, SoulLevel1, SoulLevel2, SoulLevel3 };
			var abilities = new Ability[MAX_SLOT];
			for (int i = 0; i < MAX_SLOT; i++) {
				Ability.StatusInfo status;
				if (i == 0) {
					status = ids[i] != 0 ? Ability.StatusInfo.Native : Ability.StatusInfo.None;
				} else if (i > SlotNum) {
					status = Ability.StatusInfo.Sealed;
				} else {
					status = ids[i] != 0 ? Ability.StatusInfo.Normal : Ability.StatusInfo.Blank;
				}
				abilities[i] = status == Ability.StatusInfo.Native || status == Ability.StatusInfo.Normal
					? new Ability(ids[i], levels[i], status)
					: new Ability(0, 0, status);
			}
			return abilities;
		}
	}

	/// <summary>The abilities the armament holds, without the empty slots.</summary>
	[JsonIgnore]
	public Ability[] Abilities {
		get { return AbilitiesWithEmpty.Where(a => !a.IsEmpty).ToArray(); }
	}

	/// <summary>"held/open", the open slots being the native one and the unsealed ones.</summary>
	public string GetAbilityTxtCount()
	{
		var slots = AbilitiesWithEmpty;
		return Abilities.Length + "/" + slots.Count(a => !a.IsSealed && !a.IsNone);
	}

	/// <summary>
	/// Whether material can power up baseArm: another piece of the same armament, or a stone,
	/// while baseArm is below its max level. A stone gives its own rate, the same armament 100.
	/// </summary>
	public static PowerupInfo GetPowerupInfo(Armament baseArm, Armament material)
	{
		var info = new PowerupInfo();
		if (baseArm == null || material == null || baseArm.Id == material.Id || baseArm.Level >= baseArm.MaxLevel) {
			return info;
		}
		if (material.ArmKind == ArmKind.Stone) {
			info.Enable = true;
			info.Rate = material.Template.PowerupRate;
		} else if (material.ArmId == baseArm.ArmId) {
			info.Enable = true;
			info.Rate = 100;
		}
		return info;
	}

	/// <summary>The ability a fang passes on to an armament of the kind (weapon or shield).</summary>
	static int AbilityIdOf(MonsterFang fang, ArmKind kind)
	{
		return kind == ArmKind.Shield ? fang.Template.ShieldAbilityId : fang.Template.WeaponAbilityId;
	}

	/// <summary>
	/// Chance per slot (same order as AbilitiesWithEmpty) that merging the fangs raises its
	/// ability a level: each fang passing on that ability adds the ability's rate; at most 1, and
	/// 0 for empty slots and abilities at their max level.
	/// </summary>
	public static float[] GetMergeAbilityInfo(Armament arm, IEnumerable<MonsterFang> fangs)
	{
		var abilities = arm.AbilitiesWithEmpty;
		var rates = new float[abilities.Length];
		for (int i = 0; i < abilities.Length; i++) {
			var ability = abilities[i];
			if (ability.IsEmpty || ability.Level >= ability.MaxLevel) {
				continue;
			}
			int count = fangs.Count(f => f != null && AbilityIdOf(f, arm.ArmKind) == ability.AbilityId);
			rates[i] = Math.Min(1f, count * ability.Template.LevelUpRate / 100f);
		}
		return rates;
	}

	/// <summary>
	/// What appending an ability from the fangs gives: the first fang's ability (for the
	/// armament's kind), each fang's chance (the ability's append rate when it passes on the same
	/// ability, else 0) and their sum, at most 1. InvalidKind: the armament already holds an
	/// ability of that type. No ability when the first fang has none.
	/// </summary>
	public static AppendAbilityInfo GetAppendAbilityInfo(Armament arm, IEnumerable<MonsterFang> fangs)
	{
		var list = fangs.ToList();
		var info = new AppendAbilityInfo();
		if (list.Count == 0 || list[0] == null) {
			return info;
		}
		int abilityId = AbilityIdOf(list[0], arm.ArmKind);
		if (!AbilityTemplate.Dict.ContainsKey(abilityId)) {
			return info;
		}
		info.Ability = new Ability(abilityId, 1, Ability.StatusInfo.Normal);
		info.Probabilities = list.Select(f => f != null && AbilityIdOf(f, arm.ArmKind) == abilityId ? info.Ability.Template.AppendRate / 100.0 : 0.0).ToArray();
		info.TotalProbability = (float)Math.Min(1.0, info.Probabilities.Sum());
		info.InvalidKind = arm.Abilities.Any(a => a.Type == info.Ability.Type);
		return info;
	}

	/// <summary>The ability the fang passes on to a weapon or a shield, at level 1.</summary>
	public static AppendAbilityInfo GetAppendAbilityInfoByFang(MonsterFang fang, ArmKind kind)
	{
		var info = new AppendAbilityInfo();
		int abilityId = AbilityIdOf(fang, kind);
		if (AbilityTemplate.Dict.ContainsKey(abilityId)) {
			info.Ability = new Ability(abilityId, 1, Ability.StatusInfo.Normal);
		}
		return info;
	}

	public IObservable<bool> ConfirmRemoveAbility(int slotIdx)
	{
		var result = new AsyncSubject<bool>();
		var ability = AbilitiesWithEmpty[slotIdx];
		CommonDialog.Instance.Open2(StringManager.T("System:ABILITY_REMOVE_CONFIRM_TITLE"),
			StringManager.T("System:ABILITY_REMOVE_CONFIRM", ability.Name), n => {
				result.OnNext(n == 0);
				result.OnCompleted();
			}, "DEFAULT_YES", "DEFAULT_NO");
		return result;
	}

	/// <summary>Empties the slot on the server; the user's copy is replaced by the answer.</summary>
	public IObservable<Armament> RemoveAbility(int slotIdx)
	{
		var req = new JObject {
			{ "base_id", Id },
			{ "slot_idx", slotIdx },
		};
		return WebApiManager.Request("armament/remove_soul", req).Select(res => {
			var armAfter = JsonUtil.Deserialize<Armament>(res["arm"]);
			Singleton<UserData>.Instance.UserArms.UpdateArmament(armAfter);
			return armAfter;
		});
	}
}

/// <summary>
/// One slot of an armament: the ability (soul) it holds and its level, or the slot's state when
/// it holds none.
/// </summary>
public class Ability
{
	// ability.StatusをNONE=0, BLANK, NORMAL, SEALED
	public enum StatusInfo
	{
		None = 0,
		Blank,
		Normal,
		Sealed,
		Native,
	}

	public readonly int AbilityId;
	public readonly int Level;
	public readonly StatusInfo Status;

	public Ability(int abilityId, int level, StatusInfo status)
	{
		AbilityId = abilityId;
		Level = level;
		Status = status;
	}

	public AbilityTemplate Template {
		get {
			AbilityTemplate t;
			AbilityTemplate.Dict.TryGetValue(AbilityId, out t);
			return t;
		}
	}

	public bool IsEmpty { get { return AbilityId == 0; } }
	public bool IsNone { get { return Status == StatusInfo.None; } }
	public bool IsBlank { get { return Status == StatusInfo.Blank; } }
	public bool IsSealed { get { return Status == StatusInfo.Sealed; } }
	public bool IsNative { get { return Status == StatusInfo.Native; } }

	public string Name { get { return Template.Name; } }
	public string Desc { get { return Template.Desc; } }
	public string Type { get { return Template.Type; } }
	public int MaxLevel { get { return Template.MaxLevel; } }
	public AbilityTemplate.Types.Special Special { get { return Template.Special; } }
	/// <summary>What the ability applies to ("all", a property or an attribute).</summary>
	public string Param { get { return Template.Param; } }
	/// <summary>The skill it invokes, as JSON; empty for none.</summary>
	public string Json { get { return Template.Json; } }

	/// <summary>The ability's value at its level.</summary>
	public int Num { get { return NumOfLevel(Level); } }

	/// <summary>The value at lv (1 is the first entry); the last entry above the table.</summary>
	public int NumOfLevel(int lv)
	{
		var nums = Template.NumsList;
		if (nums.Count == 0) {
			return 0;
		}
		return nums[Math.Max(0, Math.Min(lv, nums.Count) - 1)];
	}

	public string NameWithLevel()
	{
		return Name + " Lv" + Level;
	}
}
