/*
 * Holds a roguelike player's run state on top of CharacterData. This includes timed sensing,
 * damage-floor and element effects, hunger, arrows, bag contents, equipped fangs and armaments,
 * reward rate multipliers, kill and brave chain tracking, and record counters. The constructor
 * allocates the fixed containers once, and Reset refills them from UserData for a new run; Reset
 * calls Reset on the slot objects the constructor made, so construction must come first.
 * ContinueReset and StageStartReset clear narrower subsets, keeping bag, fangs and records.
 * UpdateElement derives elementType from the equipped fangs, while UpdateHaste, UpdateSlow and
 * ClearSlow keep haste and slow from both being active.
 */
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;
using Newtonsoft.Json.Linq;

using static RogueLib.MAP.Spawn.Enemys;

namespace RogueLib.PLAYER
{
	public abstract class DATA : CharacterData {
		#region STATUSAILMENT
		/// <summary>
		/// Each timed effect below follows one pattern: a remaining count, an Is flag that is true
		/// only while the count is above zero, and a Digestion method. Digestion hands the field by
		/// reference to Calculation.newStateRateCount so the helper can change it in place, and it
		/// returns the helper's result unchanged.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _mapEyeRateCount;
		public int mapEyeRateCount {
			get { return _mapEyeRateCount; }
			set { _mapEyeRateCount = value; }
		}
		/// <summary>
		/// A negative count reads as false here, but IsStatusAilment tests for nonzero, so a
		/// negative count still counts as an ailment there.
		/// </summary>
		public bool IsMapEye { get { return _mapEyeRateCount > 0; } }
		public bool DigestionMapEye() { return Calculation.newStateRateCount(ref _mapEyeRateCount); }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _enemyEyeRateCount;
		public int enemyEyeRateCount {
			get { return _enemyEyeRateCount; }
			set { _enemyEyeRateCount = value; }
		}
		public bool IsEnemyEye { get { return _enemyEyeRateCount > 0; } }
		public bool DigestionEnemyEye() { return Calculation.newStateRateCount(ref _enemyEyeRateCount); }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _itemEyeRateCount;
		public int itemEyeRateCount {
			get { return _itemEyeRateCount; }
			set { _itemEyeRateCount = value; }
		}
		public bool IsItemEye { get { return _itemEyeRateCount > 0; } }
		public bool DigestionItemEye() { return Calculation.newStateRateCount(ref _itemEyeRateCount); }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _trapEyeRateCount;
		public int trapEyeRateCount {
			get { return _trapEyeRateCount; }
			set { _trapEyeRateCount = value; }
		}
		public bool IsTrapEye { get { return _trapEyeRateCount > 0; } }
		public bool DigestionTrapEye() { return Calculation.newStateRateCount(ref _trapEyeRateCount); }

		/// <summary>
		/// The damage floor count is one of the five counts IsStatusAilment checks. Reset,
		/// ResetStatusAilment and StageStartReset all zero it.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _damageFloorRateCount;
		public int damageFloorRateCount {
			get { return _damageFloorRateCount; }
			set { _damageFloorRateCount = value; }
		}
		public bool IsDamageFloor { get { return _damageFloorRateCount > 0; } }
		public bool DigestionDamageFloor() { return Calculation.newStateRateCount(ref _damageFloorRateCount); }
		/// <summary>
		/// Reset sets every amplifier to 1.0. ResetStatusAilment and StageStartReset leave the
		/// amplifiers unchanged, so a value set during a stage persists until the next Reset.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierDamageFloor;
		public float amplifierDamageFloor {
			get { return _amplifierDamageFloor; }
			set { _amplifierDamageFloor = value; }
		}

