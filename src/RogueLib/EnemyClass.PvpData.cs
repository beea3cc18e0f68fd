/*
 * Tracks per-character PvP event counts and turns each counted event into skill power, for the
 * character itself and for other characters. Each count-up method bumps its counter and may add a
 * fixed amount to the character's own pool. It may then spread other amounts through
 * skillPowerChargeParty to its own party or skillPowerChargeEnemy to the next party, which land in
 * those characters' pools via skillPowerCharge. The skill turn counts down toward zero and is
 * refilled from the PvP skill's charge turn. SkillCommand chooses between the main and sub enchant
 * fields of the enemy's data depending on a driver parameter value.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using RoguePVP;

namespace RogueLib
{
	public partial class EnemyClass : ENEMY.DATA
	{
		/// <summary>
		/// pvp で使用する敵の情報
		/// </summary>
		public partial class PVPData
		{
			/// <summary>
			/// Besides its own charge, a kill charges the rest of the own party and the next party,
			/// each with its own amount.
			/// </summary>
			public void killCountUp()
			{
				// Characters with enemyNo 0 are not logged, but the counting below runs for them
				// all the same.
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _killCount + 1 -> " + (_killCount + 1));
				}
				_killCount++;
				_chargedSkillPower += chargeSkillbyKill;
				skillPowerChargeParty (chargeSkillbyPartyDead);
				skillPowerChargeEnemy (chargeSkillbyEnemyDead);
			}

			public int useSkillCount{
				get{ return _useSkillCount; }
			}
			public void useSkillCountUp()
			{
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _useSkillCount + 1 -> " + (_useSkillCount + 1));
				}
				_useSkillCount++;
				// Using a skill adds nothing to the user's own pool; only characters of the next
				// party are charged.
				skillPowerChargeEnemy ( chargeSkillbyEnemyUseSkill);
			}

			public int damageCount{
				get{ return _damageCount; }
			}
			public void damageCountUp(){
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " damageCount + 1 -> " + (_damageCount + 1));
				}
				_damageCount++;
				_chargedSkillPower += chargeSkillbyDamage;
				skillPowerChargeParty(chargeSkillbyPartyDamage);
			}

			public int criticalDamageCount{
				get{ return _criticalDamageCount; }
			}
			public void criticalDamageCountUp(){
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _criticalDamageCount + 1 -> " + (_criticalDamageCount + 1));
				}
				_criticalDamageCount++;
				_chargedSkillPower += chargeSkillbyDamageCritical;
				skillPowerChargeParty(chargeSkillbyPartyDamageCritical);
			}

			public int specialCount{
				get{ return _specialCount; }
			}
			public void specialCountUp(){
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " specialCount + 1 -> " + (_specialCount + 1));
				}
				_specialCount++;
				_chargedSkillPower += chargeSkillbySpecialAttack;
				skillPowerChargeParty(chargeSkillbyPartySpecialAttack);
				skillPowerChargeEnemy(chargeSkillbyPartySpecialDamage);
			}

			public int chargedSkillPower{
				get{ return _chargedSkillPower; }
			}
			public void clearChargedSkillPower(){
				_chargedSkillPower = 0;
			}
			public void skillPowerCharge(int val){
				_chargedSkillPower += val;
			}

			/// <summary>
			/// Adds val to every character in this one's party except itself, matched by enemyNo;
			/// nothing is charged while the scene is "03_Game".
			/// </summary>
			public void skillPowerChargeParty(int val){
				if (DfangUtil.GetSceneName ()!= "03_Game") {
					List<Character> companions = PVPEngine.characters.FindInParty (partyNo);
					foreach (Character c in companions) {
						if (c.enemyNo != enemyNo) {
							c.enemyClass.pvpData.skillPowerCharge (val);
						}
					}
				}
			}
			public void skillPowerChargeEnemy(int val){
				if (DfangUtil.GetSceneName ()!= "03_Game") {
					// The target party wraps between 1 and 2: partyNo 1 gives 2, while partyNo 2
					// gives 3, which becomes 1.
					int party = partyNo + 1;
					if (party >= 3) {
						party = 1;
					}
					List<Character> companions = PVPEngine.characters.FindInParty (party);
					foreach (Character c in companions) {
						if (c.enemyNo != enemyNo) {
							c.enemyClass.pvpData.skillPowerCharge (val);
						}
					}
				}
			}

			public int skillTurn{
				get{ return _skillTurn; }
				set{ _skillTurn = value;}
			}
			public void skillTurnCountDown(){
				if (enemyNo != 0)
				{
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _skillTurn -> " + _skillTurn);
				}
				// Outside characters that do not use a PvP skill keep their turn count frozen.
				if (outside && !IsUsePvpSkill) {
					return;
				}
				// Stops at zero, so the count never goes negative.
				if (_skillTurn > 0) {
					_skillTurn--;
				}
			}
			public void resetSkillTurn(){
				if (enemyNo != 0)
				{
					// Logs the value from before the reset.
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _skillTurn -> " + _skillTurn);
				}
				_skillTurn = fang.PvpSkill.ChargeTurn;
			}
		}

		public enum EnchantType
		{
			NONE = 0,
			SKILL_ON_DIE = 1,
			SKILL_ON_COUNTER,
			SKILL_ON_COUNTER_2,
			USE_ENCHANT,
			USE_ENCHANT_2,
			DISPLAY_SILENCE2,
		}

		private class SkillCommand
		{
			/// <summary>
			/// Enemy is set first because Initialize reads the enemy's driver parameters and data.
			/// </summary>
			public SkillCommand(EnemyClass enemy, string paramName)
			{
				Enemy = enemy;
				Initialize(paramName);
			}

			private EnemyClass Enemy { get; set; }

			public bool IsNewFormat { get; private set; }

			public string Name { get; private set; }

			public string SkillJson { get; private set; }

			public string Sound { get; private set; }

			public int Prob { get; private set; }

			public EnchantType Type { get; private set; }

			public bool CanInvoke
			{
				// New-format enchants are blocked only by IsSilence; the old format is also
				// blocked by IsSilence2.
				get { return IsNewFormat ? !Enemy.IsSilence : !Enemy.IsSilence && !Enemy.IsSilence2; }
			}

			private void Initialize(string paramName)
			{
				var paramDict = Enemy.GetDriverParam(paramName);
				var value = paramDict[paramName];

				switch (value)
				{
					// Value "2" selects the sub enchant fields; any paramName other than
					// "SKILL_ON_COUNTER" maps to USE_ENCHANT_2.
					case "2":
						{
							Name = Enemy.ExcelData.SubEnchantAttackName;
							SkillJson = Enemy.ExcelData.SubEnchantAttackCommand;
							Sound = Enemy.ExcelData.SubEnchantAttackSoundName;
							Prob = Enemy.ExcelData.SubEnchantAttackStatusRate;
							IsNewFormat = true;
							Type = paramName == "SKILL_ON_COUNTER" ? EnchantType.SKILL_ON_COUNTER_2 : EnchantType.USE_ENCHANT_2;
							break;
						}
					default:
						Name = Enemy.ExcelData.EnchantAttackName;
						SkillJson = Enemy.ExcelData.EnchantAttackCommand;
						Sound = Enemy.ExcelData.EnchantAttackSoundName;
						Prob =  Enemy.ExcelData.EnchantAttackStatusRate;
						Type = paramName == "SKILL_ON_COUNTER" ? EnchantType.SKILL_ON_COUNTER : EnchantType.USE_ENCHANT;
						// Empty and "1" are the accepted values for the main fields; any other
						// value still falls back to them but logs an error.
						if (value != string.Empty && value != "1")
						{
							Debug.LogError(string.Format("{0}の書式が間違っています！\n{0}として処理します。", paramName));
						}
						break;
				}
			}
		}
	}
}
