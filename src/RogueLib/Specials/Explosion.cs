/*
 * Resolves an explosion centred on the source. Execute first works out a center damage from the
 * source, then runs the base execution. Next, unless without_item is set, it destroys the
 * non-exclusive items on every scope tile. Finally it damages the source if that is a player, or
 * kills it if not. EffectToCharacter adds hpDamage to the basic damage and doubles it for
 * enemy-on-enemy hits. It marks every hit on an enemy as instant death.
 */
namespace RogueLib.Specials
{
	using System;
	using System.Collections.Generic;
	using RenriRia.CS;
	using UnityEngine;

	/// <summary>
	/// 爆発
	/// </summary>
	[SpecialID("explosion")]
	class Explosion : Special
	{
		/// <summary>
		/// Bonus damage shared with EffectToCharacter. Execute sets it before base.Execute, so any
		/// EffectToCharacter call made from there reads the value for this explosion.
		/// </summary>
		private int hpDamage;
		
		public override void ShowEffect()
		{
			// The effect is scaled to 0.8 times the scope range on both axes, so a range of 5
			// gives a 4 by 4 effect.
			GameEffectCreator.instance.CreateEffectOnMapRoot("66_EffectMine", this.from.x, this.from.y, new Vector3(this.Scope.Range * 0.8f, this.Scope.Range * 0.8f), null);
			SoundManager.PlaySE("trapExplosion");
			this.Delay = 1f;
		}
		
		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			this.SetFrom(_from);
			
			// 発動者がプレイヤーならHPの半分を中心ダメージとする
			// 発動者が敵なら発動者を倒す
			int center_damage;
			// A player with 80 HP gets a center_damage of 40, and a rate param of 50 then gives
			// hpDamage = 40 * 50 / 100 = 20. An enemy source gets 0, so its explosion adds no
			// HP-based bonus.
			if (this.fromCharacter.Type == CharacterType.Player) {
				center_damage = ((PlayerClass)fromCharacter).hitPoint / 2;
			} else {
				center_damage = 0;
				((EnemyClass)fromCharacter).AddDriverParam("EXPLOSIONCENTER");
			}

			// 発動者から距離がある場合のダメージ
			hpDamage = center_damage * this.param.GetOrDefault<int>("rate", 0) / 100;

			// hpDamage must already be set here. The item pass and the damage to the source run
			// only after the base execution has finished.
			base.Execute(_from, targets, dir);

			if (!this.param.GetOrDefault<bool>("without_item", false)) {
				// アイテム破壊
				foreach (POINT p in this.Scope.Path)
				{
					int no = this.map.mapArray[p.x, p.y].itemNo;
					if (no != 0)
					{
						MAP.ITEM.DATA itemData = this.map.itemDict[no];

						Master.Item itemMaster = ExcelDataManager.Instance.GetItemData(itemData.excelId);
						// 専用アイテム以外は破壊
						if (!itemMaster.IsExclusive) {
							// The item is taken out of itemDict before its tile is cleared. A
							// notification carrying the item's excelId and position is then
							// queued.
							this.map.itemDict.Remove(no);
							this.map.clearItem(p.x, p.y);

							COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12")
							{
								itemNo = itemData.excelId,
								fromPosition = new POINT(p),
							});
						}
					}
				}
			}

			// 地雷で発動者にダメージ
			// 発動者が敵ならクラスの仕様的に直接処理する
			if (this.fromCharacter.Type == CharacterType.Player)
			{
				// 罠地雷で爆発耐性がある場合
				if (this.param.GetOrDefault<bool>("trap", false) && this.fromCharacter.IsProtected("EXPLOSION", true))
				{
					// A trap explosion leaves a player who has explosion protection unharmed.
					; // 何もしない
				}
				else
				{
					// The player takes the full center_damage, half its HP at the time Execute
					// began, with instant death disabled.
					DamageInfo damage = new DamageInfo(center_damage, 1f);
					damage.InstantDeathFlag = false;
					fromCharacter.AddDamage(fromCharacter, damage);
				}
			}
			else
			{
				(this.fromCharacter as EnemyClass).DieMessage(string.Empty);
				(this.fromCharacter as EnemyClass).Die();
			}
		}
		/// <summary>
		/// キャラクターにダメージを与える
		/// </summary>
		/// <param name="target"></param>
		public override void EffectToCharacter(CharacterData target)
		{
			if (!target.IsProtected("EXPLOSION", true))
			{
				// For example, a basic damage of 10 plus an hpDamage of 20 gives 30, and when both
				// sides are enemies this doubles to 60.
				int damageNum = this.CalcBasicDamageNum(target) + this.hpDamage;
				// 敵の爆発が敵に当たる場合（敵VS敵）
				if (target.Type == CharacterType.Enemy && this.fromCharacter.Type == CharacterType.Enemy)
				{
					// 通常の倍
					damageNum *= 2;
				}
				
				DamageInfo dmg = new DamageInfo(damageNum, 1f);
				dmg.InstantDeathFlag = false;

				// Hits on enemies are flagged for instant death, so the amount matters mainly for
				// players.
				if (target.Type == CharacterType.Enemy)
				{
					// 対象が敵なら一撃で倒す
					dmg.InstantDeathFlag = true;
				}
				dmg.Element = RogueLib.ELEMENT.TYPE.EXPLOSION;
				target.AddDamage(this.fromCharacter, dmg);
			}
		}
	}
}