		/// <summary>
		/// The five element attribute counts are zeroed by Reset and ResetStatusAilment but not by
		/// StageStartReset. They are also not consulted by IsStatusAilment.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attributeFireRateCount;
		public int attributeFireRateCount {
			get { return _attributeFireRateCount; }
			set { _attributeFireRateCount = value; }
		}
		public bool IsAttributeFire { get { return _attributeFireRateCount > 0; } }
		public bool DigestionAttributeFire() { return Calculation.newStateRateCount(ref _attributeFireRateCount); }
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierAttributeFire;
		public float amplifierAttributeFire {
			get { return _amplifierAttributeFire; }
			set { _amplifierAttributeFire = value; }
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attributeWaterRateCount;
		public int attributeWaterRateCount {
			get { return _attributeWaterRateCount; }
			set { _attributeWaterRateCount = value; }
		}
		public bool IsAttributeWater { get { return _attributeWaterRateCount > 0; } }
		public bool DigestionAttributeWater() { return Calculation.newStateRateCount(ref _attributeWaterRateCount); }
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierAttributeWater;
		public float amplifierAttributeWater {
			get { return _amplifierAttributeWater; }
			set { _amplifierAttributeWater = value; }
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attributeTreeRateCount;
		public int attributeTreeRateCount {
			get { return _attributeTreeRateCount; }
			set { _attributeTreeRateCount = value; }
		}
		public bool IsAttributeTree { get { return _attributeTreeRateCount > 0; } }
		public bool DigestionAttributeTree() { return Calculation.newStateRateCount(ref _attributeTreeRateCount); }
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierAttributeTree;
		public float amplifierAttributeTree {
			get { return _amplifierAttributeTree; }
			set { _amplifierAttributeTree = value; }
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attributeLightRateCount;
		public int attributeLightRateCount {
			get { return _attributeLightRateCount; }
			set { _attributeLightRateCount = value; }
		}
		public bool IsAttributeLight { get { return _attributeLightRateCount > 0; } }
		public bool DigestionAttributeLight() { return Calculation.newStateRateCount(ref _attributeLightRateCount); }
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierAttributeLight;
		public float amplifierAttributeLight {
			get { return _amplifierAttributeLight; }
			set { _amplifierAttributeLight = value; }
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attributeDarkRateCount;
		public int attributeDarkRateCount {
			get { return _attributeDarkRateCount; }
			set { _attributeDarkRateCount = value; }
		}
		public bool IsAttributeDark { get { return _attributeDarkRateCount > 0; } }
		public bool DigestionAttributeDark() { return Calculation.newStateRateCount(ref _attributeDarkRateCount); }
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _amplifierAttributeDark;
		public float amplifierAttributeDark {
			get { return _amplifierAttributeDark; }
			set { _amplifierAttributeDark = value; }
		}
		#endregion

		#region PLAYER_DATA
		/// <summary>
		/// Allocates 3 fang slots, 64 bag slots and 8-entry element tables at 100, and later
		/// methods reuse these objects in place. equippedArmament, getFangs and usedFangIds stay
		/// unset until Reset, so AddUsedFangId fails before Reset has created its list.
		/// </summary>
		public DATA ()
		{
			// むね色々初期化
			equippedFangs = new FANG[3];
			for(int i = 0; i < equippedFangs.Length; ++i) equippedFangs[i] = new FANG();
			equippedArmament = null;
			bag = new BAG[64];
			for(int i = 0; i < bag.Length; ++i) bag[i] = new BAG();
			adjust = new PLAYERADJUST();

			elementAttack = new int [] { 100, 100, 100, 100, 100, 100, 100, 100 };
			elementDefense = new int [] { 100, 100, 100, 100, 100, 100, 100, 100 };

			exbag = new List<EXBAG>();
		}

		/// <summary>
		/// Reset calls adjust.Reset(true), while ContinueReset calls adjust.Reset(true, true).
		/// </summary>
		public PLAYERADJUST adjust;

		// キャラ情報
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _name;
		public string name {
			get { return _name; }
			set { _name = value; }
		}
		private int _experience;
		public int experience {
			get { return _experience; }
			set { _experience = value; }
		}
		/// <summary>
		/// Adds value, clamps the total to the range from 0 to the current stage's maximum, and
		/// returns the change actually applied. For example, 90 + 20 with a maximum of 100 stores
		/// 100 and returns 10, while 5 - 10 stores 0 and returns -5. The stage maximum is read from
		/// MapManager only when the sum is not negative.
		/// </summary>
		public int AddExperience(int value)
		{
			int before = _experience;
			_experience += value;
			if (_experience < 0) _experience = 0;
			else {
				int max = MapManager.Instance.DungeonData.GetStageMaxExp();
				if (_experience > max) _experience = max;
			}
			return (_experience - before);
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _strength;
		public int strength {
			get { return _strength; }
			set { _strength = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _maxStrength;
		public int maxStrength {
			get { return _maxStrength; }
			set { _maxStrength = value; }
		}

		/// <summary>
		/// These three percentages are set to 100 by both Reset and ContinueReset.
		/// </summary>
		private int _strengthPercent;
		public int strengthPercent {
			get { return _strengthPercent; }
			set { _strengthPercent = value; }
		}
		private int _attackPercent;
		public int attackPercent {
			get { return _attackPercent; }
			set { _attackPercent = value; }
		}
		private int _defensePercent;
		public int defensePercent {
			get { return _defensePercent; }
			set { _defensePercent = value; }
		}

		/// <summary>
		/// Reset starts additionalHunger at 2, satiety at 20 and maxSatiety at 999. ContinueReset
		/// keeps maxSatiety and uses it as the ceiling.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _additionalHunger;
		public int additionalHunger {
			get { return _additionalHunger; }
			set { _additionalHunger = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hungerCounter;
		public int hungerCounter {
			get { return _hungerCounter; }
			set { _hungerCounter = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _satiety;
		public int satiety {
			get { return _satiety; }
			set { _satiety = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _maxSatiety;
		public int maxSatiety {
			get { return _maxSatiety; }
			set { _maxSatiety = value; }
		}

		private float _recoveryPoint;
		public float recoveryPoint {
			get { return _recoveryPoint; }
			set { _recoveryPoint = value; }
		}

		/// <summary>
		/// Reset takes maxCost from UserData.Instance.CostMax and sets cost to the summed Cost of
		/// the equipped fangs, with an empty slot counting as 0.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _maxCost;
		public int maxCost {
			get { return _maxCost; }
			set { _maxCost = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _cost;
		public int cost {
			get { return _cost; }
			set { _cost = value; }
		}

		private int _fang;
		public int fang {
			get { return _fang; }
			set { _fang = value; }
		}

		// 装備
		public FANG[] equippedFangs;
		/// <summary>
		/// Reset fills this from the user's current armament set, one ARMAMENT per entry, or sets
		/// it to null when UserData or its arms are missing.
		/// </summary>
		public ARMAMENT[] equippedArmament;
		public BAG[] bag;
		public List<EXBAG> exbag;

		/// <summary>
		/// Every call appends a new entry without merging it into an existing entry with the same
		/// id. IsInBagItem therefore sums across all entries.
		/// </summary>
		public void AddStackItem(int id, int value)
		{
			exbag.Add(new EXBAG(id, value));
		}

		// 属性
		public ELEMENT.TYPE elementType;

		// 矢
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _arrow;
		public int arrow {
			get { return _arrow; }
			set { _arrow = value; }
		}
		/// <summary>
		/// Clamps the arrow count to 0..99. Dropping below zero returns the count held before, as a
		/// positive number: 3 + (-5) stores 0 and returns 3. Rising above 99 returns the capped
		/// gain, so 95 + 10 stores 99 and returns 4. Otherwise it returns value unchanged.
		/// </summary>
		public int AddArrow(int value)
		{
			int before = _arrow;
			_arrow += value;
			if (_arrow < 0) {
				_arrow = 0;
				return before;
			} else if (_arrow > 99) {
				_arrow = 99;
				return (_arrow - before);
			}
			return value;
		}
		public bool IsMaxArrow() { return _arrow == 99; }
		/// <summary>
		/// The test uses &gt;=, so it is also true when the sum lands exactly on 99; for example 90
		/// + 9 gives true.
		/// </summary>
		public bool IsOverMaxArrow(int arrow) { return (_arrow + arrow) >= 99; }
		public bool IsHaveArrow { get { return _arrow > 0; } }
		/// <summary>
		/// Unlike AddArrow, this does not clamp at zero. IsHaveArrow reports whether any arrow is
		/// left.
		/// </summary>
		public void SubArrow1() { _arrow -= 1; }

		/// <summary>
		/// Booleans are kept as a byte, where true writes 1 and any nonzero byte reads as true.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredByte _isNightEyeBit;
		public bool IsNightEye {
			get { return _isNightEyeBit == 0 ? false : true; }
			set { _isNightEyeBit = (byte)(value ? 1 : 0); }
		}
		/// <summary>
		/// The raw byte can be set directly, and any nonzero value then reads as true. UpdateSlow
		/// sets the flag, ClearSlow clears it, and Reset, ContinueReset and StageStartReset zero
		/// it.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredByte _isCompulsionTurnRecoveryBit;
		public byte isCompulsionTurnRecoveryBit {
			get { return _isCompulsionTurnRecoveryBit; }
			set { _isCompulsionTurnRecoveryBit = value; }
		}
		public bool IsCompulsionTurnRecovery {
			get { return _isCompulsionTurnRecoveryBit == 0 ? false : true; }
			set { _isCompulsionTurnRecoveryBit = (byte)(value ? 1 : 0); }
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredByte _isUsedItemBit;
		public byte isUsedItemBit {
			get { return _isUsedItemBit; }
			set { _isUsedItemBit = value; }
		}
		public bool IsUsedItem {
			get { return _isUsedItemBit == 0 ? false : true; }
			set { _isUsedItemBit = (byte)(value ? 1 : 0); }
		}
		/// <summary>
		/// Reads the required amount from "val" (default 0) and the item code from "itemCode"
		/// (default empty). It subtracts matching stack sizes and returns true as soon as the
		/// running total reaches the amount; for example, val 5 with stacks of 3 and 2 goes 5 → 2 →
		/// 0 and returns true. With no matching item it returns false, even when val is 0.
		/// </summary>
		public bool IsInBagItem(JObject json)
		{
			int num = json.GetOrDefault<int>("val", 0);
			string code = json.GetOrDefault<string>("itemCode", string.Empty);
			foreach (var item in bag) {
				if (item.itemNo == 0 || item.itemNo == item.parentNo) continue; // 空白もしくは親もしくは装備中
				// "all" matches any occupied bag slot. The exbag loop below compares codes only,
				// so there "all" matches only an item whose ItemCode is literally "all".
				if (code == "all" || ExcelDataManager.Instance.GetItemData(item.excelId).ItemCode == code) {
					num -= item.stackCount;
					if (num <= 0) return true;
				}
			}
			foreach (var item in exbag) {
				if (ExcelDataManager.Instance.GetItemData(item.itemId).ItemCode == code) {
					num -= item.itemNum;
					if (num <= 0) return true;
				}
			}
			return false;
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredByte _isUsedSkillBit;
		public byte isUsedSkillBit {
			get { return _isUsedSkillBit; }
			set { _isUsedSkillBit = value; }
		}
		public bool IsUsedSkill {
			get { return _isUsedSkillBit == 0 ? false : true; }
			set { _isUsedSkillBit = (byte)(value ? 1 : 0); }
		}

		public int[] elementAttack;
		public int[] elementDefense;

		private List<DropFangs> _getFangs;
		public List<DropFangs> getFangs {
			get { return _getFangs; }
			set { _getFangs = value; }
		}

		/// <summary>
		/// Reset and StageStartReset zero this.
		/// </summary>
		private int _visitRoomBit;
		public int visitRoomBit {
			get { return _visitRoomBit; }
			set { _visitRoomBit = value; }
		}

		/// <summary>
		/// Reset returns all seven rate fields to 1.0, and ContinueReset leaves them unchanged.
		/// </summary>
		private float _stepRate;
		public float stepRate {
			get { return _stepRate; }
			set { _stepRate = value; }
		}
		private float _goldRate;
		public float goldRate {
			get { return _goldRate; }
			set { _goldRate = value; }
		}
		private float _expRate;
		public float expRate {
			get { return _expRate; }
			set { _expRate = value; }
		}
		private float _burstRate;
		public float burstRate {
			get { return _burstRate; }
			set { _burstRate = value; }
		}
		private float _itemRate;
		public float itemRate {
			get { return _itemRate; }
			set { _itemRate = value; }
		}
		private float _armRate;
		public float armRate {
			get { return _armRate; }
			set { _armRate = value; }
		}
		private float _exStackItemRate;
		public float exStackItemRate {
			get { return _exStackItemRate; }
			set { _exStackItemRate = value; }
		}

		private int _killCountInTurn;
		public int killCountInTurn {
			get { return _killCountInTurn; }
			set { _killCountInTurn = value; }
		}
		private int _killChainCount;
		public int killChainCount {
			get { return _killChainCount; }
			set { _killChainCount = value; }
		}

		private bool _braveChainInTurn;
		public bool braveChainInTurn {
			get { return _braveChainInTurn; }
			set { _braveChainInTurn = value; }
		}
		private bool _braveSkillInTurn;
		public bool braveSkillInTurn {
			get { return _braveSkillInTurn; }
			set { _braveSkillInTurn = value; }
		}
		/// <summary>
		/// Holds a fixed 15 entries. Reset does not clear them.
		/// </summary>
		private bool[] _braveSkillsInTurn = new bool[15];
		public bool[] braveSkillsInTurn {
			get { return _braveSkillsInTurn; }
			set { _braveSkillsInTurn = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isBraveZoneSoul;
		public bool IsBraveZoneSoul {
			get { return _isBraveZoneSoul; }
			set { _isBraveZoneSoul = value; }
		}
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isSatietyZeroTurn;
		public bool IsSatietyZeroTurn {
			get { return _isSatietyZeroTurn; }
			set { _isSatietyZeroTurn = value; }
		}

		private int _braveChainCount;
		public int braveChainCount {
			get { return _braveChainCount; }
			set { _braveChainCount = value; }
		}
		/// <summary>
		/// Scales linearly with the chain count: 3 chains with the default setting of 0.1 give 0.3.
		/// </summary>
		public float braveChainBonus() { return (braveChainCount * Configure.GetFloat("Game.BraveChainBonus", 0.1f)); }
		private int _overkillCount;
		public int overkillCount {
			get { return _overkillCount; }
			set { _overkillCount = value; }
		}
		private int _maxBraveGuage;
		public int maxBraveGuage {
			get { return _maxBraveGuage; }
			set { _maxBraveGuage = value; }
		}

		/// <summary>
		/// Reset sets the kill type to NONE and killTypeParam to 0, along with the per-turn kill
		/// and overkill counters.
		/// </summary>
		public enum KILLTYPE { NONE, NORMAL, MULTI, CHAIN, DANGER, OVERKILL, SAMURAI }
		private KILLTYPE _killType;
		public KILLTYPE killType {
			get { return _killType; }
			set { _killType = value; }
		}
		private int _killTypeParam;
		public int killTypeParam {
			get { return _killTypeParam; }
			set { _killTypeParam = value; }
		}

		// 目覚め
		private int _wakeupCall;
		public int wakeupCall {
			get { return _wakeupCall; }
			set { _wakeupCall = value; }
		}

		// 実績用
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countKilledEnemy;
		public int countKilledEnemy {
			get { return _countKilledEnemy; }
			set { _countKilledEnemy = value; }
		}
		/// <summary>
		/// Each record counter stops at int.MaxValue instead of wrapping. Reset zeroes them all,
		/// and ContinueReset keeps them.
		/// </summary>
		public void CountupKilledEnemy() { if (_countKilledEnemy < int.MaxValue) _countKilledEnemy += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countSwingStaff;
		public int countSwingStaff {
			get { return _countSwingStaff; }
			set { _countSwingStaff = value; }
		}
		public void CountupSwingStaff() { if (_countSwingStaff < int.MaxValue) _countSwingStaff += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countShotArrow;
		public int countShotArrow {
			get { return _countShotArrow; }
			set { _countShotArrow = value; }
		}
		public void CountupShotArrow() { if (_countShotArrow < int.MaxValue) _countShotArrow += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countReadScrool;
		public int countReadScrool {
			get { return _countReadScrool; }
			set { _countReadScrool = value; }
		}
		public void CountupReadScrool() { if (_countReadScrool < int.MaxValue) _countReadScrool += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countDrinkPotion;
		public int countDrinkPotion {
			get { return _countDrinkPotion; }
			set { _countDrinkPotion = value; }
		}
		public void CountupDrinkPotion() { if (_countDrinkPotion < int.MaxValue) _countDrinkPotion += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countUseSkill;
		public int countUseSkill {
			get { return _countUseSkill; }
			set { _countUseSkill = value; }
		}
		public void CountupUseSkill() { if (_countUseSkill < int.MaxValue) _countUseSkill += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countBootedTrap;
		public int countBootedTrap {
			get { return _countBootedTrap; }
			set { _countBootedTrap = value; }
		}
		public void CountupBootedTrap() { if (_countBootedTrap < int.MaxValue) _countBootedTrap += 1; }

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countMaxCombo;
		public int countMaxCombo {
			get { return _countMaxCombo; }
			set { _countMaxCombo = value; }
		}
		/// <summary>
		/// Keeps a high-water mark and returns true only when cnt is strictly larger than the
		/// stored value, so an equal value returns false.
		/// </summary>
		public bool UpdateCountMaxCombo(int cnt)
		{
			if (_countMaxCombo < cnt) { _countMaxCombo = cnt; return true; }
			return false;
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countMaxHitPoint;
		public int countMaxHitPoint {
			get { return _countMaxHitPoint; }
			set { _countMaxHitPoint = value; }
		}
		public bool UpdateCountMaxHitPoint(int cnt)
		{
			if (_countMaxHitPoint < cnt) { _countMaxHitPoint = cnt; return true; }
			return false;
		}

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _countSacrifice;
		public int countSacrifice {
			get { return _countSacrifice; }
			set { _countSacrifice = value; }
		}

		// その他（固有データ）
		public List<long> usedFangIds;
		/// <summary>
		/// The int id widens to long to match the list, which receives the equipped fang ids during
		/// Reset.
		/// </summary>
		public void AddUsedFangId(int id) { usedFangIds.Add(id); }


	#region INITIALIZE
	/// <summary>
	/// base.Reset runs first, and the equipped fangs are then loaded from UserData. The cost sum,
	/// burst costs and armaments that follow all read those freshly set slots, so this order is
	/// required.
	/// </summary>
	public override void Reset ()
	{
		// キャラID初期化
		base.Reset();

		// キャラ情報
    _name = (CodeStage.AntiCheat.ObscuredTypes.ObscuredString) StringManager.T("System:PLAYER_DEFAULT_NAME");
    _experience = 0;

		_strength = 0;
		_maxStrength = _strength;

		_strengthPercent = 100;
		_attackPercent = 100;
		_defensePercent = 100;

    _additionalHunger = 2;
		_hungerCounter = 0;
    _satiety = 20;
    _maxSatiety = 999;
		_recoveryPoint = 0.0f;

    _maxCost = UserData.Instance.CostMax;
		_cost = 0;

		_fang = 0;

		for (int i = 0; i < equippedFangs.Length; ++i) equippedFangs[i].Reset();
		equippedArmament = null;
		for (int i = 0; i < bag.Length; ++i) bag[i].Reset();
		_arrow = 0;

		_isNightEyeBit = 0;
		_isCompulsionTurnRecoveryBit = 0;

		// 状態初期化
		adjust.Reset(true);

		for (int i = 0; i < elementAttack.Length; ++i) elementAttack[i] = 100;
		for (int i = 0; i < elementDefense.Length; ++i) elementDefense[i] = 100;

		_getFangs = new List<DropFangs>();
		_visitRoomBit = 0;

		_stepRate = 1.0f;
		_goldRate = 1.0f;
		_expRate = 1.0f;
		_burstRate = 1.0f;
		_itemRate = 1.0f;
		_armRate = 1.0f;
		_exStackItemRate = 1.0f;

		_killCountInTurn = 0;
		_killChainCount = 0;
		_overkillCount = 0;
		_killType = KILLTYPE.NONE;
		_killTypeParam = 0;

		_isBraveZoneSoul = false;
		_braveChainCount = 0;
		_braveChainInTurn = false;
		_braveSkillInTurn = false;

		_wakeupCall = 0;

		// 記録初期化
		_countKilledEnemy = 0;
		_countSwingStaff = 0;
		_countShotArrow = 0;
		_countReadScrool = 0;
		_countDrinkPotion = 0;
		_countUseSkill = 0;
		_countBootedTrap = 0;
		_countMaxCombo = 0;
		_countMaxHitPoint = 0;
		_countSacrifice = 0;

		// The list is created before the fang loop below appends to it.
		usedFangIds = new List<long>();

		// ステータス異常初期化
		_damageFloorRateCount = 0;
		_attributeFireRateCount = 0;
		_attributeWaterRateCount = 0;
		_attributeTreeRateCount = 0;
		_attributeLightRateCount = 0;
		_attributeDarkRateCount = 0;

		_amplifierDamageFloor = 1.0f;
		_amplifierAttributeFire = 1.0f;
		_amplifierAttributeWater = 1.0f;
		_amplifierAttributeTree = 1.0f;
		_amplifierAttributeLight = 1.0f;
		_amplifierAttributeDark = 1.0f;

		// Reads exactly indices 0 to 2 of UserData.Instance.EquipFangs. A null entry still goes to
		// SetFang but adds no id to usedFangIds.
		for (int i = 0; i < 3; ++i) {
			var tmp = UserData.Instance.EquipFangs[i];
			equippedFangs[i].SetFang (tmp);
			if (tmp != null) usedFangIds.Add (tmp.Id);
		}

		_cost = equippedFangs.Sum (f => f.fang == null ? 0 : f.fang.Cost);

		// Each slot's burst cost adds half of every earlier slot's base cost to its own, truncated
		// to int. With base costs 10, 20 and 30 the slots get 10, 25 and (int)(5 + 10 + 30) = 45.
		equippedFangs[0].burstCost = equippedFangs[0].baseBurstCost;
		equippedFangs[1].burstCost = (int)(equippedFangs[0].baseBurstCost * 0.5f + equippedFangs[1].baseBurstCost);
		equippedFangs[2].burstCost = (int)(equippedFangs[0].baseBurstCost * 0.5f + equippedFangs[1].baseBurstCost * 0.5f + equippedFangs[2].baseBurstCost);

		if (UserData.Instance != null && UserData.Instance.UserArms != null) {
			var arms = UserData.Instance.UserArms.GetCurrentArmamentSet();
			equippedArmament = new ARMAMENT[arms.Length];
			for (int i = 0; i < arms.Length; ++i) {
				equippedArmament[i] = new ARMAMENT();
				equippedArmament[i].SetArmament(arms[i]);
			}
		}
		else equippedArmament = null;
  }

	/// <summary>
	/// Besides the base checks, only the four sensing counts and the damage floor count are tested.
	/// Any nonzero value, negative included, returns true.
	/// </summary>
	public override bool IsStatusAilment()
	{
		if (base.IsStatusAilment()) return true;

		if (_mapEyeRateCount != 0) return true;
		if (_enemyEyeRateCount != 0) return true;
		if (_itemEyeRateCount != 0) return true;
		if (_trapEyeRateCount != 0) return true;

		if (_damageFloorRateCount != 0) return true;

		return false;
	}
	/// <summary>
	/// The base reset always receives false, whatever argument arrives here. When withoutPassive is
	/// true, only this class's counts are kept, and the amplifiers are never touched.
	/// </summary>
	public override void ResetStatusAilment(bool withoutPassive = false)
	{
		base.ResetStatusAilment(false);
		if (withoutPassive) return;
		_mapEyeRateCount = 0;
		_enemyEyeRateCount = 0;
		_itemEyeRateCount = 0;
		_trapEyeRateCount = 0;

		_damageFloorRateCount = 0;
		_attributeFireRateCount = 0;
		_attributeWaterRateCount = 0;
		_attributeTreeRateCount = 0;
		_attributeLightRateCount = 0;
		_attributeDarkRateCount = 0;
	}
	/// <summary>
	/// Restores combat stats to fixed starting values (20 HP, 100 agility, zero attack and defense)
	/// and zeroes the listed ailment counts. It keeps bag, arrows, fangs, rates and records.
	/// </summary>
	public void ContinueReset ()
	{
		// ステータス初期化
		agilityCounter = 0;

		hitPoint = 20;
		MaxHitPoint = hitPoint;
		tacticalPoint = 0;

		attack = 0;
		defense = 0;
		agility = 100;
		turnCounter = 0;
		IsActiveTurn = false;

		sleepRateCount = 0;
		deepSleepRateCount = 0;
		dormantRateCount = 0;
		bindRateCount = 0;
		stunRateCount = 0;
		poisonRateCount = 0;
		paralysisRateCount = 0;
		blindRateCount = 0;
		hallucinatoryRateCount = 0;
		confuseRateCount = 0;
		petrificationRateCount = 0;
		weakenedRateCount = 0;
		powerDownRateCount = 0;
		berserkRateCount = 0;
		silenceRateCount = 0;
		shellRateCount = 0;
		sneakRateCount = 0;
		regenRateCount = 0;
		slowRateCount = 0;
		sealRateCount = 0;

		_strength = 0;
		_maxStrength = _strength;

		_strengthPercent = 100;
		_attackPercent = 100;
		_defensePercent = 100;

		_additionalHunger = 2;
		_hungerCounter = 0;
		// Adds 20 satiety, then raises the result to at least 50 and caps it at maxSatiety. A
		// satiety of 10 becomes 30 and then 50, and 980 becomes 1000 and then 999.
		_satiety = _satiety + 20;
		if (_satiety < 50) _satiety = 50;
		if (_satiety > _maxSatiety) _satiety = _maxSatiety;
		_recoveryPoint = 0.0f;

		_isCompulsionTurnRecoveryBit = 0;

		// 状態初期化
		adjust.Reset(true, true);

		for (int i = 0; i < elementAttack.Length; ++i) elementAttack[i] = 100;
		for (int i = 0; i < elementDefense.Length; ++i) elementDefense[i] = 100;

	}
	/// <summary>
	/// Clears only per-stage state: night vision, forced turn recovery, visited rooms, the sensing
	/// counts and the damage floor. HP, the element attribute counts and the amplifiers carry over.
	/// </summary>
	public void StageStartReset ()
	{
		agilityCounter = 0;

		// 状態初期化
		_isNightEyeBit = 0;
		_isCompulsionTurnRecoveryBit = 0;

		_visitRoomBit = 0;
		_mapEyeRateCount = 0;
		_trapEyeRateCount = 0;
		_itemEyeRateCount = 0;
		_enemyEyeRateCount = 0;
		_damageFloorRateCount = 0;
	}
    #endregion

    #region UPDATE
    /// <summary>
    /// Groups the equipped fangs' Property values and keeps the most frequent one. A tie with the
    /// current maximum resets the result to NONE. Properties A, A, B give A. Properties A, B, C
    /// give A first, then NONE when B ties, and NONE again at C. With no fangs equipped the result
    /// is NONE.
    /// </summary>
    public void UpdateElement()
	{
		var groups = equippedFangs.Where (f => (f != null && f.fang != null)).Select (f => f.fang.Property).GroupBy (p => p);
		int max = 0;
		ELEMENT.TYPE element = ELEMENT.TYPE.NONE;
		foreach (var group in groups) {
			if (group.Count () > max) {
				max = group.Count ();
				element = ELEMENT.Element.GetType(group.Key);
			}
			else if (group.Count () == max) {
				max = group.Count ();
				element = ELEMENT.TYPE.NONE;
			}
		}
		elementType = element;
	}
	/// <summary>
	/// Only positive values act. If slow is active, both haste and slow are cancelled,
	/// agilityCounter restarts, and no haste is applied. Otherwise haste is raised only when value
	/// exceeds the remaining count: 2 with value 5 becomes 5 and returns true, while 5 with value 3
	/// returns false.
	/// </summary>
	public override bool UpdateHaste(int value)
	{
		if (value > 0) {
			if (this.slowRateCount > 0) {
				this.hasteRateCount = 0;
				this.slowRateCount = 0;
				this.agilityCounter = 0;
				return true;
			}
			else if (this.hasteRateCount < value) {
				this.hasteRateCount = value;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Mirrors UpdateHaste: active haste cancels both effects, otherwise slow is raised only when
	/// value is larger. Both changing paths set IsCompulsionTurnRecovery.
	/// </summary>
	public override bool UpdateSlow(int value)
	{
		if (value > 0) {
			if (this.hasteRateCount > 0) {
				this.hasteRateCount = 0;
				this.slowRateCount = 0;
				this.agilityCounter = 0;
				this.IsCompulsionTurnRecovery = true;
				return true;
			}
			else if (this.slowRateCount < value) {
				this.slowRateCount = value;
				this.IsCompulsionTurnRecovery = true;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Leaves haste untouched and clears the forced-recovery flag only when a slow was actually
	/// removed.
	/// </summary>
	public override bool ClearSlow()
	{
		if (this.slowRateCount > 0) {
			this.slowRateCount = 0;
			this.IsCompulsionTurnRecovery = false;
			return true;
		}
		return false;
	}
	#endregion
	#endregion
  }
}
