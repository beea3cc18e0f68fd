/*
 * Detonates around the caster. Base processing damages each character in range, then non-exclusive
 * items on the scope path are destroyed, the caster pays for the blast, and walls in all eight
 * directions are removed in the 03_Game scene. The hpDamage field carries the caster's HP share
 * from Execute to EffectToCharacter.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("breakdownwallexplosion")]
	class BreakDownWallExplosion : Special
	{
		private int hpDamage;

		public BreakDownWallExplosion() : base()
		{
		}

		public override void ShowEffect()
		{
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("66_EffectMine", from.x, from.y, new UnityEngine.Vector3(Scope.Range * 0.8f, Scope.Range * 0.8f), null);
			SoundManager.PlaySE("trapExplosion");
			Delay = 1f;
		}

		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			SetFrom(_from);
			// [CC] 自分に効かない対策
			int fromBaseHp;
			if (fromCharacter.Type == CharacterType.Player)
			{
				// A player's stake is half of current HP by integer division. An enemy stakes
				// nothing and is tagged EXPLOSIONCENTER.
				fromBaseHp = fromCharacter.hitPoint / 2;
			}
			else
			{
				fromBaseHp = 0;
				(fromCharacter as EnemyClass).AddDriverParam("EXPLOSIONCENTER");
			}
			// 3.8r14 爆縄のHP割合に関するパラメータ追加
			hpDamage = fromBaseHp * param.GetOrDefault<int>("rate", 0) / 100;
			// hpDamage, an integer percent of the stake by rate, must be set before this call. HP
			// 81 gives a stake of 40, and rate 50 then adds 20 to each target's damage.
			base.Execute(_from, targets, dir);
			//範囲内のアイテムも破壊しちゃう
			if (!param.GetOrDefault<bool>("without_item", false))
			{
				for (var i = 0; i < Scope.Path.Count; i++)
				{
					var pos = Scope.Path[i];
					int itemNo = map.mapArray[pos.x, pos.y].itemNo;
					// Item number 0 marks an empty tile. Any other number is looked up and, unless
					// exclusive, removed from both the dictionary and the map with an A12 notice.
					if (itemNo != 0)
					{
						var item = map.itemDict[itemNo];
						var itemData = ExcelDataManager.Instance.GetItemData(item.excelId);
						//「変わった罠」非消滅属性を参照させる
						if (!itemData.IsExclusive)
						{
							map.itemDict.Remove(itemNo);
							map.clearItem(pos.x, pos.y);
							COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12") { itemNo = item.excelId, fromPosition = new POINT(pos) });
						}
					}
				}
			}
			if (fromCharacter.Type == CharacterType.Player)
			{
				// The player takes the stake as self-damage with instant death off. This is
				// skipped only when the trap parameter is set and the player also has EXPLOSION
				// protection.
				if ((!param.GetOrDefault<bool>("trap", false)) || (!fromCharacter.IsProtected("EXPLOSION")))
				{
					DamageInfo damage = new DamageInfo(fromBaseHp, 1.0f, ELEMENT.TYPE.NONE, true, false, false);

					damage.InstantDeathFlag = false;

					fromCharacter.AddDamage(fromCharacter, damage);
				}
			}
			else
			{
				// 倒れる（ダメージを与えるだけだと死亡者リストに載らないので注意）
				(fromCharacter as EnemyClass).DieMessage(string.Empty);
				(fromCharacter as EnemyClass).Die();
			}

			//5.0r28 壁情報の取り替え（リリースゲームから）
			//ゲームシーン以外からの発動用（例：PVP）
			if (DfangUtil.GetSceneName() == "03_Game")
			{
				//5.0r28 オリジナルゲームで取り替えないマップ番号がドライバーパラメータから指定されているか判定
				bool isSkillRemove = true;
				try
				{
					if (RogueEngine.Instance.mapManager.StageData.DriverParam[0] == '{')
					{
						var jsonDriverParam = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(RogueEngine.Instance.mapManager.StageData.DriverParam);
						isSkillRemove = jsonDriverParam.GetOrDefault<bool>("skill_removewall", true);
					}
				}
				catch
				{
					//何もしない
				}
				if (isSkillRemove)
				{
					MapManager.Instance.RemoveWall8(_from.x, _from.y, Scope.Range, param.GetOrDefault<bool>("filled_in", false));
					COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S20"));
				}
			}
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (!target.IsProtected("EXPLOSION"))
			{
				// 3.8r14 爆縄のHP割合に関するパラメータ追加
				int damageNum = CalcBasicDamageNum(target) + hpDamage;
				// Enemy-on-enemy blasts deal double damage, and only enemy targets get the
				// instant-death flag.
				if (target.Type == CharacterType.Enemy && fromCharacter.Type == CharacterType.Enemy)
				{
					damageNum *= 2;
				}
				var damage = new DamageInfo(damageNum, 1.0f, ELEMENT.TYPE.NONE, true);
				damage.InstantDeathFlag = false;
				if (target.Type == CharacterType.Enemy)
				{
					damage.InstantDeathFlag = true;
				}

				//7.1 [CC] スキル経由なので、Fangで設定した属性を渡す必要（特にPersonが属性攻撃の場合に問題顕著）
				//7.1 素通しだとアイテム破壊の表示がPERSON属性の心得重複となってしまうので、爆縄として検査する
				damage.Element = ELEMENT.TYPE.EXPLOSION;
				target.AddDamage(fromCharacter, damage);
			}
		}
	}
}
