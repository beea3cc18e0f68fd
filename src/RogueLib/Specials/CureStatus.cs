/*
 * Cures status ailments on the target. With no target parameter it clears a fixed set and shows
 * one effect and message. With a target list it clears each named ailment and shows a message for
 * every entry. elementType is always CURE_STATUS.
 */
using Newtonsoft.Json.Linq;
using static RogueLib.RogueEngine;
using System.Linq;
using RenriRia.CS;


namespace RogueLib.Specials
{
	/// <summary>
	/// 状態異常を回復させます。
	/// param.targetが指定されているときは指定したものだけ、
	/// 無指定の場合はCureStatusSkillと同じ回復状態異常を回復させます
	/// </summary>
	[SpecialID("cure_status")]
	class CureStatus : Special
	{
		public override ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.CURE_STATUS;
			}
		}

		public override void EffectToCharacter(CharacterData target)
		{
			//parameterでの指定がない場合
			if (param["target"] == null)
			{
				var t = target;
				//歩きながら回復系のアビリティの処理参考にここに全部書く
				t.WakedUp();
				// 麻痺
				t.ClearBind();
				// 毒
				t.ClearPoison();
				// 暗闇
				t.ClearBlind();
				//幻惑は全快
				t.ClearHallucinatory();
				//混乱
				t.ClearConfuse();
				//怯みは全快
				t.ClearWeakened();
				//沈黙
				t.ClearSilence();
				//鈍足
				t.ClearSlow();
				//金縛り
				t.ClearSleepParalysis(false);
                //封印
                t.ClearSeal();

				string actionMessage = StringManager.Format("P18", target.Name);
				SpecialUtil.ShowEffect(t.position, GetEffectName("24_EffectAntidote"), GetSoundName("recoveryHp"), -1, actionMessage);
			}
			else
			{
				string targetName = string.Empty;
				foreach (var str in param["target"].ToArray())
				{
					// Names are upper-cased first, so entries are case-insensitive; note that ACID
					// clears the weakened state.
					string _str = str.ToString().ToUpper();
					switch (_str)
					{
						case "ACID":
							target.ClearWeakened();
							break;
						case "BIND":
							target.ClearBind();
							break;
						case "BLIND":
							target.ClearBlind();
							break;
						case "CONFUSE":
							target.ClearConfuse();
							break;
						case "HALLUCINATORY":
							target.ClearHallucinatory();
							break;
						case "POISON":
							target.ClearPoison();
							break;
						case "SILENCE":
							target.ClearSilence();
							break;
						case "SLEEP":
							target.WakedUp();
							break;
						case "SLOW":
							target.ClearSlow();
							break;
						// Both "SLEEP_PARALYSYS" and "SLEEP_PARALYSIS" match here, and unknown names
						// clear nothing but still show a message.
						case "SLEEP_PARALYSYS":
						case "SLEEP_PARALYSIS":
							target.ClearSleepParalysis(false);
							break;
						case "SEAL":
							target.ClearSeal();
							break;
					}

					// targetName starts empty and is set after the first entry, so the effect and
					// sound play on the first entry only, unless GetStatusName returned an empty
					// name.
					if (string.IsNullOrEmpty(targetName))
					{
						SpecialUtil.ShowEffect(target.position, GetEffectName("24_EffectAntidote"), GetSoundName("recoveryHp"), 0.5f);
					}

					// Example: ["poison", "slow"] clears both, plays the effect once and shows two
					// P227 messages.
					targetName = ELEMENT.Element.GetStatusName(_str);
					SpecialUtil.ShowMessage("P227", target.Name, targetName);
				}


			}
		}
	}
}
