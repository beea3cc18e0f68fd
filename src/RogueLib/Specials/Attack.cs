/*
 * Deals basic damage to each target, after an optional per-target effect and sound taken from the
 * parameters. The computed damage is kept in a field so DamageNum can read the last amount. In the
 * PvP scene during over-kill mode, every hit raises a shared combo counter and scales the
 * amplifier by target level and combo. Outside that mode the "critical" and "not_dead" parameters
 * select special cases.
 */
using RenriRia.CS;
using RogueLib.UTIL.Json;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("attack")]
	class Attack : Special {
		private DamageInfo damage;

		/// <summary>
		/// Reads the field set by the latest EffectToCharacter call, so it has a value only after
		/// one.
		/// </summary>
		public int DamageNum {
			get {
				return damage.Num;
			}
		}

        public Attack() {}

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 対象がターゲットだった場合のエフェクト表示
            if (param["effect"] != null || param["sound"] != null) {
                SpecialUtil.ShowEffect(target.position, (string)param["effect"], (string)param["sound"], param.GetOrDefault("delay", 0f));
            }

            damage = CalcBasicDamage(target);
            // The over-kill branch is checked first, so "critical" and "not_dead" are ignored
            // while it is active.
            if (DfangUtil.GetSceneName() == "05_Pvp" && PVPEngine.Instance.IsOverKillMode) {
                ++(PVPEngine.Instance.OverKillCombo);
                damage.OverKillCombo = PVPEngine.Instance.OverKillCombo;

                float overKillRateCombo = Configure.GetFloat("SoloDuel.SkillFeverComboRate", 0.1f);
                float overKillLevelParam = Configure.GetFloat("SoloDuel.SkillFeverLevelParam", 0.1f);
                float overKillCompoundRate = Configure.GetFloat("SoloDuel.SkillFeverCompoundRate", 0.00f);
                float overKillRateLevel = target.level / overKillLevelParam; // 相手のレベルによるボーナス補正
                float overKillRateTotal = 1.00f; // 総ボーナス補正
                // With the default parameter 0.1, level 5 gives a level factor of 50; anything
                // below 1, such as level 0, is raised to 1, so level never lowers the amplifier.
                if (overKillRateLevel < 1.00f)
                    overKillRateLevel = 1.00f;

                // overKillCompoundRateが指定されていた場合は指数的な増加になる
                if (overKillCompoundRate > 0.00f) {
                    for (int i = 0; i < (PVPEngine.Instance.OverKillCombo - 1); ++i) {
                        overKillRateTotal *= overKillCompoundRate;
                    }
                    damage.Amplifier = damage.Amplifier * overKillRateLevel * overKillRateTotal;
                } else {
                    // The factor is 1 + rate * (combo - 1). With 0.1 and combo 3, the amplifier is
                    // scaled by 1.2.
                    damage.Amplifier = damage.Amplifier * overKillRateLevel * (1.00f + overKillRateCombo * (PVPEngine.Instance.OverKillCombo - 1.00f));  // overKillCompoundRateがすでに定義されていなければY=alpha*X+beta
                }

                target.AddDamage(fromCharacter, damage);
            } else if (param.GetOrDefault("critical", false)) {  // クリティカルスキル用の特殊処理
                // The amount passed is one less than the target's current hit points, and the
                // computed basic damage is not used.
                target.AddDamage(fromCharacter, target.hitPoint - 1);
            } else if (param.GetOrDefault("not_dead", false)) {  // 即死させないスキル用の特殊処理
                damage.InstantDeathFlag = false;
                target.AddDamage(fromCharacter, damage);
            } else {
                target.AddDamage(fromCharacter, damage);
            }
        }

        public override void SetElement() {
            SetElementForDamageSkill("NONE");
        }
    }
}
