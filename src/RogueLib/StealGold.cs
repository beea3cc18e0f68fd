/*
 * Moves gold from the player to the enemy that used this special. It then sets the enemy's steal
 * and escape flags, clears its target positions, hastes it with a self-scoped special built from
 * JSON, and calls SkipTurn(-1) on it. Message commands are queued to show each step.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS15;
using RenriRia.CS;

namespace RogueLib {
	namespace Specials {
        [SpecialIDAttribute("steal_gold")]
		internal class StealGold:Special {
			public StealGold():base(){

			}
			
			 public override void EffectToCharacter (CharacterData target)
			{

				// Only player targets are affected, and protection under either spelling of the
				// steal key blocks the special.
				if (target.Type != CharacterType.Player)
				{
					return;
				}

				if (target.IsProtected("STEAL_GOLD", true) || target.IsProtected("STEALGOLD", true))
				{
					return;
				}

				PlayerClass p = PlayerManager.Instance.playerClass;
				EnemyClass f = fromCharacter as EnemyClass;



				// When the player has no gold, or this enemy has already stolen, two messages are
				// shown 0.2 s apart and nothing is taken.
				if (p.gold == 0)
				{
					SpecialUtil.ShowMessage("P217",target.Name);
                    RogueLib.COMMAND.Helper.Do(() => 0.2f);
					SpecialUtil.ShowMessage("P213",f.Name);
					return;
				}

				if (f.IsSteal)
				{
					SpecialUtil.ShowMessage("E50",target.Name);
                    RogueLib.COMMAND.Helper.Do(() => 0.2f);
					SpecialUtil.ShowMessage("P213",f.Name);

					return;
				}

				// The amount is fixed gold plus "rate" percent of the player's gold, capped at the
				// player's total. For example, 500 gold with amount 50 and rate 10 takes 100. A
				// result of 0 takes all the player's gold.
				int gold = System.Math.Min(p.gold,amount + p.gold * param.GetOrDefault<int>("rate", 0) / 100);
				if (gold == 0 || p.gold < gold)
				{
					gold = p.gold;
				}
				f.StealFlag = true;
				p.AddGold(-gold);
				f.AddGold(gold);
                f.IsEscapePlayer = true;
				f.targetPosition.Clear();
                

        
                var data = new COMMAND.DATA("E44", "{\"0\":\"" + f.Name + "\",\"1\":\"" + gold + "\"}");
                data.targetNo = f.enemyNo;
                data.FromDirection(p.position, p.direction);
                COMMAND.Helper.Add(data);

                // The haste lasts "turn" turns, default 127. It starts after a 0.4 s pause, using
                // targets found from the enemy's own position and direction.
                int turn = param.GetOrDefault<int>("turn", 127);
				
				string speStr = "{\"scope\":\"self\", \"special\":{\"type\":\"haste\", \"turn\":"
					+ turn + "}}";
				JObject jsonHaste = JsonConvert.DeserializeObject<JObject>(speStr);
				Special speHaste = SpecialUtil.CreateSpecialFromSkillJson(jsonHaste, MapManager.Instance);
				List<POINT> specialRange = speHaste.Scope.FindTargets(f.position, f.direction, 255);

                COMMAND.Helper.Do(() => 0.4f);

                speHaste.Execute(f.position, specialRange, f.direction);
                f.SkipTurn(-1);
               COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");



			}
		}
	}
}
