/*
 * Runs the base execution, then has EnemyManager spawn a rock at the casting enemy's position,
 * keyed by its enemy number. Player casters get only the base execution.
 */
namespace RogueLib.Specials
{
    using System.Collections.Generic;

    [SpecialID("spawn_rock")]
	class SpawnRock : Special
	{
		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			base.Execute(_from, targets, dir);

			// The rock is spawned after the base execution has run.
			if (this.fromCharacter.Type == CharacterType.Enemy)
			{
				EnemyClass enemy = this.fromCharacter as EnemyClass;
				EnemyManager.Instance.SpawnRock(enemy.position, enemy.enemyNo);
			}
		}
    }
}
