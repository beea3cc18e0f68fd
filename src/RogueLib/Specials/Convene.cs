/*
 * Moves targets to the nearest fitting tile around the caster's position, within the caster's
 * boss-house area. Execute passes on to the base Execute only when the stage's teleport-ready flag
 * is set; otherwise it shows a message and affects nobody. AfterExecute refreshes items and traps.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using RenriRia.CS;


namespace RogueLib.Specials
{
	/// <summary>
	/// ターゲットをそのフロアの「はじめの部屋」に移動させます
	/// </summary>
	[SpecialID("convene")]
	internal class Convene : Special
	{
		public Convene() { }

		public override void ShowEffect()
		{
			SpecialUtil.TestEffect(Scope, null, -1);
		}

		public override void AfterExecute()
		{
			MonoSingleton<GameManager>.instance.updateItemTrap();
		}

		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{

			//ワールド記憶のいづくんに遭遇していない
			if (RogueEngine.Instance.Stage.isTeleportReadyFlag == false)
			{
				SpecialUtil.ShowMessage("P138");
				return;
			}
			base.Execute(_from, targets, dir);
		}

		public override void EffectToCharacter(CharacterData target)
		{
			//異なる部屋にいる
			var startHouse = map.mapArray[from.x, from.y].isBossHouseBit;
			var targetHouse = map.mapArray[target.position.x, target.position.y].isBossHouseBit;

			// A target whose boss-house bit differs from that of the caster's tile is not moved
			// and gets a message instead.
			if (startHouse != targetHouse)
			{
				SpecialUtil.ShowMessage("P174", target.Name);
				return;
			}

			//近い場所で最初にいた部屋と同じ部屋へ移動させる
			POINT newPoint = map.PathFinder.FindNearest(from, 10, false, (p) => {
				return
				map.FloorIsMovableNow(target.WalkFlyType)(p) &&
				map.mapArray[p.x, p.y].isBossHouseBit == startHouse;
			});
			
			// A FindNearest result of (0,0) is taken as no tile found, so the target stays where
			// it is and no command is queued.
			if (newPoint.x == 0 && newPoint.y == 0)
			{
				return;
			}

			target.MoveTo(newPoint);

			// The queued command carries the new position for the follow-up display.
			COMMAND.Helper.Add(new COMMAND.DATA("P121") { fromPosition = new POINT(newPoint) });
		}
	}
}
