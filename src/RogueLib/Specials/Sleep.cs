/*
 * Holds three sleep specials. Sleep skips targets protected against "SLEEP"; sleep_force applies
 * on a successful "rate" roll or to an unprotected target; BraveSleep passes one of each to
 * ExecuteBraveStatus. A player target has ResetStatusAilmentForSleep run with its sleepRateCount
 * saved and restored around it, is put to sleep for the special's turn count, and has a sleep
 * display command queued. Any other character gets deep sleep instead. Every affected target skips
 * its turn and refreshes its status icon.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("sleep")]
    class Sleep : Special {
        public Sleep() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.SLEEP;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠無効化チェック
            if (target.IsProtected("SLEEP", true)) {
                return;
            }

			string message = StringManager.Format("P43", target.Name);
            SpecialUtil.ShowEffect(target.position, GetEffectName("Effect210_NewDamageSleep"), GetSoundName("trapRust"), 0.2f, message);
			int sleepRateCount;
			if (target is PlayerClass) {
				// 先にステータスを解除しておく
				sleepRateCount = target.sleepRateCount;
                target.ResetStatusAilmentForSleep();
				target.sleepRateCount = sleepRateCount;
                target.UpdateSleep(turn);
                COMMAND.Helper.Do(() => {
                    MonoSingleton<GameManager>.instance._playerManager.SetSleep(0f);
                    return 0.0f;
                });
            } else {
                target.UpdateDeepSleep(turn);
            }
			target.SkipTurn();
			target.UpdateStatusIcon();
        }
    }

    [RogueLib.SpecialID("sleep_force")]
    class sleep_force : Special {
        public sleep_force() {}
        
        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.SLEEP;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠状態の強制付与があった場合の処理
            // 確率に当たるか、睡眠無効でなければ付与する
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || ! target.IsProtected("SLEEP", true)) {
				string message = StringManager.Format("P43", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("Effect210_NewDamageSleep"), GetSoundName("trapRust"), 0.2f, message);
				int sleepRateCount;
				if (target is PlayerClass) {	// 先にステータスを解除しておく
                    sleepRateCount = target.sleepRateCount;
                    target.ResetStatusAilmentForSleep();
                    target.sleepRateCount = sleepRateCount;
					target.UpdateSleep(turn);
                    COMMAND.Helper.Do(() => {
                        MonoSingleton<GameManager>.instance._playerManager.SetSleep(0f);
                        return 0.0f;
                    });
                } else {
                    target.UpdateDeepSleep(turn);
                }
				target.SkipTurn();
				target.UpdateStatusIcon();
			}
        }
    }

    // 睡眠状態である確率が高く睡眠以外の状態異常も付与する睡眠攻撃
    [RogueLib.SpecialID("brave_sleep")]
    class BraveSleep : Special {
        public BraveSleep() {}

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            ExecuteBraveStatus(new Sleep(), new sleep_force(), target);
        }
    }
}
