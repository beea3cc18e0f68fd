/*
 * Teleports both the caster and the player. The caster, which must be an EnemyClass, is moved
 * first with an effect at its old spot, then the player is moved with an effect at theirs.
 */
namespace RogueLib.Specials {
	/// <summary>
	/// 「登場君」と「カケラ君」の位置を入れ替えます
	/// </summary>
	[SpecialID("double_teleport")]
	class DoubleTeleport : Special {
		public DoubleTeleport() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Each effect is placed before its move, so it shows at the old position.
			PlayerManager playerManager = PlayerManager.Instance;

			// 敵の演出
			SpecialUtil.ShowEffect(fromCharacter.position, "02_EffectDungeonOut", null, 0.7f);
			// 敵を再配置
			(fromCharacter as EnemyClass).Teleport(true, false);
			// プレイヤーの位置で演出
			SpecialUtil.ShowEffect(playerManager.playerClass.position, "02_EffectDungeonOut", null, 0.7f);
			// 遷移
			playerManager.positionTeleport(false);
		}
	}
}
