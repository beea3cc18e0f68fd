/*
 * Pushes each target away from the caster along a straight line and then damages it, with the
 * targets visited in reversed order. Player fang protection and the enemy PROTECT_BLOWBACK driver
 * parameter each reduce the hit to damage only, with no push. In the 05_Pvp scene during over-kill
 * mode, each hit also raises the shared combo count and scales the damage amplifier by target
 * level and combo.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("blowback")]
	class Blowback : Special
	{
		public Blowback() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.BLOWBACK; } }

		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			// Reverses the caller's list in place, so base processing visits targets from last to
			// first and the caller also sees the reordered list.
			targets.Reverse();
			base.Execute(_from, targets, dir);
		}

		public override void ShowEffect()
		{
			if (Scope.Scope == SpecialScope.ScopeType.EIGHTWAY && Scope.Range == 1)
			{
				// The eight-way, range-one case discards the TestEffect result and uses a fixed
				// one-second delay to cover the layered effects and the delayed thunder sound.
				SpecialUtil.TestEffect(Scope, null, -1f, "23_EffectFloorFlash");
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("58_EffectBlowbackBoss", from.x, from.y, UnityEngine.Vector3.one, null);
				SoundManager.PlaySE("plusGauge");
				SoundManager.PlaySEdeley("thunder", 0.7f);
				Delay = 1f;
			}
			else if (Scope.Scope == SpecialScope.ScopeType.EIGHTWAY && Scope.Range == 2)
			{
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("68_EffectDemonsBlow", from.x, from.y, UnityEngine.Vector3.one, null);
				SoundManager.PlaySE("thunder");
				Delay = 0.5f;
			}
			else if (param["effect"] != null && (string)param["effect"] == "magnum")
			{
				Delay = SpecialUtil.TestEffect(Scope, "77_EffectMagnum", -1f, "23_EffectFloorFlash");
				SoundManager.PlaySE("banish");
			}
			else
			{
				Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
			}
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// ダメージ計算
			// 2.3 [CC] ダメージのベースを通常攻撃からスキルに変更
			DamageInfo damage = CalcBasicDamage(target);

			// 7.2 [PTy] [mod] PCが突き飛ばす一発、エネミーが突き飛ばす一発、効果の重複ともに防げるように修正
			if (target.Type == CharacterType.Player && PlayerManager.Instance.FangProtectCheck("BLOWBACK") == 1)
			{
				// Only positive base damage is applied, and the protection check is rerun with its
				// extra flags only if the target survived. The push is skipped either way.
				if (damage.BaseNum > 0.0f)
				{
					target.AddDamage(fromCharacter, damage);
				}
				if (!target.IsDead)
				{
					PlayerManager.Instance.FangProtectCheck("BLOWBACK", true, true, false);
				}
				return;
			}

			if (target.Type == CharacterType.Enemy && target.IsDriverParam("PROTECT_BLOWBACK"))
			{
				// ダメージだけ受ける
				if (damage.BaseNum > 0.0f)
				{
					target.AddDamage(fromCharacter, damage);
				}
				// 検知してるよメッセージ
				if (target.hitPoint > 0 && !target.IsContainsDriverParam("ExcludeScope"))
				{
					(target as EnemyClass).ShowProtectMessage("BLOWBACK");
				}
				return;
			}

			// 通知
			RogueLib.COMMAND.Helper.Add(new COMMAND.DATA("P122") { fromPosition = new POINT(target.position) });

			// キャラクターが押される
			int len = (int)param["len"];
			var headto = DirectionHelper.CalcDirectionLong(from, target.position);
			// The path starts at the target and runs up to len tiles away from the caster, and its
			// last tile is the landing spot. An empty path leaves the target in place, but the
			// damage below still applies.
			var movePath = map.PathFinder.FindStraight(target.position, headto, len, false, map.StepThrowableNow());

			// 発動した時は道なき道を行ってしまうので対処
			if (movePath.Count > 0)
			{
				//今までは力化のエフェクトを安易に再生するためごり押しで移動していた
				if (target.Type == CharacterType.Player)
				{
					target.ClearBind();
					var fromPos = new POINT(target.position);
					// Players move without the flag that the enemy branch passes, and they get an
					// explicit MOVEPLAYER command from the old tile to the new one for the
					// animation. The event check runs only when no trap is underfoot.
					target.MoveTo(movePath[movePath.Count - 1], false);
					//移動のアニメーションさせるためにコマンド発行
					var move = new COMMAND.DATA(COMMAND.ACTION.MOVEPLAYER);
					move.FromToDirection(fromPos, target.position, DirectionHelper.CalcHeadToward(fromPos, target.position));
					COMMAND.Helper.Add(move);
					if (!PlayerManager.Instance.CheckUnderfootForTrap())
					{
						PlayerManager.Instance.CheckExecuteEvent(false);
					}
				}
				else
				{
					target.ClearBind();
					target.MoveTo(movePath[movePath.Count - 1], true);
				}
			}

			// 2.5 PKVストーリー：キルモードの連撃を考慮
			// 7.2 [mod] spot times独自式の部分修正はこちらにも含める
			if (DfangUtil.GetSceneName() == "05_Pvp" && PVPEngine.Instance.IsOverKillMode == true)
			{
				PVPEngine.Instance.OverKillCombo++;
				damage.OverKillCombo = PVPEngine.Instance.OverKillCombo;
				float feverRate = Configure.GetFloat("SoloDuel.SkillFeverComboRate", 0.1f);
				float levelParam = Configure.GetFloat("SoloDuel.SkillFeverLevelParam", 0.1f);
				float compoundRate = Configure.GetFloat("SoloDuel.SkillFeverCompoundRate", 0.0f);
				// Target level is divided by levelParam and floored at 1, so with the default 0.1,
				// level 5 gives 50.
				float levelAmplifier = (float)target.level / levelParam;
				if (levelAmplifier < 1.0f) levelAmplifier = 1.0f;
				float feverBonus = 1.0f;
				// Compound mode ignores feverRate and multiplies by compoundRate once for each
				// combo beyond the first, so rate 1.2 at combo 3 gives 1.44.
				if (compoundRate > 0.0f)
				{
					for (var i = 0; i < PVPEngine.Instance.OverKillCombo - 1; i++)
					{
						feverBonus *= compoundRate;
					}
					damage.Amplifier = damage.Amplifier * levelAmplifier * feverBonus;
				}
				else
				{
					// Linear mode adds feverRate*(combo-1) to 1.0; e.g. rate 0.1 and combo 5 gives
					// 1.4.
					damage.Amplifier = damage.Amplifier * levelAmplifier * (1.0f + feverRate * (PVPEngine.Instance.OverKillCombo - 1.0f));
				}
			}

			// 2.1 exParamで届くのはstringのため、ここで挿入する必要あり（2.0.3の時は0固定で通っていた）
			damage.exParam = "blowback";
			target.AddDamage(fromCharacter, damage);
		}

		public override void SetElement()
		{
			// Personの手でダメージとして計算する
			SetElementForDamageSkill("NONE");
		}
	}

}
