/*
 * Holds three poison specials. A player target gets the poison status only if not already
 * poisoned, and message P42 is always queued. Any other character has its current hit points
 * halved, never below 1, between the BeforeWasAttacked and OnAfterDamaged hooks, and message P98
 * is queued. Poison skips sleeping players and targets protected against "POISON". poison_force
 * applies on a successful "rate" roll or to an unprotected target, and BravePoison passes one of
 * each to ExecuteBraveStatus.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("poison")]
    class Poison : Special {
        public Poison() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.POISON;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠中のプレーヤーには効果なし
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            // 毒無効化チェック
            if (target.IsProtected("POISON", true)) {
                return;
            }

            // The effect is shown with no sound or message; the messages come from the commands
            // queued below.
            SpecialUtil.ShowEffect(target.position, GetEffectName("Effect197_NewDamagePoison"), null, 0.2f, null);
            if (target.Type == CharacterType.Player) {
                // An already poisoned player keeps its current poison and its turn count is not
                // refreshed, but the message is still queued.
                if (! target.IsPoison) {
                    target.UpdatePoison(turn);
                }
                COMMAND.DATA data = new COMMAND.DATA("P42", "{\"0\":\"" + target.Name + "\"}");
                data.FromDirection(target.position, target.direction);
                COMMAND.Helper.Add(data);
            } else {   // 実体のダメージ
                target.BeforeWasAttacked();

                // The halving rounds down: 7 becomes 3, and 1 would become 0, which the check
                // below lifts back to 1, so this branch never kills a non-player.
                target.hitPoint = Mathf.FloorToInt(target.hitPoint / 2f);
                // HPは最低1残す
                if (target.hitPoint <= 0) {
                    target.hitPoint = 1;
                }

                COMMAND.DATA data = new COMMAND.DATA("P98", "{\"0\":\"" + target.Name + "\"}");
                data.FromToDirection(target.position, target.position, target.direction);
                COMMAND.Helper.Add(data);

                target.OnAfterDamaged(target);
            }
        }
    }

    [RogueLib.SpecialID("poison_force")]
    class poison_force : Special {
        public poison_force() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.POISON;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 毒状態の強制付与があった場合の処理
            // 確率に当たるか、毒無効でなければ付与する
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || ! target.IsProtected("POISON", true)) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("Effect197_NewDamagePoison"), null, 0.2f, null);
                if (target.Type == CharacterType.Player) {
					// すでに毒状態でないなら付与
					if (! target.IsPoison) {
						target.UpdatePoison(turn);
					}
					COMMAND.DATA data = new COMMAND.DATA("P42", "{\"0\":\"" + target.Name + "\"}");
					data.FromDirection(target.position, target.direction);
                    COMMAND.Helper.Add(data);
				} else {   // 実体のダメージ
					target.BeforeWasAttacked();

					target.hitPoint = Mathf.FloorToInt(target.hitPoint / 2f);
					// HPは最低1残す
					if (target.hitPoint <= 0) {
						target.hitPoint = 1;
					}

					COMMAND.DATA data = new COMMAND.DATA("P98", "{\"0\":\"" + target.Name + "\"}");
					data.FromToDirection(target.position, target.position, target.direction);
					COMMAND.Helper.Add(data);

					target.OnAfterDamaged(target);
				}
			}
        }
    }

    // 毒状態である確率が高く毒以外の状態異常も付与する毒攻撃
    [RogueLib.SpecialID("brave_poison")]
    class BravePoison : Special {
        public BravePoison() {}

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
             ExecuteBraveStatus(new Poison(), new poison_force(), target);
        }
    }
}
