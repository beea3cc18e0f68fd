/*
 * Summons enemies from the stage's enemy set tables, placed around or in front of the target. The
 * requested table letters are filtered against the enemy set and defaulted to A. Each of num
 * attempts then picks a random table and spawns at the first tile where generation succeeds,
 * tagging the spawned enemy when the by param is set. Nothing is summoned when too many enemies
 * are active or no valid ground zero exists, and a failure message is shown when no spawn
 * happened.
 */
namespace RogueLib.Specials
{
    using MAP.Spawn;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Linq;
    using RenriRia.CS;

    [SpecialID("spawn_enemy")]
    class SpawnEnemy : Special
    {
        public override void EffectToCharacter(CharacterData target)
        {
            // 行動中の敵が64体を超えている場合は止める
            if (EnemyManager.Instance.actionList.Count > 64)
            {
				// More than 64 acting enemies stops the summon and shows the failure message.
				SpecialUtil.ShowMessage("P164");
                return;
            }

			List<string> table;

            // The table param is a JSON array of letters such as A and C. Without it, only A is
            // used.
            if (param["table"] != null) {
                table = (param["table"] as IEnumerable<JToken>
                    ).ToArray().Select(e => e.ToString()).ToList();
            }
            else {
                table = new List<string>() { "A" };
            }

			// 敵セットに存在しない、または敵のいないテーブルを除去する
			IList<Master.StageSetList> masterList = StageDataManager.Instance.GetEnemySetData(MapManager.Instance.StageData.EnemySetId);
			// Letters A to J map to enemy set entries 0 to 9, so C checks masterList[2].
			string defaults = "ABCDEFGHIJ";
			for (int i = 1; i <= 10; ++i)
			{
				string index = defaults[i - 1].ToString();
				// A letter is dropped if its entry is missing or null, or if that entry has no
				// items; requested letters past J are left unchecked.
				if (masterList.Count < i || masterList[i - 1] == null)
				{
					table.Remove(index);
				}
				else
				{
					var master = masterList[i - 1];
					if (master.ItemsList.Count == 0)
					{
						table.Remove(index);
					}
				}
			}
			// If every letter was dropped, A is used as the fallback.
			if (table.Count == 0)
			{
				table.Add("A");
			}

			// num is the number of spawn attempts, each producing at most one enemy.
			int num = this.param.GetOrDefault<int>("num", 1);

            // 出現したかどうかを記録しておく
            bool createFlag = false;

            // A negative x marks an invalid ground zero, which makes every attempt fail.
            POINT groundZero =GetGroundZero(target);

            // グランドゼロが配置OKのとき
            if (groundZero.x >= 0)
            {
                // When ground zero is the target's own tile, candidates are the shuffled flyable
                // tiles within range. Otherwise ground zero is the only candidate.
                for (int i = 0; i < num; ++i)
                {
					// 対象の足元なら周囲の飛行可能床範囲、そうじゃないならその１か所
					List<POINT> paths  = target.position == groundZero ? 
						                 ShuffleExtension.Shuffle(map.PathFinder.FindAround(groundZero, this.param.GetOrDefault<int>("range", 1), false, map.FloorIsFlyableNow)) :
						                 new List<POINT> { groundZero };

					// リストからランダムにテーブル抽出
					int random = RogueDataManager.Random.RangeInt(0, table.Count);
					// The random table is chosen once per attempt, before any candidate tile is
					// tried.
					Enemys enemys = new Enemys();
					foreach (POINT p in paths)
					{
						// RespawnGenerate returns 0 on failure, and the next candidate tile is
						// then tried.
						int enemyNum = enemys.RespawnGenerate(p , table[random], false);
						// 生成できた場合
						if (enemyNum != 0)
						{
							EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNum];
							enemy.ResetStatusAilment(false);

							// 召喚者を特定したい場合
							if (this.param["by"] != null)
							{
								string spawnedByDriver = "SPAWNED_BY_" + this.param.Value<string>("by");
								enemy.AddDriverParam(spawnedByDriver);
							}

							SpecialUtil.ShowEffect(enemy.position, GetEffectName("71_EffectDemonsRock"), GetSoundName("heal_damage"),
								0f, StringManager.Format("P221", new object[] { enemy.Name }));

							// 出現を通知
							COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "E49@",
								string.Empty,
								"{\"enemyNo\":" + enemyNum + ", \"noeffect\": true}");

							createFlag = true;
							// Only one enemy is spawned per attempt.
							break;
						}
					}
                }
            }

            // The failure message appears only when every attempt failed.
            if(!createFlag){
				SpecialUtil.ShowMessage("P164");
            }
		}

		/// <summary>
		/// 対象によって対象マスを変更
		/// </summary>
		/// <returns>(-1,-1)の場合グランドゼロ無効 それ以外は出現ターゲットマス</returns>
		private POINT GetGroundZero(CharacterData target)
		{
			// With no target param, the spawn is centred on the target's own tile.
			if (param["target"] == null)
			{
				// 指定なしなら足元
				return target.position;
			}

			// 直線指定なら足元
			string scopeStr = param["target"].GetOrDefault<string>("scope", "around");
			// A straight scope also centres on the target's tile.
			if (scopeStr == SpecialScope.ScopeType.STRAIGHT.DefineName())
			{
				return target.position;
			}

			// それ以外の場合、対象の一つ～X先の空間に出現
			int range = param["target"].GetOrDefault<int>("range", 1);
			// The search runs along the target's facing direction for up to range tiles that can
			// be thrown through. The last tile found becomes ground zero, so a range of 3 with a
			// clear path uses the third tile.
			List<POINT> paths = map.PathFinder.FindStraight(target.position, target.direction, range, false, map.StepThrowableNow());
			if (paths.Count > 0)
			{
				return paths.Last<POINT>();
			}

			// (-1, -1) signals to the caller that no tile was found.
			return new POINT(-1, -1);
	    }
	}
}
