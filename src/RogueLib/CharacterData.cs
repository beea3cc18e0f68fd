/*
 * Abstract base for every character in a dungeon: it holds the combat stats, turn bookkeeping and
 * one remaining-turn counter per status effect, and each value is stored in an anti-cheat wrapper
 * type that is cast to a plain value on every read and write. Subclasses supply identity,
 * movement, damage application, protection checks and status listing through abstract members.
 * This class supplies clamped arithmetic for HP, max HP, tactical points and gold, plus a block of
 * members for each status that reads, tests, decrements, applies and clears its counter. It also
 * provides bulk reset and copy, turn accounting driven by agility, and string-keyed queries used
 * from Lua and game data. Damage enters through AddDamage(from, info), which notifies the victim
 * via FromAttacked, applies the hit (through a separate PVP branch for enemy-versus-enemy hits
 * outside the main game scene) and, on death, hands control to the attacker's OnKillEntity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RogueLib;
using RoguePVP;
using CodeStage.AntiCheat.ObscuredTypes;

namespace RogueLib
{
    /// <summary>
    /// Public properties expose plain int, bool and float values and hide the ObscuredInt,
    /// ObscuredBool and ObscuredFloat wrappers, so callers never handle the wrapper types. Derived
    /// classes must implement identity (Type, Name, WalkFlyType), per-frame Update, movement, the
    /// damage primitives and the kill and after-damage callbacks that the concrete AddDamage
    /// overloads at the bottom of the class call in a fixed order.
    /// </summary>
    public abstract class CharacterData
    {
        /// <summary>
        /// Core stats. Each field is reached through a property of the same name without the
        /// underscore. Reset gives level 1, agility 100 and zero for the rest.
        /// </summary>
        private ObscuredInt _level;
        private ObscuredInt _hitPoint;
        private ObscuredBool _isGhost;
        private ObscuredInt _tacticalPoint;
        private ObscuredInt _attack;
        private ObscuredInt _defense;
        private ObscuredInt _agility;
        private ObscuredInt _agilityCounter;
        private ObscuredInt _gold;
        private ObscuredInt _inRoomNo;
        private ObscuredInt _turnCounter;
        private ObscuredBool _isActiveTurnBit;
        private ObscuredBool _nextAttackMustHitBit;
        private ObscuredBool _nextAttackMustCriticalBit;
        /// <summary>
        /// One remaining-turn counter per status. A value above zero means the status is active and
        /// zero means it is off. Every Is* property tests "&gt; 0", while IsStatusAilment, IsBuff,
        /// IsDebuff and GetStatusElementsCoomon test "!= 0".
        /// </summary>
        private ObscuredInt _sleepRateCount;
        private ObscuredInt _deepSleepRateCount;
        private ObscuredInt _dormantRateCount;
        private ObscuredInt _bindRateCount;
        private ObscuredInt _bind2RateCount;
        private ObscuredInt _stunRateCount;
        private ObscuredInt _poisonRateCount;
        private ObscuredInt _paralysisRateCount;
        private ObscuredInt _blindRateCount;
        private ObscuredInt _hallucinatoryRateCount;
        private ObscuredInt _confuseRateCount;
        private ObscuredInt _petrificationRateCount;
        private ObscuredInt _weakenedRateCount;
        private ObscuredInt _powerUpRateCount;
        /// <summary>
        /// Value paired with _powerUpRateCount. UpdatePowerUp sets it, with 1.5 used when 0 is
        /// passed, and ClearPowerUp sets it back to 0.
        /// </summary>
        private ObscuredFloat _powerUpValue;
        private ObscuredInt _powerDownRateCount;
        private ObscuredInt _berserkRateCount;
        private ObscuredInt _protectRateCount;
        private ObscuredInt _silenceRateCount;
        private ObscuredInt _silence2RateCount;
        private ObscuredInt _shellRateCount;
        private ObscuredInt _sneakRateCount;
        private ObscuredInt _invisibleRateCount;
        private ObscuredInt _regenRateCount;
        private ObscuredInt _hasteRateCount;
        private ObscuredInt _slowRateCount;
        private ObscuredInt _invincibleRateCount;
        private ObscuredInt _sleepParalysisRateCount;
        private ObscuredInt _keepBraveRateCount;
        private ObscuredInt _skillReadyRateCount;
        private ObscuredInt _sealRateCount;

        /// <summary>
        /// Only the position object is created here. The remaining stats keep their field defaults
        /// until Reset, Copy or CopyStatus assigns them.
        /// </summary>
        public CharacterData()
        {
            _position = new POINT();
        }

        private POINT _position;
        /// <summary>
        /// Copy looks up the room number at this character's own stored position, so assign the
        /// position before calling Copy.
        /// </summary>
        public POINT position
        {
            get { return _position; }
            set { this._position = value; }
        }

        /// <summary>
        /// Character kind. GetRateCount checks for CharacterType.Player, and the PVP damage branch
        /// checks for CharacterType.Enemy on both attacker and victim.
        /// </summary>
        public abstract CharacterType Type { get; }

        public abstract string Name { get; }

        public abstract WALKFLY WalkFlyType { get; }

        public abstract void Update();

        /// <summary>
        /// MoveToFromLua reaches this with damaged set to true for any non-zero Lua flag.
        /// </summary>
        public abstract void MoveTo(POINT to, bool damaged = false);

        /// <summary>
        /// Both concrete damage entry points call this on the victim, with the attacker as
        /// argument, before any HP changes.
        /// </summary>
        public abstract void FromAttacked(CharacterData from);

        /// <summary>
        /// Applies the hit itself. The result is treated as "the target died", and AddDamage(from,
        /// info) uses it to decide whether kill handling runs.
        /// </summary>
        public abstract bool AddDamage(DamageInfo damage);

        /// <summary>
        /// Applies damage without returning a death result. AddDamageNoAfterCheck(from, info)
        /// therefore checks IsDead afterwards.
        /// </summary>
        public abstract void AddDamageNoAfterCheck(DamageInfo damage);

        /// <summary>
        /// Called on the attacker, with the victim as argument, from AddDamageAfterCheck.
        /// </summary>
        public abstract void OnAfterDamaged(CharacterData target);

        /// <summary>
        /// Called on the attacker when a hit from AddDamage or AddDamageNoAfterCheck leaves the
        /// target dead. damage_direct receives DamageInfo.IsDirect.
        /// </summary>
        public abstract void OnKillEntity(CharacterData target, bool damage_direct = false);

        /// <summary>
        /// IsProtectedFromLua calls this with showMessage fixed to true.
        /// </summary>
        public abstract bool IsProtected(string element, bool showMessage = true);

        public abstract RogueLib.ELEMENT.TYPE GetElement();

        public abstract void UpdateStatusIcon();

        public abstract void SkipTurn(int n = 1);

        public abstract void SetDirection(DIRECTION direction);

        /// <summary>
        /// Lua-facing variant that takes the direction as an int instead of a DIRECTION value.
        /// </summary>
        public abstract void SetDirectionForLua(int direction);

        #region status

        public DIRECTION direction
        {
            get { return _direction; }
            set { this._direction = value; }
        }

        private DIRECTION _direction;

        public int level
        {
            get { return (int)_level; }
            set { _level = (ObscuredInt)value; }
        }

        /// <summary>
        /// A character counts as dead only when HP is 0 or below and it is not a ghost. A ghost
        /// with 0 HP is alive, and any positive HP is alive whatever the ghost flag says.
        /// </summary>
        public bool IsDead
        {
            get
            {
                if (this.hitPoint > 0) return false;
                if (this.IsGhost) return false;
                return true;
            }
        }

        #region hitPoint

        public int hitPoint
        {
            get { return (int)_hitPoint; }
            set { _hitPoint = (ObscuredInt)value; }
        }

        public bool IsGhost
        {
            get { return (_isGhost == true); }
            set { _isGhost = (ObscuredBool)value; }
        }

        /// <summary>
        /// HPを増減させます
        /// </summary>
        /// <param name="value"></param>
        /// <returns>HP差分</returns>
        public virtual int AddHitPoint(int value)
        {
            // Returns the HP change that actually took effect, not the raw request. For example,
            // HP 25 with max 30 and value +10 rises to 35, is clamped to 30, and 5 is returned.
            var prevHP = (int)this._hitPoint;
            this._hitPoint = (ObscuredInt)((int)this._hitPoint + value);

            // Underflow case. HP 10 with value -15 becomes -5 and is clamped to 0. The return
            // value is the previous HP of 10, the amount removed given as a positive number,
            // unlike the signed delta of the other branches.
            if ((int)this._hitPoint < 0)
            {
                this._hitPoint = (ObscuredInt)0;
                return prevHP;
            }

            // Overflow case. The delta is recomputed against the cap, so over-healing reports only
            // what fitted.
            if ((int)this._hitPoint > (int)_maxHitPoint)
            {
                this._hitPoint = _maxHitPoint;
                return (int)this._hitPoint - prevHP;
            }
            // Neither bound was crossed, so the full requested value was applied.
            return value;
        }

        #endregion

        #region maxHitPoint

        /// <summary>
        /// Read-only view of the cap. It is written only by MaxHitPoint, SetMaxHitPoint,
        /// AddMaxHitPoint, Reset, Copy and CopyStatus.
        /// </summary>
        public int maxHitPoint
        {
            get { return (int)_maxHitPoint; }
        }

        /// <summary>
        /// Setter-only and virtual, so a subclass can attach extra behavior to setting the cap.
        /// SetMaxHitPoint below writes the field directly and skips any override.
        /// </summary>
        public virtual int MaxHitPoint
        {
            set { _maxHitPoint = (ObscuredInt)value; }
        }

        public void SetMaxHitPoint(int val)
        {
            this._maxHitPoint = (ObscuredInt)val;
        }

        /// <summary>
        /// 最大HPを修正します
        /// </summary>
        /// <param name="value"></param>
        /// <param name="recoverHP"></param>
        /// <param name="recoverHPMax"></param>
        public virtual void AddMaxHitPoint(int value, bool recoverHP = true, bool recoverHPMax = false)
        {
            // The top-up branch compares the incoming value with the current maximum, not with the
            // new one. With max 50, HP 40 and value 60, addV is 10 and recoverHP lifts HP to 50.
            // The maximum then becomes 110. With value 20 the branch is skipped and only the cap
            // grows, to 70.
            if (value > this._maxHitPoint)
            {
                var addV = value - (int)this._maxHitPoint;

                // recoverHPMax takes priority over recoverHP and sets HP to the cap as it stood
                // before this call's increase.
                if (recoverHPMax)
                    this._hitPoint = this._maxHitPoint;
                else
                {
                    if (recoverHP)
                        this._hitPoint += (ObscuredInt)addV;
                }
            }

            // Negative values shrink the cap. There is no lower bound here, only the upper cap
            // that follows.
            this._maxHitPoint = (ObscuredInt)((int)this._maxHitPoint + value);

            //值の範囲確定
            if ((int)this._maxHitPoint > 32767)   // MaxHP
            {
                // The cap is 32767, the largest signed 16-bit value.
                this._maxHitPoint = (ObscuredInt)32767;
            }

            // Keeps HP at or below the cap after a shrink. For example, max 100 with HP 90 and
            // value -30 leaves max 70 and HP 70.
            if ((int)this._hitPoint > (int)this._maxHitPoint)   // HP
            {
                this._hitPoint = this._maxHitPoint;
            }
        }

        private ObscuredInt _maxHitPoint;

        #endregion

        #region tacticalPoint

        public int tacticalPoint
        {
            get { return (int)_tacticalPoint; }
            set { _tacticalPoint = (ObscuredInt)value; }
        }

        /// <summary>
        /// Adds and then clamps to the range 0 to 1000. For example, 950 + 100 gives 1000, and 20 -
        /// 50 gives 0. Nothing is returned, so callers cannot tell how much was clipped.
        /// </summary>
        public void AddTacticalPoint(int value)
        {
            this._tacticalPoint = (ObscuredInt)((int)this._tacticalPoint + value);
            if ((int)this._tacticalPoint < 0)
                this._tacticalPoint = (ObscuredInt)0;
            else if ((int)this._tacticalPoint > 1000)
                this._tacticalPoint = (ObscuredInt)1000;
        }

        #endregion

        #region attack

        public int attack
        {
            get { return (int)_attack; }
            set { _attack = (ObscuredInt)value; }
        }

        #endregion

        #region defense

        public int defense
        {
            get { return (int)_defense; }
            set { _defense = (ObscuredInt)value; }
        }

        #endregion

        #region agility

        /// <summary>
        /// 素早さ
        /// </summary>
        public int agility
        {
            get { return (int)_agility; }
            set { _agility = (ObscuredInt)value; }
        }

        /// <summary>
        /// 素早さによって貯められるターンカウンタ([0:素早さ])
        /// </summary>
        public int agilityCounter
        {
            // Read through the wrapper's implicit conversion to int rather than an explicit cast.
            // The value is the same either way.
            get { return _agilityCounter; }
            set { _agilityCounter = (ObscuredInt)value; }
        }

        #endregion

        #region gold

        /// <summary>
        /// 所持ゴールド
        /// </summary>
        public int gold
        {
            get { return (int)_gold; }
            set { _gold = (ObscuredInt)value; }
        }

        /// <summary>
        /// ゴールドを増減させる
        /// </summary>
        public int AddGold(int value)
        {
            // Clamps to 0 up to the stage maximum and returns the change actually applied. For
            // example, gold 90 with a stage maximum of 100 and value +30 clamps to 100 and returns
            // 10. MapManager.Instance and its DungeonData must exist when this runs.
            var prev = (int)this._gold;
            _gold = (ObscuredInt)(((int)this._gold) + value);
            //値の範囲確定
            if ((int)this._gold < 0)   // ゴールド
            {
                // Spending more than is held floors at 0, and the return value then equals minus
                // the previous amount.
                this._gold = (ObscuredInt)0;
            }
            else if ((int)this._gold > MapManager.Instance.DungeonData.GetStageMaxGold())
            {
                // The stage maximum is fetched a second time to write the clamped amount.
                this._gold = (ObscuredInt)MapManager.Instance.DungeonData.GetStageMaxGold();
            }

            // Computed after clamping, so it can be smaller in size than value, or 0 when gold was
            // already at a bound.
            return (int)this._gold - prev;
        }

        public bool IsMaxGold()
        {
            // True only on exact equality with the stage maximum.
            return (int)this._gold == MapManager.Instance.DungeonData.GetStageMaxGold();
        }

        public bool IsOverMaxGold(int gold)
        {
            // Uses >=, so an amount that would land exactly on the maximum also counts as reaching
            // it. For example, gold 70 with max 100 and gold argument 30 returns true.
            return (int)this._gold + gold >= MapManager.Instance.DungeonData.GetStageMaxGold();
        }

        #endregion

        #region inRoomNo

        public int inRoomNo //in_room_no;
        {
            get { return (int)_inRoomNo; }
            set { _inRoomNo = (ObscuredInt)value; }
        }

        #endregion

        #region turnCounter

        public int turnCounter
        {
            get { return (int)_turnCounter; }
            set { _turnCounter = (ObscuredInt)value; }
        }

        /// <summary>
        /// ResetHasteSlowTurnCounter branches on this flag. Reset and Copy set it to false.
        /// </summary>
        public bool IsActiveTurn
        {
            get { return (_isActiveTurnBit == true); }
            set { _isActiveTurnBit = (ObscuredBool)value; }
        }

        #endregion

        #region bit

        /// <summary>
        /// These two flags are set and read only through these properties. Reset, Copy and
        /// CopyStatus do not assign them.
        /// </summary>
        public bool nextAttackMustHit
        {
            get { return (_nextAttackMustHitBit == true); }
            set { _nextAttackMustHitBit = (ObscuredBool)value; }
        }
        public bool nextAttackMustCritical
        {
            get { return (_nextAttackMustCriticalBit == true); }
            set { _nextAttackMustCriticalBit = (ObscuredBool)value; }
        }

        #endregion
        #endregion

        #region status ailment
        /// <summary>
        /// 追加ステータスカウンタ(眠り)
        /// </summary>
        public int sleepRateCount
        {
            get { return (int)_sleepRateCount; }
            set { _sleepRateCount = (ObscuredInt)value; }
        }

        /// <summary>
        /// 眠り確認プロパティ
        /// </summary>
        public bool IsSleep
        {
            // Tests light sleep only. IsStatus("sleep") also counts deep sleep.
            get { return ((int)_sleepRateCount > 0) ? true : false; }
        }

        /// <summary>
        /// Calculation.newStateRateCount receives the field by ref, so it can change the stored
        /// counter in place. Its bool result is passed straight back. The same pattern is used by
        /// every Digestion* method below.
        /// </summary>
        public bool DigestionSleep()
        {
            return Calculation.newStateRateCount(ref _sleepRateCount);
        }

        public virtual bool UpdateSleep(int value)
        {
            // Sleep ranks below deep sleep and dormancy. A new sleep is refused while any of the
            // three is active or when value is 0 or below, so it never refreshes an ongoing sleep.
            // Returns true only when the counter was set.
            if (value > 0 && (int)this._dormantRateCount == 0 && (int)this._deepSleepRateCount == 0 && (int)this._sleepRateCount == 0)
            {
                _sleepRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        #endregion

        #region deepSleepRateCount

        public int deepSleepRateCount
        {
            get { return (int)_deepSleepRateCount; }
            set { _deepSleepRateCount = (ObscuredInt)value; }
        }

        public bool IsDeepSleep
        {
            get { return ((int)_deepSleepRateCount > 0) ? true : false; }
        }

        public bool DigestionDeepSleep()
        {
            return Calculation.newStateRateCount(ref _deepSleepRateCount);
        }

        /// <summary>
        /// フロアボス機能を除いた、深い眠り更新
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool UpdateDeepSleep(int value)
        {
            if (value > 0 && (int)this._dormantRateCount == 0 && (int)this._deepSleepRateCount == 0)
            {
                // Deep sleep can override light sleep but not dormancy or an existing deep sleep.
                // Once it starts, the light-sleep counter is zeroed so the two do not run
                // together.
                _deepSleepRateCount = (ObscuredInt)value;
                //起こされる
                _sleepRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        public bool DoNotSleep
        {
            get
            {
                // Dormancy is not checked here, so a dormant character with no sleep counters
                // reports true.
                if ((int)_sleepRateCount > 0) return false;
                if ((int)_deepSleepRateCount > 0) return false;
                return true;
            }
        }

        /// <summary>
        /// 眠りからさめたときに呼ぶ
        /// </summary>
        public void WakedUp()
        {
            // Ends both sleep levels but leaves dormancy. ClearDormant handles that separately.
            _sleepRateCount = (ObscuredInt)0;
            _deepSleepRateCount = (ObscuredInt)0;
        }
        #endregion

        #region 休眠
        public int dormantRateCount
        {
            get { return (int)_dormantRateCount; }
            set { _dormantRateCount = (ObscuredInt)value; }
        }

        public bool IsDormant
        {
            get { return ((int)_dormantRateCount > 0) ? true : false; }
        }

        public bool DigestionDormant()
        {
            return Calculation.newStateRateCount(ref _dormantRateCount);
        }

        public virtual bool UpdateDormant(int value)
        {
            // Dormancy is the top sleep level. It is refused only while dormancy is already
            // running, and when it starts it wipes both sleep counters.
            if (value > 0 && (int)this._dormantRateCount == 0)
            {
                _dormantRateCount = (ObscuredInt)value;
                _deepSleepRateCount = (ObscuredInt)0;
                _sleepRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        public bool ClearDormant()
        {
            // Returns whether a positive counter was actually removed. This matches every Clear*
            // method below.
            if ((int)_dormantRateCount > 0)
            {
                _dormantRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }
        #endregion

        #region 拘束

        public int bindRateCount
        {
            get { return (int)_bindRateCount; }
            set { _bindRateCount = (ObscuredInt)value; }
        }

        public bool IsBind
        {
            get { return ((int)_bindRateCount > 0) ? true : false; }
        }

        public bool DigestionBind()
        {
            return Calculation.newStateRateCount(ref _bindRateCount);
        }

        public virtual bool UpdateBind(int value)
        {
            // Bind uses the "no stacking" rule. It is applied only when value is positive and bind
            // is inactive, and a second bind while one runs is rejected rather than extended.
            if (value > 0 && (int)_bindRateCount == 0)
            {
                _bindRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearBind()
        {
            if ((int)this._bindRateCount > 0)
            {
                this._bindRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 拘束

        public int bind2RateCount
        {
            get { return (int)_bind2RateCount; }
            set { _bind2RateCount = (ObscuredInt)value; }
        }

        public bool IsBind2
        {
            get { return ((int)_bind2RateCount > 0) ? true : false; }
        }

        public bool DigestionBind2()
        {
            return Calculation.newStateRateCount(ref _bind2RateCount);
        }

        public virtual bool UpdateBind2(int value)
        {
            // Separate counter from bind. Each can be active independently, and IsStatus reports
            // it under "bind2".
            if (value > 0 && (int)_bind2RateCount == 0)
            {
                _bind2RateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearBind2()
        {
            if ((int)this._bind2RateCount > 0)
            {
                this._bind2RateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 気絶

        public int stunRateCount
        {
            get { return (int)_stunRateCount; }
            set { _stunRateCount = (ObscuredInt)value; }
        }

        public bool IsStun
        {
            get { return ((int)_stunRateCount > 0) ? true : false; }
        }

        public bool DigestionStun()
        {
            return Calculation.newStateRateCount(ref _stunRateCount);
        }

        public virtual bool UpdateStun(int value)
        {
            // Stun uses the no-stacking rule. A positive value starts it only if no stun is
            // running.
            if (value > 0 && (int)_stunRateCount == 0)
            {
                _stunRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearStun()
        {
            if ((int)_stunRateCount > 0)
            {
                _stunRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 毒

        public int poisonRateCount
        {
            get { return (int)_poisonRateCount; }
            set { _poisonRateCount = (ObscuredInt)value; }
        }

        public bool IsPoison
        {
            get { return ((int)_poisonRateCount > 0); }
        }

        public bool DigestionPoison()
        {
            return Calculation.newStateRateCount(ref _poisonRateCount);
        }

        public virtual bool UpdatePoison(int value)
        {
            // Poison follows the same rule. For example, a re-poison for 5 turns while 2 remain
            // returns false and keeps 2.
            if (value > 0 && (int)_poisonRateCount == 0)
            {
                _poisonRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearPoison()
        {
            if ((int)_poisonRateCount > 0)
            {
                _poisonRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 麻痺

        public int paralysisRateCount
        {
            get { return (int)_paralysisRateCount; }
            set { _paralysisRateCount = (ObscuredInt)value; }
        }

        public bool IsParalysis
        {
            get { return ((int)_paralysisRateCount > 0) ? true : false; }
        }

        public bool DigestionParalysis()
        {
            return Calculation.newStateRateCount(ref _paralysisRateCount);
        }

        public virtual bool UpdateParalysis(int value)
        {
            // Paralysis does not stack. It is set only from an inactive state with a positive
            // duration.
            if (value > 0 && (int)_paralysisRateCount == 0)
            {
                _paralysisRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearParalysis()
        {
            if ((int)_paralysisRateCount > 0)
            {
                _paralysisRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 盲目

        public int blindRateCount
        {
            get { return (int)_blindRateCount; }
            set { _blindRateCount = (ObscuredInt)value; }
        }

        public bool IsBlind
        {
            get { return ((int)_blindRateCount > 0) ? true : false; }
        }

        public bool DigestionBlind()
        {
            return Calculation.newStateRateCount(ref _blindRateCount);
        }

        public virtual bool UpdateBlind(int value)
        {
            // Blindness does not stack or refresh.
            if (value > 0 && (int)_blindRateCount == 0)
            {
                _blindRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearBlind()
        {
            if ((int)_blindRateCount > 0)
            {
                _blindRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 幻覚

        public int hallucinatoryRateCount
        {
            get { return (int)_hallucinatoryRateCount; }
            set { _hallucinatoryRateCount = (ObscuredInt)value; }
        }

        public bool IsHallucinatory
        {
            get { return ((int)_hallucinatoryRateCount > 0) ? true : false; }
        }

        public bool DigestionHallucinatory()
        {
            return Calculation.newStateRateCount(ref _hallucinatoryRateCount);
        }

        public virtual bool UpdateHallucinatory(int value)
        {
            // Hallucination does not stack or refresh.
            if (value > 0 && (int)_hallucinatoryRateCount == 0)
            {
                _hallucinatoryRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearHallucinatory()
        {
            if ((int)_hallucinatoryRateCount > 0)
            {
                _hallucinatoryRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 混乱

        public int confuseRateCount
        {
            get { return (int)_confuseRateCount; }
            set { _confuseRateCount = (ObscuredInt)value; }
        }

        public bool IsConfuse
        {
            get { return ((int)_confuseRateCount > 0) ? true : false; }
        }

        public bool DigestionConfuse()
        {
            return Calculation.newStateRateCount(ref _confuseRateCount);
        }

        public virtual bool UpdateConfuse(int value)
        {
            // Confusion does not stack or refresh.
            if (value > 0 && (int)_confuseRateCount == 0)
            {
                _confuseRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearConfuse()
        {
            if ((int)_confuseRateCount > 0)
            {
                _confuseRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 石化

        public int petrificationRateCount
        {
            get { return (int)_petrificationRateCount; }
            set { _petrificationRateCount = (ObscuredInt)value; }
        }

        public bool IsPetrification
        {
            get { return ((int)_petrificationRateCount > 0) ? true : false; }
        }

        public bool DigestionPetrification()
        {
            return Calculation.newStateRateCount(ref _petrificationRateCount);
        }

        public virtual bool UpdatePetrification(int value)
        {
            // Petrification does not stack or refresh.
            if (value > 0 && (int)_petrificationRateCount == 0)
            {
                _petrificationRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearPetrification()
        {
            if ((int)_petrificationRateCount > 0)
            {
                _petrificationRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 弱体化

        public int weakenedRateCount
        {
            get { return (int)_weakenedRateCount; }
            set { _weakenedRateCount = (ObscuredInt)value; }
        }

        public bool IsWeakened
        {
            get { return ((int)_weakenedRateCount > 0) ? true : false; }
        }

        public bool DigestionWeakened()
        {
            return Calculation.newStateRateCount(ref _weakenedRateCount);
        }

        public virtual bool UpdateWeakened(int value)
        {
            // Weakening does not stack or refresh. IsStatus answers to both "weakened" and "acid"
            // for this counter.
            if (value > 0 && (int)_weakenedRateCount == 0)
            {
                _weakenedRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearWeakened()
        {
            if ((int)_weakenedRateCount > 0)
            {
                _weakenedRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region パワーアップ

        public int powerUpRateCount
        {
            get { return (int)_powerUpRateCount; }
            set { _powerUpRateCount = (ObscuredInt)value; }
        }

        public float powerUpValue
        {
            get { return (float)_powerUpValue; }
            set { _powerUpValue = (ObscuredFloat)value; }
        }

        public bool IsPowerUp
        {
            get { return ((int)_powerUpRateCount > 0) ? true : false; }
        }

        public bool DigestionPowerUp()
        {
            return Calculation.newStateRateCount(ref _powerUpRateCount);
        }

        public virtual bool UpdatePowerUp(int value, float val = 0f)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_powerUpRateCount < value)
            {
                // Power-up uses the "longer wins" rule. A duration larger than the remaining count
                // overwrites both the count and the value, and a shorter or equal one is ignored.
                // Because the test is "count < value", a value of 0 or below can never be applied
                // while the counter is 0 or more.
                _powerUpRateCount = (ObscuredInt)value;
                // For example, UpdatePowerUp(3) stores 3 turns and 1.5, while UpdatePowerUp(3, 2f)
                // stores 3 turns and 2.
                _powerUpValue = (ObscuredFloat)(val == 0f ? 1.5f : val); // 0はありえないのでデフォルト値を入れる
                return true;
            }
            return false;
        }

        public bool ClearPowerUp()
        {
            if ((int)_powerUpRateCount > 0)
            {
                // The paired value is zeroed together with the count, so no stale value survives a
                // clear.
                _powerUpRateCount = (ObscuredInt)0;
                _powerUpValue = (ObscuredFloat)0f;
                return true;
            }
            return false;
        }

        #endregion

        #region パワーダウン

        public int powerDownRateCount
        {
            get { return (int)_powerDownRateCount; }
            set { _powerDownRateCount = (ObscuredInt)value; }
        }

        public bool IsPowerDown
        {
            get { return ((int)_powerDownRateCount > 0) ? true : false; }
        }

        public bool DigestionPowerDown()
        {
            return Calculation.newStateRateCount(ref _powerDownRateCount);
        }

        public virtual bool UpdatePowerDown(int value)
        {
            if (value > 0 && (int)_powerDownRateCount == 0)
            {
                // Unlike power-up, power-down does not extend. A second application while active
                // is rejected.
                _powerDownRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearPowerDown()
        {
            if ((int)_powerDownRateCount > 0)
            {
                _powerDownRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 狂戦士

        public int berserkRateCount
        {
            get { return (int)_berserkRateCount; }
            set { _berserkRateCount = (ObscuredInt)value; }
        }

        public bool IsBerserk
        {
            get { return ((int)_berserkRateCount > 0) ? true : false; }
        }

        public bool DigestionBerserk()
        {
            return Calculation.newStateRateCount(ref _berserkRateCount);
        }

        public virtual bool UpdateBerserk(int value)
        {
            if (value > 0 && (int)_berserkRateCount == 0)
            {
                // Berserk does not stack or refresh.
                _berserkRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearBerserk()
        {
            if ((int)_berserkRateCount > 0)
            {
                _berserkRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 守護

        public int protectRateCount
        {
            get { return (int)_protectRateCount; }
            set { _protectRateCount = (ObscuredInt)value; }
        }

        public bool IsProtect
        {
            get { return ((int)_protectRateCount > 0) ? true : false; }
        }

        public bool DigestionProtect()
        {
            return Calculation.newStateRateCount(ref _protectRateCount);
        }

        public virtual bool UpdateProtect(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_protectRateCount < value)
            {
                // Protect uses the longer-wins rule. With 2 turns left, UpdateProtect(5) sets 5
                // and returns true, while UpdateProtect(1) returns false and keeps 2.
                _protectRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearProtect()
        {
            if ((int)_protectRateCount > 0)
            {
                _protectRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 沈黙

        public int silenceRateCount
        {
            get { return (int)_silenceRateCount; }
            set { _silenceRateCount = (ObscuredInt)value; }
        }

        public bool IsSilence
        {
            get { return ((int)_silenceRateCount > 0) ? true : false; }
        }

        public bool DigestionSilence()
        {
            return Calculation.newStateRateCount(ref _silenceRateCount);
        }

        public virtual bool UpdateSilence(int value)
        {
            if (value > 0 && (int)_silenceRateCount == 0)
            {
                // Silence does not stack or refresh.
                _silenceRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSilence()
        {
            if ((int)_silenceRateCount > 0)
            {
                _silenceRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 沈黙

        public int silence2RateCount
        {
            get { return (int)_silence2RateCount; }
            set { _silence2RateCount = (ObscuredInt)value; }
        }

        public bool IsSilence2
        {
            get { return ((int)_silence2RateCount > 0) ? true : false; }
        }

        public bool DigestionSilence2()
        {
            return Calculation.newStateRateCount(ref _silence2RateCount);
        }

        public virtual bool UpdateSilence2(int value)
        {
            if (value > 0 && (int)_silence2RateCount == 0)
            {
                // Separate counter from silence, reported by IsStatus under "silence2".
                _silence2RateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSilence2()
        {
            if ((int)_silence2RateCount > 0)
            {
                _silence2RateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 魔法防御

        public int shellRateCount
        {
            get { return (int)_shellRateCount; }
            set { _shellRateCount = (ObscuredInt)value; }
        }

        public bool IsShell
        {
            get { return ((int)_shellRateCount > 0) ? true : false; }
        }

        public bool DigestionShell()
        {
            return Calculation.newStateRateCount(ref _shellRateCount);
        }

        public virtual bool UpdateShell(int value)
        {
            if (value > 0 && (int)_shellRateCount == 0)
            {
                // Shell does not stack or refresh.
                _shellRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearShell()
        {
            if ((int)_shellRateCount > 0)
            {
                _shellRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 姿を隠す

        public int sneakRateCount
        {
            get { return (int)_sneakRateCount; }
            set { _sneakRateCount = (ObscuredInt)value; }
        }

        public bool IsSneak
        {
            get { return ((int)_sneakRateCount > 0) ? true : false; }
        }

        public bool DigestionSneak()
        {
            return Calculation.newStateRateCount(ref _sneakRateCount);
        }

        public virtual bool UpdateSneak(int value)
        {
            if (value > 0 && (int)_sneakRateCount == 0)
            {
                // Sneak does not stack or refresh.
                _sneakRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSneak()
        {
            if ((int)_sneakRateCount > 0)
            {
                _sneakRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 透明化

        public int invisibleRateCount
        {
            get { return (int)_invisibleRateCount; }
            set { _invisibleRateCount = (ObscuredInt)value; }
        }

        public bool IsInvisible
        {
            get { return ((int)_invisibleRateCount > 0) ? true : false; }
        }

        public bool DigestionInvisible()
        {
            return Calculation.newStateRateCount(ref _invisibleRateCount);
        }

        public virtual bool UpdateInvisible(int value)
        {
            // Invisibility uses the longer-wins rule even without the marker comment the other
            // extending statuses carry. A longer duration replaces the remaining count.
            if ((int)_invisibleRateCount < value)
            {
                _invisibleRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearInvisible()
        {
            if ((int)_invisibleRateCount > 0)
            {
                _invisibleRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 再生

        public int regenRateCount
        {
            get { return (int)_regenRateCount; }
            set { _regenRateCount = (ObscuredInt)value; }
        }

        public bool IsRegen
        {
            get { return ((int)_regenRateCount > 0) ? true : false; }
        }

        public bool DigestionRegen()
        {
            return Calculation.newStateRateCount(ref _regenRateCount);
        }

        public virtual bool UpdateRegen(int value)
        {
            if (value > 0 && (int)_regenRateCount == 0)
            {
                // Regeneration does not stack or refresh.
                _regenRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearRegen()
        {
            if ((int)_regenRateCount > 0)
            {
                _regenRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 加速

        public int hasteRateCount
        {
            get { return (int)_hasteRateCount; }
            set { _hasteRateCount = (ObscuredInt)value; }
        }

        public bool IsHaste
        {
            get { return ((int)_hasteRateCount > 0) ? true : false; }
        }

        public bool DigestionHaste()
        {
            return Calculation.newStateRateCount(ref _hasteRateCount);
        }

        public virtual bool UpdateHaste(int value)
        {
            // The base version never changes the haste counter and always returns false. A haste
            // counter can be set here only through the hasteRateCount property, Copy or CopyStatus
            // unless a subclass overrides this.
            return false;
        }

        public bool ClearHaste()
        {
            if ((int)_hasteRateCount > 0)
            {
                _hasteRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 減速

        public int slowRateCount
        {
            get { return (int)_slowRateCount; }
            set { _slowRateCount = (ObscuredInt)value; }
        }

        public bool IsSlow
        {
            get { return ((int)_slowRateCount > 0) ? true : false; }
        }

        public bool DigestionSlow()
        {
            return Calculation.newStateRateCount(ref _slowRateCount);
        }

        public virtual bool UpdateSlow(int value)
        {
            // As with haste, the base version leaves the counter untouched and reports false.
            return false;
        }

        /// <summary>
        /// The only Clear* method here that is virtual, so subclasses can add work when slow ends.
        /// </summary>
        public virtual bool ClearSlow()
        {
            if ((int)_slowRateCount > 0)
            {
                _slowRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 無敵

        public int invincibleRateCount
        {
            get { return (int)_invincibleRateCount; }
            set { _invincibleRateCount = (ObscuredInt)value; }
        }

        public bool IsInvincible
        {
            get { return ((int)_invincibleRateCount > 0) ? true : false; }
        }

        public bool DigestionInvincible()
        {
            return Calculation.newStateRateCount(ref _invincibleRateCount);
        }

        public virtual bool UpdateInvincible(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_invincibleRateCount < value)
            {
                // Invincibility uses the longer-wins rule. A longer duration overwrites the
                // remaining turns.
                _invincibleRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearInvincible()
        {
            if ((int)_invincibleRateCount > 0)
            {
                _invincibleRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 眠り麻痺

        public int sleepParalysisRateCount
        {
            get { return (int)_sleepParalysisRateCount; }
            set { _sleepParalysisRateCount = (ObscuredInt)value; }
        }

        public bool IsSleepParalysis
        {
            get { return ((int)_sleepParalysisRateCount > 0); }
        }

        public bool DigestionSleepParalysis()
        {
            return Calculation.newStateRateCount(ref _sleepParalysisRateCount);
        }

        public virtual bool UpdateSleepParalysis(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_sleepParalysisRateCount < value)
            {
                // A stronger sleep paralysis first calls the virtual ResetStatusAilment, so any
                // override runs too. This wipes every counter that method zeroes, including the
                // old sleep paralysis, and only then stores the new duration. For example, poison
                // 4 and haste 2 are both gone after UpdateSleepParalysis(3).
                this.ResetStatusAilment();
                _sleepParalysisRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSleepParalysis(bool super = false)
        {
            // A normal clear does not remove the status entirely. It lowers the counter to 1, so a
            // count of 4 becomes 1 and returns true. A count that is already 1 or 0 returns false.
            if (super == false)
            {
                if ((int)_sleepParalysisRateCount > 1) //眠り麻痺は1ターンは効かない
                {
                    _sleepParalysisRateCount = (ObscuredInt)1;
                    return true;
                }
            }
            else
            {
                // super bypasses the one-turn floor and zeroes any positive count.
                if ((int)_sleepParalysisRateCount > 0)
                {
                    _sleepParalysisRateCount = (ObscuredInt)0;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 気を溜める

        public int keepBraveRateCount
        {
            get { return (int)_keepBraveRateCount; }
            set { _keepBraveRateCount = (ObscuredInt)value; }
        }

        public bool IsKeepBrave
        {
            get { return ((int)_keepBraveRateCount > 0) ? true : false; }
        }

        public bool DigestionKeepBrave()
        {
            return Calculation.newStateRateCount(ref _keepBraveRateCount);
        }

        public virtual bool UpdateKeepBrave(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_keepBraveRateCount < value)
            {
                // Keep-brave uses the longer-wins rule.
                _keepBraveRateCount = (ObscuredInt)value;

                return true;
            }
            return false;
        }

        public bool ClearKeepBrave()
        {
            if ((int)_keepBraveRateCount > 0)
            {
                _keepBraveRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 必殺技準備

        public int skillReadyRateCount
        {
            get { return (int)_skillReadyRateCount; }
            set { _skillReadyRateCount = (ObscuredInt)value; }
        }

        public bool IsSkillReady
        {
            get { return ((int)_skillReadyRateCount > 0) ? true : false; }
        }

        public bool DigestionSkillReady()
        {
            return Calculation.newStateRateCount(ref _skillReadyRateCount);
        }

        public virtual bool UpdateSkillReady(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_skillReadyRateCount < value)
            {
                // Skill-ready uses the longer-wins rule. Reset and ResetStatusAilment do not touch
                // this counter, while Copy and CopyStatus do copy it.
                _skillReadyRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSkillReady()
        {
            if ((int)_skillReadyRateCount > 0)
            {
                _skillReadyRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        #region 封印

        public int sealRateCount
        {
            get { return (int)_sealRateCount; }
            set { _sealRateCount = (ObscuredInt)value; }
        }

        public bool IsSeal
        {
            get { return ((int)_sealRateCount > 0) ? true : false; }
        }

        public bool DigestionSeal()
        {
            return Calculation.newStateRateCount(ref _sealRateCount);
        }

        public virtual bool UpdateSeal(int value)
        {
            //既にかかっている率以下なら更新しない
            if ((int)_sealRateCount < value)
            {
                // Seal uses the longer-wins rule.
                _sealRateCount = (ObscuredInt)value;
                return true;
            }
            return false;
        }

        public bool ClearSeal()
        {
            if ((int)_sealRateCount > 0)
            {
                _sealRateCount = (ObscuredInt)0;
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Puts the character back to defaults: facing south, level 1, agility 100, and HP, max HP,
        /// tactical points, attack, defense, gold, room, turn state and the assigned status
        /// counters all 0, with the ghost flag off. Because HP becomes 0 and ghost false, IsDead is
        /// true until HP is assigned again.
        /// </summary>
        public virtual void Reset()
        {
            // Clears the existing position object rather than replacing it. This relies on the
            // constructor having created it.
            _position.Clear();
            _direction = DIRECTION.SOUTH;
            _agilityCounter = (ObscuredInt)0;
            _level = (ObscuredInt)1;
            _hitPoint = (ObscuredInt)0;
            _maxHitPoint = (ObscuredInt)0;
            _tacticalPoint = (ObscuredInt)0;
            _attack = (ObscuredInt)0;
            _defense = (ObscuredInt)0;
            // A baseline of 100 means ResetHasteSlowTurnCounter yields exactly one turn (100 /
            // 100).
            _agility = (ObscuredInt)100;
            _gold = (ObscuredInt)0;
            _inRoomNo = (ObscuredInt)0;
            _turnCounter = (ObscuredInt)0;
            _isActiveTurnBit = (ObscuredBool)false;

            _sleepRateCount = (ObscuredInt)0;
            _deepSleepRateCount = (ObscuredInt)0;
            _dormantRateCount = (ObscuredInt)0;
            _bindRateCount = (ObscuredInt)0;
            _bind2RateCount = (ObscuredInt)0;
            _stunRateCount = (ObscuredInt)0;
            _poisonRateCount = (ObscuredInt)0;
            _paralysisRateCount = (ObscuredInt)0;
            _blindRateCount = (ObscuredInt)0;
            _hallucinatoryRateCount = (ObscuredInt)0;
            _confuseRateCount = (ObscuredInt)0;
            _petrificationRateCount = (ObscuredInt)0;
            _weakenedRateCount = (ObscuredInt)0;
            _powerUpRateCount = (ObscuredInt)0;
            _powerDownRateCount = (ObscuredInt)0;
            _berserkRateCount = (ObscuredInt)0;
            _protectRateCount = (ObscuredInt)0;
            _silenceRateCount = (ObscuredInt)0;
            _silence2RateCount = (ObscuredInt)0;
            _shellRateCount = (ObscuredInt)0;
            _sneakRateCount = (ObscuredInt)0;
            _invisibleRateCount = (ObscuredInt)0;
            _regenRateCount = (ObscuredInt)0;
            _hasteRateCount = (ObscuredInt)0;
            _slowRateCount = (ObscuredInt)0;
            _invincibleRateCount = (ObscuredInt)0;
            _sleepParalysisRateCount = (ObscuredInt)0;
            _keepBraveRateCount = (ObscuredInt)0;
            _sealRateCount = (ObscuredInt)0;
            _isGhost = (ObscuredBool)false;
        }

        /// <summary>
        /// データをコピーする
        /// </summary>
        /// <param name="target">元</param>
        public virtual void Copy(CharacterData target)
        {
            // Full copy from target, except that position is not copied and several turn-related
            // values are rebuilt rather than taken from target. MapManager.Instance must be
            // available because the room is looked up on the map.
            var mapManager = MapManager.Instance;
            _direction = target.direction;
            _agilityCounter = (ObscuredInt)target.agilityCounter;
            _level = (ObscuredInt)target.level;
            _hitPoint = (ObscuredInt)target.hitPoint;
            _maxHitPoint = (ObscuredInt)target.maxHitPoint;
            // Tactical points are always set to 100 instead of being taken from target.
            _tacticalPoint = (ObscuredInt)100;
            _attack = (ObscuredInt)target.attack;
            _defense = (ObscuredInt)target.defense;
            _agility = (ObscuredInt)target.agility;
            _gold = (ObscuredInt)target.gold;
            // The room number comes from the map cell at this character's own current position,
            // not target's. Position must therefore already be valid for mapArray before the call.
            _inRoomNo = (ObscuredInt)(int)mapManager.mapArray[_position.x, _position.y].roomNo;
            // Turn state starts fresh: no pending turns and not the active turn. The agility
            // counter, however, is copied.
            _turnCounter = (ObscuredInt)0;
            _isActiveTurnBit = (ObscuredBool)false;
            _sleepRateCount = (ObscuredInt)target.sleepRateCount;
            _deepSleepRateCount = (ObscuredInt)target.deepSleepRateCount;
            _dormantRateCount = (ObscuredInt)target.dormantRateCount;
            _bindRateCount = (ObscuredInt)target.bindRateCount;
            _bind2RateCount = (ObscuredInt)target.bind2RateCount;
            _stunRateCount = (ObscuredInt)target.stunRateCount;
            _poisonRateCount = (ObscuredInt)target.poisonRateCount;
            _paralysisRateCount = (ObscuredInt)target.paralysisRateCount;
            _blindRateCount = (ObscuredInt)target.blindRateCount;
            _hallucinatoryRateCount = (ObscuredInt)target.hallucinatoryRateCount;
            _confuseRateCount = (ObscuredInt)target.confuseRateCount;
            _petrificationRateCount = (ObscuredInt)target.petrificationRateCount;
            _weakenedRateCount = (ObscuredInt)target.weakenedRateCount;
            _powerUpRateCount = (ObscuredInt)target.powerUpRateCount;
            _powerDownRateCount = (ObscuredInt)target.powerDownRateCount;
            _berserkRateCount = (ObscuredInt)target.berserkRateCount;
            _protectRateCount = (ObscuredInt)target.protectRateCount;
            _silenceRateCount = (ObscuredInt)target.silenceRateCount;
            _silence2RateCount = (ObscuredInt)target.silence2RateCount;
            _shellRateCount = (ObscuredInt)target.shellRateCount;
            _sneakRateCount = (ObscuredInt)target.sneakRateCount;
            _invisibleRateCount = (ObscuredInt)target.invisibleRateCount;
            _regenRateCount = (ObscuredInt)target.regenRateCount;
            _hasteRateCount = (ObscuredInt)target.hasteRateCount;
            _slowRateCount = (ObscuredInt)target.slowRateCount;
            _invincibleRateCount = (ObscuredInt)target.invincibleRateCount;
            _sleepParalysisRateCount = (ObscuredInt)target.sleepParalysisRateCount;
            _keepBraveRateCount = (ObscuredInt)target.keepBraveRateCount;
            _sealRateCount = (ObscuredInt)target.sealRateCount;
            _skillReadyRateCount = (ObscuredInt)target.skillReadyRateCount;
            // The ghost wrapper is copied field to field. This works because both objects are
            // CharacterData.
            _isGhost = target._isGhost;
        }

        /// <summary>
        /// ステータスの部分だけを抜き出してコピーする
        /// </summary>
        /// <param name="target">元</param>
        public virtual void CopyStatus(CharacterData target)
        {
            // Copies only level, HP, max HP, attack, defense, gold, the status counters listed and
            // the ghost flag. Direction, agility, the agility counter, tactical points, room, turn
            // state and position keep this character's own values.
            _level = (ObscuredInt)target.level;
            _hitPoint = (ObscuredInt)target.hitPoint;
            _maxHitPoint = (ObscuredInt)target.maxHitPoint;
            _attack = (ObscuredInt)target.attack;
            _defense = (ObscuredInt)target.defense;
            _gold = (ObscuredInt)target.gold;
            _sleepRateCount = (ObscuredInt)target.sleepRateCount;
            _deepSleepRateCount = (ObscuredInt)target.deepSleepRateCount;
            _dormantRateCount = (ObscuredInt)target.dormantRateCount;
            _bindRateCount = (ObscuredInt)target.bindRateCount;
            _bind2RateCount = (ObscuredInt)target.bind2RateCount;
            _stunRateCount = (ObscuredInt)target.stunRateCount;
            _poisonRateCount = (ObscuredInt)target.poisonRateCount;
            _paralysisRateCount = (ObscuredInt)target.paralysisRateCount;
            _blindRateCount = (ObscuredInt)target.blindRateCount;
            _hallucinatoryRateCount = (ObscuredInt)target.hallucinatoryRateCount;
            _confuseRateCount = (ObscuredInt)target.confuseRateCount;
            _petrificationRateCount = (ObscuredInt)target.petrificationRateCount;
            _weakenedRateCount = (ObscuredInt)target.weakenedRateCount;
            _powerUpRateCount = (ObscuredInt)target.powerUpRateCount;
            _powerDownRateCount = (ObscuredInt)target.powerDownRateCount;
            _berserkRateCount = (ObscuredInt)target.berserkRateCount;
            _protectRateCount = (ObscuredInt)target.protectRateCount;
            _silenceRateCount = (ObscuredInt)target.silenceRateCount;
            _silence2RateCount = (ObscuredInt)target.silence2RateCount;
            _shellRateCount = (ObscuredInt)target.shellRateCount;
            _sneakRateCount = (ObscuredInt)target.sneakRateCount;
            _invisibleRateCount = (ObscuredInt)target.invisibleRateCount;
            _regenRateCount = (ObscuredInt)target.regenRateCount;
            _hasteRateCount = (ObscuredInt)target.hasteRateCount;
            _slowRateCount = (ObscuredInt)target.slowRateCount;
            _invincibleRateCount = (ObscuredInt)target.invincibleRateCount;
            _sleepParalysisRateCount = (ObscuredInt)target.sleepParalysisRateCount;
            _keepBraveRateCount = (ObscuredInt)target.keepBraveRateCount;
            _sealRateCount = (ObscuredInt)target.sealRateCount;
            _skillReadyRateCount = (ObscuredInt)target.skillReadyRateCount;
            _isGhost = (ObscuredBool)target.IsGhost;
        }

        public void CalculateTurnCount(int speedCount)
        {
            // Accumulates speed, converts whole hundreds into turns and keeps the remainder. For
            // example, a counter of 30 plus speed 150 gives 180, so turnCounter is 1 and the
            // counter is left at 80. turnCounter is overwritten, not added to, so pending turns
            // from earlier calls are replaced.
            _agilityCounter = (ObscuredInt)(int)(((int)_agilityCounter) + speedCount);
            // FloorToInt rounds toward minus infinity, so a negative counter such as -50 gives -1
            // turns and then a remainder of 50.
            _turnCounter = (ObscuredInt)UnityEngine.Mathf.FloorToInt((float)((int)_agilityCounter / 100f));
            _agilityCounter = (ObscuredInt)((int)this._agilityCounter - 100 * (int)this._turnCounter);
        }

        /// <summary>
        /// 加速もしくは減速が解除された後の素早さカウンタを再設定する
        /// </summary>
        public void ResetHasteSlowTurnCounter()
        {
            // Only the character whose turn is running gets its turns rebuilt from agility. For
            // example, agility 250 gives 2 turns and the agility counter is zeroed. Any other
            // character simply loses its pending turns.
            if (IsActiveTurn)
            {
                _turnCounter = (ObscuredInt)UnityEngine.Mathf.FloorToInt(((int)_agility / 100f));
                _agilityCounter = (ObscuredInt)0;
            }
            else
            {
                turnCounter = 0;
            }
        }

        /// <summary>
        /// 状態異常
        /// </summary>
        /// <returns></returns>
        public virtual bool IsStatusAilment()
        {
            // Any non-zero counter counts, including buffs such as power-up, regen, haste and
            // protect, so this means "any timed status is active" rather than only harmful ones.
            // Negative counters also count because the test is != 0.
            if ((int)_sleepRateCount != 0) return true;
            if ((int)_deepSleepRateCount != 0) return true;
            if ((int)_dormantRateCount != 0) return true;
            if ((int)_bindRateCount != 0) return true;
            if ((int)_stunRateCount != 0) return true;
            if ((int)_poisonRateCount != 0) return true;
            if ((int)_paralysisRateCount != 0) return true;
            if ((int)_blindRateCount != 0) return true;
            if ((int)_hallucinatoryRateCount != 0) return true;
            if ((int)_confuseRateCount != 0) return true;
            if ((int)_petrificationRateCount != 0) return true;
            if ((int)_weakenedRateCount != 0) return true;
            if ((int)_powerUpRateCount != 0) return true;
            if ((int)_powerDownRateCount != 0) return true;
            if ((int)_berserkRateCount != 0) return true;
            if ((int)_protectRateCount != 0) return true;
            if ((int)_silenceRateCount != 0) return true;
            if ((int)_shellRateCount != 0) return true;
            if ((int)_sneakRateCount != 0) return true;
            if ((int)_invisibleRateCount != 0) return true;
            if ((int)_regenRateCount != 0) return true;
            if ((int)_hasteRateCount != 0) return true;
            if ((int)_slowRateCount != 0) return true;
            if ((int)_invincibleRateCount != 0) return true;
            if ((int)_sleepParalysisRateCount != 0) return true;
            if ((int)_keepBraveRateCount != 0) return true;
            if ((int)_sealRateCount != 0) return true;
            return false;
        }

        public IEnumerable<RogueLib.ELEMENT.TYPE> GetStatusElementsCoomon()
        {
            // Builds a new list on each call, in a fixed order, with at most one entry per status.
            // The sleep, deep sleep and dormancy counters are not reported here. GetStatusElements
            // is the abstract, subclass-specific version that takes an exclusion set.
            var statusList = new List<RogueLib.ELEMENT.TYPE>();
            if ((int)_bindRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.BIND);
            if ((int)_stunRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.STUN);
            if ((int)_poisonRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.POISON);
            if ((int)_blindRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.BLIND);
            if ((int)_paralysisRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.PARALYSIS);
            if ((int)_hallucinatoryRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.HALLUCINATORY);
            if ((int)_confuseRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.CONFUSE);
            if ((int)_petrificationRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.PETRIFICATION);
            if ((int)_weakenedRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.WEAKENDED);
            if ((int)_powerUpRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.POWERUP);
            if ((int)_powerDownRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.POWERDOWN);
            if ((int)_berserkRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.BERSERK);
            if ((int)_protectRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.PROTECT);
            if ((int)_silenceRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SILENCE);
            if ((int)_shellRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SHELL);
            if ((int)_sneakRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SNEAK);
            if ((int)_invisibleRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.INVISIBLE);
            if ((int)_regenRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.REGEN);
            if ((int)_hasteRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.HASTE);
            if ((int)_slowRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SLOW);
            if ((int)_invincibleRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.INVINCIBLE);
            if ((int)_sleepParalysisRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SLEEP_PARALYSIS);
            if ((int)_keepBraveRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.KEEPBRAVE);
            if ((int)_sealRateCount != 0) statusList.Add(RogueLib.ELEMENT.TYPE.SEAL);
            return statusList;
        }

        public abstract IEnumerable<RogueLib.ELEMENT.TYPE> GetStatusElements(IEnumerable<RogueLib.ELEMENT.TYPE> without = null);

        public int GetRateCount(RogueLib.ELEMENT.TYPE element)
        {
            switch (element)
            {
                case RogueLib.ELEMENT.TYPE.BIND: return _bindRateCount;
                case RogueLib.ELEMENT.TYPE.BLIND: return _blindRateCount;
                case RogueLib.ELEMENT.TYPE.CONFUSE: return _confuseRateCount;
                // DEEPSLEEP maps to the light-sleep counter for the player and to the deep-sleep
                // counter for everyone else.
                case RogueLib.ELEMENT.TYPE.DEEPSLEEP: return (Type == CharacterType.Player) ? _sleepRateCount : _deepSleepRateCount;
                case RogueLib.ELEMENT.TYPE.HALLUCINATORY: return _hallucinatoryRateCount;
                case RogueLib.ELEMENT.TYPE.HASTE: return _hasteRateCount;
                case RogueLib.ELEMENT.TYPE.INVINCIBLE: return _invincibleRateCount;
                case RogueLib.ELEMENT.TYPE.INVISIBLE: return _invisibleRateCount;
                case RogueLib.ELEMENT.TYPE.KEEPBRAVE: return _keepBraveRateCount;
                case RogueLib.ELEMENT.TYPE.POISON: return _poisonRateCount;
                case RogueLib.ELEMENT.TYPE.POWERUP: return _powerUpRateCount;
                case RogueLib.ELEMENT.TYPE.PROTECT: return _protectRateCount;
                case RogueLib.ELEMENT.TYPE.SEAL: return _sealRateCount;
                case RogueLib.ELEMENT.TYPE.SILENCE: return _silenceRateCount;
                case RogueLib.ELEMENT.TYPE.SLEEP_PARALYSIS: return _sleepParalysisRateCount;
                case RogueLib.ELEMENT.TYPE.SLOW: return _slowRateCount;
                case RogueLib.ELEMENT.TYPE.WEAKENDED: return _weakenedRateCount;
            };
            // Elements without a case, for example STUN or PARALYSIS, return 0 here even when
            // their counters are active.
            return 0;
        }

        /// <summary>
        /// status_ailment only
        /// </summary>
        public bool IsBuff
        {
            get
            {
                // Counts power-up, protect, invisible, haste and invincible as buffs. The wrapper
                // is compared with 0 directly, with no cast.
                if (_powerUpRateCount != 0) return true;
                if (_protectRateCount != 0) return true;
                if (_invisibleRateCount != 0) return true;
                if (_hasteRateCount != 0) return true;
                if (_invincibleRateCount != 0) return true;
                return false;
            }
        }

        /// <summary>
        /// status_ailment only
        /// </summary>
        public bool IsDebuff
        {
            get
            {
                // Counts deep sleep, bind, poison, blind, confuse, weakened, silence and slow as
                // debuffs. Light sleep and stun are not in this list.
                if (_deepSleepRateCount != 0) return true;
                if (_bindRateCount != 0) return true;
                if (_poisonRateCount != 0) return true;
                if (_blindRateCount != 0) return true;
                if (_confuseRateCount != 0) return true;
                if (_weakenedRateCount != 0) return true;
                if (_silenceRateCount != 0) return true;
                if (_slowRateCount != 0) return true;
                return false;
            }
        }

        public virtual void ResetStatusAilment(bool withoutPassive = false)
        {
            // Zeroes every counter assigned below, buffs included. Dormancy, bind2, silence2 and
            // skill-ready keep their values. The withoutPassive argument is not read in this base
            // version.
            _sleepRateCount = (ObscuredInt)0;
            _deepSleepRateCount = (ObscuredInt)0;
            _bindRateCount = (ObscuredInt)0;
            _stunRateCount = (ObscuredInt)0;
            _poisonRateCount = (ObscuredInt)0;
            _paralysisRateCount = (ObscuredInt)0;
            _blindRateCount = (ObscuredInt)0;
            _hallucinatoryRateCount = (ObscuredInt)0;
            _confuseRateCount = (ObscuredInt)0;
            _petrificationRateCount = (ObscuredInt)0;
            _weakenedRateCount = (ObscuredInt)0;
            _powerUpRateCount = (ObscuredInt)0;
            _powerDownRateCount = (ObscuredInt)0;
            _berserkRateCount = (ObscuredInt)0;
            _protectRateCount = (ObscuredInt)0;
            _silenceRateCount = (ObscuredInt)0;
            _shellRateCount = (ObscuredInt)0;
            _sneakRateCount = (ObscuredInt)0;
            _invisibleRateCount = (ObscuredInt)0;
            _regenRateCount = (ObscuredInt)0;
            _hasteRateCount = (ObscuredInt)0;
            _slowRateCount = (ObscuredInt)0;
            _invincibleRateCount = (ObscuredInt)0;
            _sleepParalysisRateCount = (ObscuredInt)0;
            _keepBraveRateCount = (ObscuredInt)0;
            _sealRateCount = (ObscuredInt)0;
        }

        public virtual void ResetStatusAilmentForSleep()
        {
            // Clears the counters listed, mostly harmful ones, plus both sleep levels. Buffs such
            // as power-up, protect and haste survive, and so do stun, paralysis and petrification.
            this._sleepRateCount = (ObscuredInt)0;
            this._weakenedRateCount = (ObscuredInt)0;
            this._bindRateCount = (ObscuredInt)0;
            this._blindRateCount = (ObscuredInt)0;
            this._confuseRateCount = (ObscuredInt)0;
            this._deepSleepRateCount = (ObscuredInt)0;
            this._hallucinatoryRateCount = (ObscuredInt)0;
            this._poisonRateCount = (ObscuredInt)0;
            this._silenceRateCount = (ObscuredInt)0;
            this._sleepParalysisRateCount = (ObscuredInt)0;
            this._slowRateCount = (ObscuredInt)0;
            this._sealRateCount = (ObscuredInt)0;
        }

        public void MoveToFromLua(int x, int y, int damageflag)
        {
            // Lua passes the damage flag as an int. 0 means an ordinary move and any other value
            // means a damaged move.
            var dmg = (damageflag == 0) ? false : true;
            this.MoveTo(new POINT(x, y), dmg);
        }

        /// <summary>
        /// Lua-facing wrapper that always asks IsProtected to show its message.
        /// </summary>
        public bool IsProtectedFromLua(string name) { return this.IsProtected(name, true); }
        public virtual bool IsStatus(string type)
        {
            // Matching is case-insensitive. A null type throws a NullReferenceException on the
            // ToLowerInvariant call.
            switch (type.ToLowerInvariant())
            {
                // "sleep" is true for either level of sleep, while "deepsleep" tests only the
                // deeper one.
                case "sleep": return this.IsSleep || this.IsDeepSleep;
                case "deepsleep": return this.IsDeepSleep;
                case "dormant": return this.IsDormant;
                case "bind": return this.IsBind;
                case "bind2": return this.IsBind2;
                case "stun": return this.IsStun;
                case "poison": return this.IsPoison;
                case "paralysis": return this.IsParalysis;
                case "blind": return this.IsBlind;
                case "hallucinatory": return this.IsHallucinatory;
                case "confuse": return this.IsConfuse;
                case "petrification": return this.IsPetrification;
                case "weakened":
                case "acid": return this.IsWeakened;
                case "powerup": return this.IsPowerUp;
                case "powerdown": return this.IsPowerDown;
                case "berserk": return this.IsBerserk;
                case "protect": return this.IsProtect;
                case "silence": return this.IsSilence;
                case "silence2": return this.IsSilence2;
                case "shell": return this.IsShell;
                case "sneak": return this.IsSneak;
                case "invisible": return this.IsInvisible;
                case "regen": return this.IsRegen;
                case "haste": return this.IsHaste;
                case "slow": return this.IsSlow;
                case "invincible": return this.IsInvincible;
                case "sleepparalysis": return this.IsSleepParalysis;
                case "keepbrave": return this.IsKeepBrave;
                case "skillready": return this.IsSkillReady;
                // Unknown names return false rather than throwing, so a typo in script or data
                // reads as "not in that state".
                default: return false;
            }
        }

        /// <summary>
        /// The base class has no properties, so this always returns false unless overridden.
        /// </summary>
        public virtual bool IsProperty(string element) //gamedata.cs内で使われているため
        {
            return false;
        }

        public virtual bool IsRaceType(string type) //gamedata.cs内で使われているため
        {
            return false;
        }

        /// <summary>
        /// Checks in order: driver parameter, race, status, property, and stops at the first true.
        /// On the base class only IsStatus can return true.
        /// </summary>
        public bool HasAttribute(string type) { return this.IsDriverParam(type) || this.IsRaceType(type) || this.IsStatus(type) || this.IsProperty(type); }

        /// <summary>
        /// No driver parameters in the base class. AddDamage's EXPLOSIONCENTER check therefore
        /// never fires unless a subclass overrides this.
        /// </summary>
        public virtual bool IsDriverParam(string type) { return false; }

        public virtual bool IsContainsDriverParam(string type) { return false; }

        public virtual void RetryTurn(bool isHaste)
        {
            // Haste retry: a slowed or sleep-paralysed character only has its agility counter
            // zeroed. Otherwise, unless already hasted, pending turns double with a limit of 10,
            // so 3 becomes 6 and 6 becomes 10. An already hasted character is left unchanged.
            if (isHaste)
            {
                if (this.IsSlow || this.IsSleepParalysis) this._agilityCounter = (ObscuredInt)0;
                else if (!this.IsHaste) this.turnCounter = UnityEngine.Mathf.Min(10, this.turnCounter * 2);
            }
            else
            {
                // Slow retry does nothing for a slowed or sleep-paralysed character, or for one
                // with no pending turns.
                if (this.IsSleepParalysis || this.IsSlow || this.turnCounter == 0)
                {
                }
                else if (this.turnCounter == 1)
                {
                    // A single pending turn is converted into half of agility added to the
                    // counter. For example, agility 100 adds 50, which moves the character halfway
                    // toward the next turn instead of dropping to nothing.
                    this.turnCounter = 0;
                    this._agilityCounter = (ObscuredInt)((int)this._agilityCounter + (this.agility / 2));
                }
                else
                {
                    // Two or more pending turns are halved with a minimum of 1. For example, 3
                    // becomes 1 and 5 becomes 2.
                    this.turnCounter = UnityEngine.Mathf.Max(1, this.turnCounter / 2);
                }
            }
        }

        /// <summary>
        /// Convenience overload that wraps a plain number in a DamageInfo with 1f and no element,
        /// then passes it to the full overload.
        /// </summary>
        public bool AddDamage(CharacterData from, int damage)
        {
            this.FromAttacked(from);
            return this.AddDamage(from, new DamageInfo(damage, 1f, ELEMENT.TYPE.NONE));
        }

        public bool AddDamage(CharacterData from, DamageInfo damage)
        {
            // A target that is already dead reports true at once. FromAttacked, damage application
            // and kill handling are all skipped.
            if (this.IsDead) return true;

            this.FromAttacked(from); // ここで状態異常<WAIKA>解除される可能性がある
            var dead = false;

            // PVP branch: both sides are enemies and the active scene is not the one named
            // "03_Game". The attacker's PVP record is credited with the dealt amount before any
            // split handling.
            if (DfangUtil.GetSceneName() != "03_Game"
                && this.Type == CharacterType.Enemy && from.Type == CharacterType.Enemy)
            {
                (from as EnemyClass).pvpData.yoDamageAdd(damage.Num);
                // A non-split target takes the hit itself. Its own PVP record logs the damage
                // received, and a ghost target marks the hit as overkill before the abstract
                // AddDamage applies it.
                if (!(this as EnemyClass).IsSplitParam())
                {
                    (this as EnemyClass).pvpData.hiDamageAdd(damage.Num);
                    if (this.IsGhost) damage.IsOverKill = true;
                    dead = this.AddDamage(damage);
                }
                else
                {
                    // Applies the hit to every split owner in the given party, crediting each
                    // one's received damage and calling CopySplitAll before applying it. dead ends
                    // up holding the result for the last owner processed.
                    var Attack_func = new Action<int>(partyNo =>
                    {
                        var members = PVPEngine.characters.FindInParty(partyNo);
                        foreach(var member in members)
                        {
                            if (member.enemyClass.IsSplitOwner())
                            {
                                member.enemyClass.pvpData.hiDamageAdd(damage.Num);
                                PVPPlayerManager.Instance.CopySplitAll(member.enemyClass);
                                if (member.enemyClass.IsGhost) damage.IsOverKill = true;
                                dead = member.enemyClass.AddDamage(damage);
                            }
                        }
                    });

                    // Despite its name, fromClass is this target cast to EnemyClass, and its
                    // enemyNo locates the party.
                    var fromClass = this as EnemyClass;
                    var party = PVPEngine.partys.FromEnemy(fromClass.enemyNo);
                    // Party members share the hit. A target with no party that is an adopted split
                    // child falls back to the ENEMY party. Otherwise no damage is applied and dead
                    // stays false.
                    if (party != null)
                    {
                        Attack_func(party.partyNo);
                    }
                    else if (fromClass.IsSplitAdoptedChild())
                    {
                        Attack_func(RoguePVP.PartyNo.ENEMY);
                    }
                }
            }
            else
            {
                // Ordinary case outside that PVP branch: the subclass applies the damage and
                // reports death.
                dead = this.AddDamage(damage);
            }

            //攻撃を受けてOverkillしたとき
            if (dead)
            {
                //爆発集中砲撃のみオーバーライド用
                if (IsDriverParam("EXPLOSIONCENTER") && damage.Element == ELEMENT.TYPE.EXPLOSION)
                {
                    (this as EnemyClass).DieMessage(string.Empty);//メッセージ表示
                    (this as EnemyClass).Die();
                }
                else
                {
                    // Normal death handling: the attacker is told it killed this target and
                    // whether the hit was direct. In the EXPLOSIONCENTER explosion case above, the
                    // target shows an empty die message and runs Die itself, and the attacker's
                    // OnKillEntity is skipped.
                    from.OnKillEntity(this, damage.IsDirect);
                }
            }
            // True when the hit killed the target, or in the PVP split case, the last owner that
            // was hit.
            return dead;
        }

        /// <summary>
        /// Variant whose damage primitive reports no result. Death is read from IsDead afterwards,
        /// and there is no early return for a target that was already dead.
        /// </summary>
        public void AddDamageNoAfterCheck(CharacterData from, DamageInfo damage)
        {
            this.FromAttacked(from); // ここで状態異常<WAIKA>解除される可能性がある
            this.AddDamageNoAfterCheck(damage);
            if (IsDead)
            {
                // On death the attacker gets OnAfterDamaged first and OnKillEntity second.
                // AddDamage(from, info) calls only OnKillEntity.
                this.AddDamageAfterCheck(from);
                from.OnKillEntity(this, damage.IsDirect);
            }
        }

        public void AddDamageAfterCheck(CharacterData from)
        {
            // Forwards to the attacker, passing this character as the target that was damaged.
            from.OnAfterDamaged(this);
        }

        /// <summary>
        /// Empty hook in the base class that subclasses may override.
        /// </summary>
        public virtual void BeforeWasAttacked() { } // 何かあったときの為の予約

        /// <summary>
        /// The base class reports that nothing was interrupted for any element.
        /// </summary>
        public virtual bool SkillInterrupt(RogueLib.ELEMENT.TYPE elementType) { return false; } // スキルの詠唱中断処理不可
    }
}
