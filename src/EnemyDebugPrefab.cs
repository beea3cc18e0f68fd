/*
 * Builds the debug text shown on this object's UILabel for one enemy: a header with its enemy
 * number and excel id, then optional detail lines.
 */
using UnityEngine;
using System.Text;
using RogueLib;

public class EnemyDebugPrefab : MonoBehaviour {

	public void UpdateInfo(EnemyClass enemyObject) {
		StringBuilder builder = new StringBuilder ();

		builder.AppendFormat ("No:{0}({1})", enemyObject.enemyNo, enemyObject.excelId);

		// Each detail line is appended by a lambda handed to Configure.Condition with its own
		// Game.DebugEnemy key, so which lines appear rests on that call; each line begins with
		// AppendLine so it sits on its own row.
		Configure.Condition("Game.DebugEnemy.Position", () =>
		                    builder.AppendLine().AppendFormat ("Position:{0}", enemyObject.position.ToString()));

		Configure.Condition("Game.DebugEnemy.TargetPosition", () =>
		                    builder.AppendLine().AppendFormat ("Target:{0}", enemyObject.targetPosition.ToString()));

		Configure.Condition("Game.DebugEnemy.Agility", () =>
		                    builder.AppendLine().AppendFormat ("Agility:{0}", enemyObject.agility));

		Configure.Condition("Game.DebugEnemy.StepCount", () =>
		                    builder.AppendLine().AppendFormat ("Step:{0}/{1}", enemyObject.turnCounter, enemyObject.agilityCounter));

		// The order is looked up from the EnemyManager singleton by enemy number.
		Configure.Condition("Game.DebugEnemy.ActionOrder", () =>
		                    builder.AppendLine().AppendFormat ("Order:{0}", RogueLib.EnemyManager.Instance.GetActionOrder(enemyObject.enemyNo)));

		Configure.Condition("Game.DebugEnemy.ActionMode", () =>
		                    builder.AppendLine().AppendFormat ("Mode:{0}", enemyObject.actionMode));

		Configure.Condition("Game.DebugEnemy.HitPoint", () =>
		                    builder.AppendLine().AppendFormat ("HP:{0}/{1}", enemyObject.hitPoint, enemyObject.maxHitPoint));

		GetComponent<UILabel> ().text = builder.ToString ();
		GetComponent<UILabel> ().depth = 30;
	}
}
