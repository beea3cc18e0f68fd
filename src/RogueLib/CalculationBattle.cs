/*
 * Computes battle damage for player fangs hitting enemies, enemies hitting the player, and hits
 * between characters, with a separate path when the scene name is not "03_Game". Each public
 * calculator gathers an attack and a defense and draws a random percentage (fixed at 100 when
 * Game.NoRandom is set). It passes them to the shared private calcDamage curve, then applies
 * critical, shield, buff and config-driven multipliers and clamps the result to 1..9999 before
 * wrapping it in a DamageInfo. Element affinity is looked up in ELEMENT_AMPLIFIER, and the value
 * found indexes AmplifierRate; config keys can override the result per play mode. calcDamage
 * records its inputs and intermediate values in the static last* fields, so they describe only the
 * most recent call from any caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using RenriRia;
using RenriRia.CS;

namespace RogueLib
{
	/// <summary>
	/// Every member is static, so every caller shares the tables, the parsed rates and the last*
	/// fields.
	/// </summary>
	public class CalculationBattle
	{
		/// <summary>
		/// The last* fields are written only by calcDamage, on every call, and are overwritten by
		/// the next call whichever calculator made it.
		/// </summary>
		public static float lastAttack;
		public static float lastDefense;
		/// <summary>
		/// Holds either the raw attack or the average of attack and the attacker's defense,
		/// matching the base that calcDamage multiplied by the curve.
		/// </summary>
		public static float lastBase;
		/// <summary>
		/// Holds the curve value calcDamage computed from the attack/defense ratio.
		/// </summary>
		public static float lastFunc;
		/// <summary>
		/// Holds the random roll as a fraction, for example 0.95 for a roll of 95.
		/// </summary>
		public static float lastAdjRand;
		/// <summary>
		/// 属性相性の倍率
		/// 要素1=攻撃側属性、要素２=防御側属性
		/// </summary>
		public static int[,] ELEMENT_AMPLIFIER = new int[, ]
		{
			{1, 1, 1, 1, 1, 1}, //無属性側×無、火、水、樹、光、闇の倍率
			{1, 1, 0, 2, 1, 1}, //火属性側×無、火、水、樹、光、闇の倍率
			{1, 2, 1, 0, 1, 1}, //水属性側×無、火、水、樹、光、闇の倍率
			{1, 0, 2, 1, 1, 1}, //樹属性側×無、火、水、樹、光、闇の倍率
			{1, 1, 1, 1, 1, 2}, //光属性側×無、火、水、樹、光、闇の倍率
			{1, 1, 1, 1, 2, 1}, //闇属性側×無、火、水、樹、光、闇の倍率
		};

		/// <summary>
		/// The index is the value from ELEMENT_AMPLIFIER: 0 means weak, 1 neutral, 2 strong. The
		/// config string must hold at least three comma-separated floats, or the table lookups go
		/// out of range. It is parsed once when the class initialises, with dots as decimal points
		/// whatever the current culture.
		/// </summary>
		private static float[] AmplifierRate = Configure.Get("Game.AmplifierRate", "0.75,1.0,1.5").Split(',')
											.Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();

		/// <summary>
		/// 属性相性による補正値取得
		/// </summary>
		public static float ElementAmplifier(ELEMENT.TYPE from, ELEMENT.TYPE to, bool toPlayer = false)
		{
			// Outside the "03_Game" scene the result comes from a config key chosen by play mode
			// and matchup category, with the matching AmplifierRate entry as its default. In this
			// branch toPlayer is never consulted.
			if (DfangUtil.GetSceneName() != "03_Game")
            {
                // The table value is 0 for weak, 1 for neutral or 2 for strong, and it indexes
                // AmplifierRate.
                int no = ELEMENT_AMPLIFIER[(int)from, (int)to];
                // The light/dark pair is tested before the table category, so LIGHT against DARK
                // (table value 2) reads the lightDarknessAttribute key rather than
                // strongAttribute, still defaulting to AmplifierRate[2] (1.5 with the default
                // config).
                if ((from == ELEMENT.TYPE.LIGHT && to == ELEMENT.TYPE.DARK)
                    || (from == ELEMENT.TYPE.DARK && to == ELEMENT.TYPE.LIGHT))
                {
                    // SoloDuelPlay reads the SoloDuel.* keys, and any other play mode reads the
                    // PVP.* keys; the same split repeats for every category below.
                    if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                        return Configure.GetFloat("SoloDuel.Correction.damage.lightDarknessAttribute", AmplifierRate[no]);
                    else
                        return Configure.GetFloat("PVP.Correction.damage.lightDarknessAttribute", AmplifierRate[no]);
                }
                else if (no == 0)
                {
                    // A table value of 0 is a weak matchup, for example FIRE attacking WATER.
                    if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                        return Configure.GetFloat("SoloDuel.Correction.damage.weakAttribute", AmplifierRate[no]);
                    else
                        return Configure.GetFloat("PVP.Correction.damage.weakAttribute", AmplifierRate[no]);
                }
                else if (no == 2)
                {
                    // A table value of 2 is a strong matchup, for example WATER attacking FIRE or
                    // FIRE attacking TREE.
                    if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                        return Configure.GetFloat("SoloDuel.Correction.damage.strongAttribute", AmplifierRate[no]);
                    else
                        return Configure.GetFloat("PVP.Correction.damage.strongAttribute", AmplifierRate[no]);
                }
                else
                {
                    // The remaining table value is 1, the neutral case.
                    if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                        return Configure.GetFloat("SoloDuel.Correction.damage.neutralAttribute", AmplifierRate[no]);
                    else
                        return Configure.GetFloat("PVP.Correction.damage.neutralAttribute", AmplifierRate[no]);
                }
            }
            // Only reached in "03_Game": when the defender is the player and its element is LIGHT
            // or DARK, the matchup is neutral whatever the attacker's element.
            if (toPlayer)
            {
                if (ELEMENT.TYPE.LIGHT == to || ELEMENT.TYPE.DARK == to)
                {
                    return 1;
                }
            }
			// With the default config, FIRE against TREE reads table value 2 and returns 1.5, and
			// FIRE against WATER reads 0 and returns 0.75.
			return AmplifierRate[ELEMENT_AMPLIFIER[(int)from, (int)to]];
		}


        /// <summary>
        /// Turns the player's per-element attack or defense stat, read as a percentage, into a
        /// multiplier. When the player attacks, it indexes elementAttack by the target's element;
        /// when the player defends, it indexes elementDefense by the attacker's element. For
        /// example, a stored 120 gives 1.2. TREE maps to the GRASS kind.
        /// </summary>
        public static float ElementItemAmplifier(bool fromPlayer, ELEMENT.TYPE from, bool toPlayer, ELEMENT.TYPE to) {
            // Applies only in "03_Game" and only when exactly one side is the player; player
            // against player, or two non-players, gets 1.
            if (DfangUtil.GetSceneName() == "03_Game" && fromPlayer != toPlayer)
            {
                if (fromPlayer)
                {
                    // An element outside the six listed cases falls out of the switch and gets the
                    // final 1.
                    switch (to)
                    {
                        case ELEMENT.TYPE.NONE:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.NONE] / 100f;
                        case ELEMENT.TYPE.FIRE:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.FIRE] / 100f;
                        case ELEMENT.TYPE.WATER:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.WATER] / 100f;
                        case ELEMENT.TYPE.TREE:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.GRASS] / 100f;
                        case ELEMENT.TYPE.LIGHT:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.LIGHT] / 100f;
                        case ELEMENT.TYPE.DARK:
                            return RogueEngine.Instance.playerManager.playerClass.elementAttack[(int)FANG_PROPERTY.Kind.DARKNESS] / 100f;
                    }
                }
                else if (toPlayer)
                {
                    // Mirrors the attacking switch but uses the attacker's element and the defense
                    // table.
                    switch (from)
                    {
                        case ELEMENT.TYPE.NONE:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.NONE] / 100f;
                        case ELEMENT.TYPE.FIRE:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.FIRE] / 100f;
                        case ELEMENT.TYPE.WATER:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.WATER] / 100f;
                        case ELEMENT.TYPE.TREE:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.GRASS] / 100f;
                        case ELEMENT.TYPE.LIGHT:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.LIGHT] / 100f;
                        case ELEMENT.TYPE.DARK:
                            return RogueEngine.Instance.playerManager.playerClass.elementDefense[(int)FANG_PROPERTY.Kind.DARKNESS] / 100f;
                    }
                }
            }
            // Every path that reaches here is neutral.
            return 1f;
        }

		/// <summary>
		/// プレイヤ-だま-からエネミーへのダメージ計算
		/// </summary>
		public static DamageInfo CalcDamagePlayerToEnemyByBurstFang(PLAYER.FANG fang, EnemyClass enemy, bool isCritical)
		{
			// Supplies both the adjustment stats and the equipped armament that the amplifier
			// helpers below read.
			PlayerManager player = PlayerManager.Instance;
			// =============================================
			// アタック算出
			// =============================================
			var fangAttack = fang.fang.Attack;
			// Adds a floored third of the adjustment and item attack to the fang's own attack:
			// fang attack 30 with adjustments 20+10 gives 30+10 = 40.
			var baseAttack = (fangAttack + Mathf.FloorToInt((player.playerClass.adjust.attack + player.playerClass.adjust.attackItem) / 3f));
            // The armament's attack is also divided by three but stays fractional.
            var weaponAttack = Master.PlayerElementInfo.GetArmamentAttack() / 3f;
            var bonusAmp = Master.PlayerElementInfo.GetFangArmamentBonusAmp(ArmKind.Weapon, fang, player.playerClass.equippedArmament);
            var amp1 = Master.PlayerElementInfo.GetFangArmamentAbilityAttackAmp1(fang, player.playerClass.equippedArmament);
            var amp2 = Master.PlayerElementInfo.GetFangArmamentAbilityAttackAmp2(fang, player.playerClass.equippedArmament);
			// amp2 is added after the multipliers, so it is not scaled. For example, base 40 plus
			// weapon 20, times bonus 1.1, times amp1 1.0, plus amp2 5, gives 71.
			float attack = (baseAttack + weaponAttack) * bonusAmp * amp1 + amp2;	// 乗算タイプアタック値
			// ===================================================
			// ディフェンス算出
			// ===================================================
			int defense = enemy.defense;
			// calcDamage divides attack by defense, so a zero defense is raised to 1 to keep the
			// ratio finite.
			if (defense == 0) { defense = 1; }
			// ====================================================
			// 乱数取得(+-10%)
			// ====================================================
			var randam = RogueDataManager.Random.RangeInt(90, 111);
			// With Game.NoRandom the roll is 100, so calcDamage scales by exactly 1.
			if (Configure.GetBool("Game.NoRandom", false))
			{
				randam = 100;
			}
			// ======================================================
			var damage = calcDamage(attack, defense, randam, -1);
			// A positive Game.DebugFixFangDamage replaces the curve result with value × 7.5,
			// before critical and the division by three. A value of 4 becomes 30, then 10 after
			// the division when there is no critical.
			const float DEBUG_FIX_DAMAGE_RATE = 7.5f;
			var damageFix = Configure.GetFloat("Game.DebugFixFangDamage", 0.0f);
			if (damageFix > 0) { damage = damageFix * DEBUG_FIX_DAMAGE_RATE; }
			// The critical doubling is applied before the division by three and before the minimum
			// of 1.
			if (isCritical)
			{
				damage = damage * 2;
			}
			// The division by three is followed straight away by a floor of 1, so a small result
			// such as 0.4 becomes 1 before the later multipliers.
			damage = damage / 3;
			// 最低ダメージ保障
			if (damage < 1)
			{
				damage = 1;
			}
			//属性相性による攻撃倍率
			var bunshinAmplifier = (int)(ElementAmplifier(ELEMENT.Element.GetType(fang.fang.Property), (ELEMENT.TYPE)enemy.elementType) * 100);
			// プレイヤーの属性補正計算
			var kizyun = 1.0f;
			// Chooses the player's stored multiplier for the enemy's element; NONE or any other
			// element keeps 1.0.
			switch ((ELEMENT.TYPE)enemy.elementType)
			{
				case ELEMENT.TYPE.FIRE:
					kizyun = player.playerClass.amplifierAttributeFire;
					break;
				case ELEMENT.TYPE.WATER:
					kizyun = player.playerClass.amplifierAttributeWater;
					break;
				case ELEMENT.TYPE.TREE:
					kizyun = player.playerClass.amplifierAttributeTree;
					break;
				case ELEMENT.TYPE.LIGHT:
					kizyun = player.playerClass.amplifierAttributeLight;
					break;
				case ELEMENT.TYPE.DARK:
					kizyun = player.playerClass.amplifierAttributeDark;
					break;
			}
			damage = damage * kizyun;
            // The element multiplier was scaled to an integer percentage, so strong (1.5 → 150)
            // marks the hit as amplified and neutral (100) does not. It is only passed to
            // DamageInfo and is never multiplied into damage here.
            bool isAmplifiedByElement = bunshinAmplifier > 100;

            // When ITEM.PROPERTY.STATUS is set, ElementItemAmplifier takes the fromPlayer branch
            // and returns the player's elementAttack entry for the enemy's element (outside
            // "03_Game" it returns 1).
            if (Configure.GetBool("ITEM.PROPERTY.STATUS", false))
            {
                var elementAmplifier = ElementItemAmplifier(true, player.playerClass.GetElement(), false, (ELEMENT.TYPE)enemy.elementType);
                damage = damage * elementAmplifier;
            }

			// 連携倍率
			if (player.playerClass.braveChainCount > 0)
			{
				// braveChainBonus is added to 1, so a bonus of 0.2 multiplies damage by 1.2.
				damage *= (1 + player.playerClass.braveChainBonus() );
			}
			// 勇者スキルによる補正
			if (player.playerClass.IsPowerUp)
			{
				// Power-up and weakened can both hold, and together they give 1.5 / 2 = 0.75.
				damage *= 1.5f;
			}
			if (player.playerClass.IsWeakened)
			{
				damage /= 2;
			}
			// Game.AttackRate (default 0.5) scales every fang hit after all other multipliers and
			// before the final clamp.
			damage *= Configure.GetFloat("Game.AttackRate", 0.5f);
			// 最大(1/最小(attack , 9999), 1)
			if (damage > 9999) { damage = 9999; }
			else if (damage < 1) { damage = 1; }
			// The stored amplifier converts the percentage back to a fraction (150 → 1.5), and the
			// element is the fang's own property.
			DamageInfo damageInfo = new DamageInfo(damage, bunshinAmplifier / 100f, ELEMENT.Element.GetType(fang.fang.Property)
            , true, isAmplifiedByElement); //防御側であるenemy.elementType は使わない
			return damageInfo;
		}
		/// <summary>
		/// ダメージ計算(プレイヤ→エネミー)
		/// </summary>
		public static int CalcTotalDamageToEnemy(EnemyClass enemyObject, bool critical = false)
		{
			// Sums Num over every slot: the weapon slot, whose BaseNum gathers every fang's Num,
			// plus any bursted fang slots.
			DamageInfo[] damage = CalcDamagesToEnemy(enemyObject, critical);
			int allDamage = 0;
			foreach (DamageInfo d in damage) {
				allDamage += d.Num;
			}
			// Fangs are computed separately, so the total is at least the weapon slot's value.
			return allDamage;
		}



		/// <summary>
		/// ダメージ計算(プレイヤ→エネミー)
		/// 戻り値の1番目の要素に、武器のダメージと割合補正倍率
		/// 2番目以降の要素に装備だまによる攻撃力、被属性相性
		/// デフォルト値はfalse;
		/// </summary>
		public static DamageInfo[] CalcDamagesToEnemy(EnemyClass enemyObject, bool critical = false)
		{
			// Each non-null fang is computed through CalcDamagePlayerToEnemyByBurstFang with the
			// same critical flag, and every fang feeds the weapon slot.
			PlayerManager player = PlayerManager.Instance;
			// The array has a fixed size of 4: slot 0 for the weapon and slots 1 to 3 for fangs. A
			// fourth non-null fang would go out of range. Slots for fangs that have not bursted
			// keep the default entry, whose Num is 0.
			DamageInfo[] damages = new DamageInfo[4];
			// The weapon slot starts at base 0, amplifier 1 and element NONE, and only grows
			// through the fang loop or the debug override.
			damages [0] = new DamageInfo(0, 1, ELEMENT.TYPE.NONE,true,false);
			// t advances once per non-null fang, bursted or not, so a fang's slot is its position
			// among the non-null fangs plus one.
			int t = 1;
			foreach (var fang in player.playerClass.equippedFangs)
			{
                // Empty fang slots are skipped without advancing t.
                if (fang == null || fang.fang == null) continue;
				// Each call draws its own random roll, so fangs in the same attack can vary
				// independently.
				var damageInfo = CalcDamagePlayerToEnemyByBurstFang(fang, enemyObject, critical);
				// 盾による小ダメージ補正
				if (enemyObject.IsProtect)
				{
					// Halving BaseNum happens before Num is read below, so the shield reduction
					// reaches both the fang slot and the weapon total.
					damageInfo.BaseNum /= 2;
				}

				// Only bursted fangs get their own slot, but the line after this block adds every
				// fang to the weapon total.
				if ( fang.bursted ) {
					damages [t] = damageInfo;
				}
				damages [0].BaseNum += damageInfo.Num;
				++t;//次のdamageへのiterator
			}

            //武器の倍率補正
            damages[0].Element = (RogueLib.ELEMENT.TYPE)Master.PlayerElementInfo.GetArmamentSwordElement();
            // Only the comparison to 1 is used. A FIRE sword against a TREE enemy gives 1.5, which
            // selects the Up rate (default 1.1); a weak matchup selects Down (0.9); otherwise the
            // neutral key applies (1.0).
            var amp = ElementAmplifier(damages[0].Element, enemyObject.GetElement());
            if ( amp > 1 ) {
                damages[0].Amplifier = Configure.GetFloat("Game.MuchElement.Weapon.Fang.Up", 1.1f);
            }
            else if (amp < 1)
            {
                damages[0].Amplifier = Configure.GetFloat("Game.MuchElement.Weapon.Fang.Down", 0.9f);
            }
            else
            {
                damages[0].Amplifier = Configure.GetFloat("Game.MuchElement.Weapon.Fang", 1.0f);
            }
            // The amplified flag follows the configured rate, not the raw matchup, so an Up rate
            // set to 1.0 would not mark the hit.
            damages[0].IsAmplifiedByElement = damages[0].Amplifier > 1.0f;
			float debugFixAttack = Configure.GetFloat("Game.DebugFixPlayerDamage", 0.0f);
			// A positive Game.DebugFixPlayerDamage replaces the accumulated weapon base but leaves
			// the amplifier chosen above.
			if (debugFixAttack > 0) { damages[0].BaseNum = debugFixAttack; }
			return damages;
		}


        /// <summary>
        /// ダメージ計算(プレイヤが被ダメージ)
        /// </summary>
        public static DamageInfo CalcDamageEnemyToPlayer(EnemyClass enemy, bool isCritical = false)
        {
            PlayerManager player = PlayerManager.Instance;
            // The created element info supplies the armament defense used in the base defense
            // below.
            Master.PlayerElementInfo info = Master.PlayerElementInfo.Create();
            // =============================================
            // エネミーのアタック算出
            // =============================================
            int attack = enemy.attack;

            // =====================================================
            // 自キャラのディフェンス算出(全体だまディフェンス)
            // =====================================================
            float allDefense = 0;
            // Each fang contributes its defense scaled by the shield bonus and amp1, plus an
            // unscaled amp2, just as the attack side does with the weapon.
            foreach (var fang in player.playerClass.equippedFangs)
            {
                if (fang == null || fang.fang == null) continue;
                float armamentBonusAmp = Master.PlayerElementInfo.GetFangArmamentBonusAmp(ArmKind.Shield, fang, player.playerClass.equippedArmament);
                float amp1 = Master.PlayerElementInfo.GetFangArmamentAbilityDefenseAmp1(fang, player.playerClass.equippedArmament);
                float amp2 = Master.PlayerElementInfo.GetFangArmamentAbilityDefenseAmp2(fang, player.playerClass.equippedArmament);
                var defense = fang.fang.Defense * armamentBonusAmp * amp1 + amp2;
                allDefense += defense;
            }
            // Fang defenses 40+50, armament 30 and adjustments 10+5 give floor(135 / 3) = 45.
            var baseDefense = Mathf.FloorToInt((allDefense + info.arm_defense + player.playerClass.adjust.defense + player.playerClass.adjust.defenseItem) / 3f);
            // The zero guard keeps calcDamage's attack/defense ratio finite.
            if (baseDefense == 0) { baseDefense = 1; }
            // ====================================================
            // 乱数取得(+-10%)
            // ====================================================
            var randam = RogueDataManager.Random.RangeInt(90, 111);
            // Same fixed roll as the fang path.
            if (Configure.GetBool("Game.NoRandom", false))
            {
                randam = 100;
            }
            // ======================================================
            // 基本ダメージ算出
            // ======================================================
            var damage = calcDamage(attack, baseDefense, randam, -1);

            // クリティカル計算
            if (isCritical)
            {
                // CriticalDamageRate is a percentage: 150 multiplies damage by 1.5.
                int criticalRate = (enemy).ExcelData.CriticalDamageRate;
                damage = damage * criticalRate / 100f;
            }

            // 盾による小ダメージ補正
            if (player.playerClass.IsProtect)
            {
                // The shield halves damage before the DefenseRate scaling.
                damage = damage / 2;
            }
            // Game.DefenseRate (default 0.5) is the last multiplier applied to damage before the
            // clamp.
            damage = damage * Configure.GetFloat("Game.DefenseRate", 0.5f);
            // 最大(1/最小(attack , 9999), 1)
            if (damage > 9999) { damage = 9999; }
            else if (damage < 1) { damage = 1; }
            //属性相性による倍率
            var amplifier = Master.PlayerElementInfo.GetFangArmamentAbilityAmp(enemy);
            // The element amplifier is only stored in DamageInfo; damage was already clamped
            // without it.
            bool isAmplifiedByElement = amplifier > 1.0f;
            // The enemy's amplifier is divided by the player's elementDefense fraction for the
            // enemy's element: 1.5 against a stored 150 gives 1.0, which clears the amplified
            // flag.
            if (Configure.GetBool("ITEM.PROPERTY.STATUS", false))
            {
                var elementAmplifier = ElementItemAmplifier(false, enemy.GetElement(), true, player.playerClass.GetElement());
                amplifier = amplifier / elementAmplifier;
                isAmplifiedByElement = amplifier > 1.0f;
            }
            DamageInfo damageInfo = new DamageInfo(damage, amplifier, enemy.GetElement(), true, isAmplifiedByElement);
            return damageInfo;
        }


        /// <summary>
        /// ダメージ計算(キャラクター間)
        /// </summary>
        public static DamageInfo CalcDamage(CharacterData from, CharacterData to, bool isCritical = false)
        {
            // Same roll as the other calculators, fixed at 100 under Game.NoRandom.
            var randam = RogueDataManager.Random.RangeInt(90, 111);
            if (Configure.GetBool("Game.NoRandom", false))
            {
                randam = 100;
            }
            int attack = from.attack;
            int defense = to.defense;
            if (defense == 0)
            {
                defense = 1;
            }
            float damage;

            // In "03_Game" the curve uses attack alone. Elsewhere it uses the average of the
            // attacker's attack and defense: attack 100 and defense 60 give a base of 80.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                damage = calcDamage(attack, defense, randam);
            }
            else
            {
                damage = calcDamage(attack, defense, randam, from.defense);
            }

            // クリティカル
            float additionalRate = 100f;
            // The critical rate is the attacker's data rate plus its CRITICAL_DAMAGE driver value:
            // 150 + 20 multiplies damage by 1.7.
            if (isCritical)
            {
                EnemyClass enemyClass = from as EnemyClass;
                additionalRate = enemyClass.ExcelData.CriticalDamageRate;
                int criticalAdditionalValue = enemyClass.GetDriverParamValue<int>("CRITICAL_DAMAGE", 0);
                additionalRate += criticalAdditionalValue;
                damage = damage * additionalRate / 100;
            }

            // 盾による小ダメージ補正
            if (to.IsProtect)
            {
                // Shield halving and the halving after it stack, so a shielded target takes a
                // quarter.
                damage = damage / 2;
            }

            // ダメージを半分にする
            damage = damage / 2f;

            // 最大(1/最小(attack , 9999), 1)
            if (damage > 9999) { damage = 9999; }
            else if (damage < 1) { damage = 1; }
            float elementAmplifierRate = 1f;//属性相性倍率
            float totalAmplifier = 1f;//勇者PVPの属性相性以外の倍率をすべて乗算し決定
            bool isAmplifiedByElement = false;//属性相性が勇者の倍率を増加するか判定
            bool isAmplifiedByDriver = false;//ドライバー能力が勇者の倍率を増加するか判定
            ELEMENT.TYPE element = ELEMENT.TYPE.NONE;
            // This whole block runs only outside "03_Game". Inside it, the stored amplifier stays
            // 1, the element stays NONE and both flags stay false.
            if (DfangUtil.GetSceneName() != "03_Game")
            {
                // The reported element is the attacker's, not the defender's.
                element = from.GetElement();
                elementAmplifierRate = ElementAmplifier(from.GetElement(), to.GetElement());//属性相性による倍率
                // The amplified flag is decided from the raw matchup, before any correction or
                // driver bonus below.
                isAmplifiedByElement = elementAmplifierRate > 1.0f;
                // The calcHitPoint correction scales the element rate for every matchup in the
                // current mode.
                if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                    elementAmplifierRate = elementAmplifierRate * Configure.GetFloat("SoloDuel.Correction.calcHitPoint", 1.0f);//属性相性による倍率
                else
                    elementAmplifierRate = elementAmplifierRate * Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f);//属性相性による倍率


                // Solo duels layer a party-based matchup correction and three driver bonuses on
                // top of the element rate.
                if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
                {
                    EnemyClass from_pvpdata = from as EnemyClass;
                    // This reads the same weak/neutral/strong value that ElementAmplifier uses, so
                    // the categories agree.
                    var no = ELEMENT_AMPLIFIER[(int)from.GetElement(), (int)to.GetElement()];
                    var partyNo = PVPEngine.characters.GetPartyNo(from_pvpdata.enemyNo);

                    float dammage = 1.0f;
                    // Party 1 reads the playerYoDamage keys and party 2 the enemyYoDamage keys;
                    // any other party number leaves the factor at 1.0.
                    if (partyNo == 1)
                    {
                        if ((from.GetElement() == ELEMENT.TYPE.LIGHT && to.GetElement() == ELEMENT.TYPE.DARK)
                            || (from.GetElement() == ELEMENT.TYPE.DARK && to.GetElement() == ELEMENT.TYPE.LIGHT))
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.playerYoDamage.lightDarknessAttribute", 1.0f);
                        }
                        else if (no == 0)	//不利属性
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.playerYoDamage.weakAttribute", 1.0f);
                        }
                        else if (no == 2)	//有利属性
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.playerYoDamage.strongAttribute", 1.0f);
                        }
                        else
                        {   //中立属性
                            dammage = Configure.GetFloat("SoloDuel.Correction.playerYoDamage.neutralAttribute", 1.0f);
                        }
                    }
                    else if (partyNo == 2)
                    {
                        if ((from.GetElement() == ELEMENT.TYPE.LIGHT && to.GetElement() == ELEMENT.TYPE.DARK)
                            || (from.GetElement() == ELEMENT.TYPE.DARK && to.GetElement() == ELEMENT.TYPE.LIGHT))
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.enemyYoDamage.lightDarknessAttribute", 1.0f);
                        }
                        else if (no == 0)	//不利属性
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.enemyYoDamage.weakAttribute", 1.0f);
                        }
                        else if (no == 2)	//有利属性
                        {
                            dammage = Configure.GetFloat("SoloDuel.Correction.enemyYoDamage.strongAttribute", 1.0f);
                        }
                        else
                        {   //中立属性
                            dammage = Configure.GetFloat("SoloDuel.Correction.enemyYoDamage.neutralAttribute", 1.0f);
                        }
                    }
                    // The party correction multiplies into the element rate, not into damage.
                    elementAmplifierRate *= dammage;

                    System.Collections.Generic.Dictionary<string, string> paramDic;
                    float amp;
                    int cardId;
                    List<int> cardIdList = new List<int>();

                    //----------------
                    //エリアによる倍率アップ
                    dammage = 1.0f;
                    // dammage and amp are reset before each of the three driver sections so no
                    // values carry over between them.
                    amp = 0.0f;
                    cardIdList.Clear();
                    EnemyClass to_pvpdata = to as EnemyClass;
                    // Area and dungeon bonuses apply only between different parties; the
                    // split-owner bonus further down sits outside this check and applies either
                    // way.
                    if (from_pvpdata.pvpData.partyNo == to_pvpdata.pvpData.partyNo)
                    {
                        //同じチーム間での属性アップは無し
                    }
                    else
                    {
                        // Recognised keys are id (underscore-separated integers, where zeros and
                        // non-numbers are dropped), amp and limitbreak_bonus; any other key is
                        // ignored.
                        paramDic = from_pvpdata.GetDriverParam("SOLO_DUEL_AMPLIFY_AREA");
                        foreach (System.Collections.Generic.KeyValuePair<string, string> pair in paramDic)
                        {
                            if (pair.Key == "id")
                            {
                                var data = pair.Value.Split('_');
                                foreach (var d in data)
                                {
                                    if (int.TryParse(d, out cardId))
                                    {
                                        if (cardId != 0)
                                            cardIdList.Add(cardId);
                                    }
                                }
                            }
                            else if (pair.Key == "amp")
                            {
                                // An amp that does not parse falls back to 1.0, which leaves the
                                // rate unchanged.
                                if (!float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dammage)) dammage = 1.0f;
                            }
                            else if (pair.Key == "limitbreak_bonus")
                            {
                                // A limitbreak_bonus that does not parse becomes 0, because
                                // float.TryParse writes 0 on failure.
                                float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out amp);
                            }
                            else
                            {
                                //不明なパラメーター
                                //無視
                            }
                        }
                        // With amp at 1.0 and bonus at 0 the factor would be 1, so the matching is
                        // skipped.
                        if (dammage != 1.0f || amp != 0.0f)
                        { //対面の勇者がもっているID
                            foreach (int CardId in cardIdList)
                            {
                                if (CardId != 0 && PVPEngine.mapManager.DungeonData.area.Id == CardId)
                                {
                                    // The factor is amp plus bonus times the fang's limit-break
                                    // count: amp 1.2, bonus 0.05 and count 4 multiply the rate by
                                    // 1.4. Only the first matching id counts.
                                    elementAmplifierRate *= dammage + (amp * from_pvpdata.pvpData.fang.LimitBreakCount);
                                    isAmplifiedByDriver = true;
                                    break;
                                }
                            }
                        }

                        //----------------
                        //ダンジョンによる倍率アップ
                        dammage = 1.0f;
                        amp = 0.0f;
                        cardIdList.Clear();
                        // Same parsing as the area bonus, but matched against the current stage's
                        // dungeon id; both bonuses can stack.
                        paramDic = from_pvpdata.GetDriverParam("SOLO_DUEL_AMPLIFY_DUNGEON");
                        foreach (System.Collections.Generic.KeyValuePair<string, string> pair in paramDic)
                        {
                            if (pair.Key == "id")
                            {
                                var data = pair.Value.Split('_');
                                foreach (var d in data)
                                {
                                    if (int.TryParse(d, out cardId))
                                    {
                                        if (cardId != 0)
                                            cardIdList.Add(cardId);
                                    }
                                }
                            }
                            else if (pair.Key == "amp")
                            {
                                if (!float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dammage)) dammage = 1.0f;
                            }
                            else if (pair.Key == "limitbreak_bonus")
                            {
                                float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out amp);
                            }
                            else
                            {
                                //不明なパラメーター
                                //無視
                            }
                        }
                        if (dammage != 1.0f || amp != 0.0f)
                        { //対面の勇者がもっているID
                            foreach (int CardId in cardIdList)
                            {
                                if (CardId != 0 && PVPEngine.mapManager.StageData.DungeonId == CardId)
                                {
                                    elementAmplifierRate *= dammage + (amp * from_pvpdata.pvpData.fang.LimitBreakCount);
                                    isAmplifiedByDriver = true;
                                    break;
                                }
                            }
                        }

                    }

                    //----------------
                    //Θ勇者による倍率アップ
                    dammage = 1.0f;
                    amp = 0.0f;
                    cardIdList.Clear();
                    // Here the ids are card ids, resolved to enemy numbers. Cards that find no
                    // character are dropped, and an enemy number is listed only once.
                    paramDic = from_pvpdata.GetDriverParam("SOLO_DUEL_AMPLIFY_SPLIT_OWNER");
                    foreach (System.Collections.Generic.KeyValuePair<string, string> pair in paramDic)
                    {
                        if (pair.Key == "id")
                        {
                            var data = pair.Value.Split('_');
                            foreach (var d in data)
                            {
                                if (int.TryParse(d, out cardId))
                                {
                                    EnemyClass eneObj = PVPEngine.enemyManager.PVP_FindEnemyFromCardId(cardId);
                                    if (eneObj != null && !cardIdList.Contains(eneObj.enemyNo))
                                        cardIdList.Add(eneObj.enemyNo);
                                }
                            }
                        }
                        else if (pair.Key == "amp")
                        {
                            if (!float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dammage)) dammage = 1.0f;
                        }
                        else if (pair.Key == "limitbreak_bonus")
                        {
                            float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out amp);
                        }
                        else
                        {
                            //不明なパラメーター
                            //無視
                        }
                    }
                    if (dammage != 1.0f || amp != 0.0f)
                    {
                        foreach (int enmNo in cardIdList)
                        {
                            //Θ部分にドライバーをアタッチしているキャラ
                            if (enmNo != 0 && PVPEngine.enemyManager.enemyClasses[enmNo].IsSplitOwner())
                            {
                                elementAmplifierRate *= dammage + (amp * from_pvpdata.pvpData.fang.LimitBreakCount);
                                isAmplifiedByDriver = true;
                                break;
                            }
                        }
                    }

                    //----------------
                }

                // totalAmplifier starts at 1, so it ends up equal to the combined element rate.
                totalAmplifier *= elementAmplifierRate;
            }
            // Damage is stored already clamped; the element and driver multipliers travel
            // separately in totalAmplifier.
            DamageInfo damageInfo = new DamageInfo(damage, totalAmplifier, element, true, isAmplifiedByElement, isAmplifiedByDriver, string.Empty, false);
            return damageInfo;
        }

        /// <summary>
        /// Maps the attack/defense ratio through a three-segment linear curve, multiplies that by
        /// the base (attack, or the attack and from_def average when from_def is 0 or more), then
        /// scales by the random percentage. Defense must not be zero, because it is the divisor.
        /// </summary>
        private static float calcDamage(float atk, float def, int adj_rand, int from_def = -1)
        {
            // ===========================================
            // オフセットダメージ計算(atk)
            // ===========================================
            float damage = 0;

            // 基本計算
            float kizyun = atk / def;
            // The first and third segments each meet the line zou = ratio at their own threshold.
            // For instance, with a first threshold of 0.5 and a first gradient of 0.5, a ratio of
            // 0.2 gives 0.5 × 0.2 + 0.5 × 0.5 = 0.35.
            float zou;
            // When IsHelHeim2 is set, the thresholds and gradients are read from the Game.Hell2*
            // config keys on every call instead of from CONST.
            if (MonoSingleton<GameManager>.instance.IsHelHeim2)
            {
                Debug.Log("hell2");
                if (kizyun <= Configure.GetFloat("Game.Hell2DamageTh1_2", 0.0f))
                {
                    zou = Configure.GetFloat("Game.Hell2DamageGradient1", 0.0f) * kizyun + Configure.GetFloat("Game.Hell2DamageTh1_2", 0.0f) * (1f - Configure.GetFloat("Game.Hell2DamageGradient1", 0.0f));
                }
                else if (kizyun <= Configure.GetFloat("Game.Hell2DamageTh2_3", 0.0f))
                {
                    zou = Configure.GetFloat("Game.Hell2DamageGradient2", 0.0f) * kizyun;
                }
                else
                {
                    zou = Configure.GetFloat("Game.Hell2DamageGradient3", 0.0f) * kizyun + Configure.GetFloat("Game.Hell2DamageTh2_3", 0.0f) * (1f - Configure.GetFloat("Game.Hell2DamageGradient3", 0.0f));
                }
            }
            else
            {

                if (kizyun <= CONST.DAMAGE_TH_1_2)
                {
                    zou = CONST.DAMAGE_GRADIENT_1 * kizyun + CONST.DAMAGE_TH_1_2 * (1f - CONST.DAMAGE_GRADIENT_1);
                }
                else if (kizyun <= CONST.DAMAGE_TH_2_3)
                {
                    zou = CONST.DAMAGE_GRADIENT_2 * kizyun;
                }
                else
                {
                    zou = CONST.DAMAGE_GRADIENT_3 * kizyun + CONST.DAMAGE_TH_2_3 * (1f - CONST.DAMAGE_GRADIENT_3);
                }
            }

            // A negative from_def, the default, selects attack alone. Otherwise the base is the
            // float average: attack 100 and from_def 61 give 80.5.
            if (from_def < 0)
            {
                lastBase = atk;
                damage = atk * zou;
            }
            else
            {
                lastBase = (atk + from_def) / 2;
                damage = (atk + from_def) / 2 * zou;
            }
            // A base of 80, curve 1.2 and roll 95 give 80 × 1.2 × 0.95 = 91.2.
            damage = damage * adj_rand / 100f;
            // These records are taken after the damage is computed and hold this call's raw
            // inputs, not the callers' later adjustments.
            lastAttack = atk;
            lastDefense = def;
            lastFunc = zou;
            lastAdjRand = adj_rand / 100f;
            return damage;
        }
	}
}
