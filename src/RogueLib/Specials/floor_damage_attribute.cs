/*
 * Applies elemental floor damage to the player only, and only in the 03_Game scene. It skips the
 * damage when the floor is already nullified, when except is set and the player's element differs,
 * or when the player has FLOORALL or FLOOR-plus-element protection. Otherwise it scales the basic
 * damage by the floor and element multipliers and applies it with the WaitTime parameter, which
 * defaults to -1.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	///ダメージ床効果変更（プレイヤーが立っているマスのみ｜属性（指定性）「絶」ことも可能）
	///param.element に AMATERASUやMIZUCHIなどを入れる必要アリ（小文字でもよいが、受け取ったら大文字に統一します）
	///「絶」付で入れたい場合は"element":"AMATERASU" ,"except": trueのように指定
	/// </summary>
	[SpecialID("floor_damage_attribute")]
	class floor_damage_attribute : Special
	{
		public floor_damage_attribute() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{

			if (DfangUtil.GetSceneName() != "03_Game") { return; }
			if (target.Type != CharacterType.Player) { return; }

			PlayerClass player = target as PlayerClass;

			//すでにダメージ床を踏んでいて かつ 効果が無効化されている場合は効かない
			if (player.IsDamageFloor && player.amplifierDamageFloor == 0f)
			{
				// A floor nullified by guard_damage_floor, which sets the multiplier to 0, only
				// queues the P194 message.
				COMMAND.Helper.Add("P194");
				return;
			}

			var element = param["element"].ToString().ToUpper();
			ELEMENT.TYPE type = ELEMENT.Element.GetType(element);

			//exceptがあれば プレイヤーの属性とDamageFloorのパラメータが一致しなかったら反応しない（敵使用のみ想定）
			if (param.GetOrDefault<bool>("except", false))
			{
				if (target.GetElement() != type)
				{
					return;
				}
			}

			// The protection key joins FLOOR and the upper-cased element, so amaterasu gives
			// FLOORAMATERASU.
			string element_immune = "FLOOR" + element;
			// ダメージ床を無効にするアビリティがあれば回避
			if (target.IsProtected("FLOORALL") || target.IsProtected(element_immune))
			{
				COMMAND.Helper.Add("P194");
				return;
			}
			//トラップ/スキルのダメージ計算を流用
			DamageInfo info = CalcBasicDamage2(target);

			// The flash is decided on the damage before the multipliers below, so it can play even
			// when they scale the damage down. Example: BaseNum 100 with floor multiplier 1.5 and
			// element multiplier 0.5 becomes 75.
			if (info.Num > 0 && param["flash"] != null)
			{

				SpecialUtil.ShowFlashScreen(
					param["flash"].GetOrDefault<string>("rgba", "ffffffff"),
					param["flash"].GetOrDefault<int>("frame", 3),
					effectName,
					param["flash"].GetOrDefault<string>("sound", string.Empty));
			}

			//ダメージにダメージ床効果倍率と属性倍率を掛ける
			info.BaseNum *= player.amplifierDamageFloor * Master.PlayerElementInfo.GetDamageFloorArmamentAbilityAmp(type);

			// ノーモーションフラグがオンになっていたら喰らいモーションを飛ばす
			if (param.GetOrDefault("noMotion", false))
			{
				info.IsNoMotion = true;
			}

			// ダメージを加える
			//ダメージはダメージ床効果倍率込みで計算済み
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
			player.m.addDamageNonStop(info, true, true, param.GetOrDefault<float>("WaitTime", -1));
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
		}
	}
}
