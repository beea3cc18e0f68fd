/*
 * Offers an automatic move through a corridor and places its button beside the player.
 * CheckMoveAvailable returns true only when input is not being emulated, the player's floor is
 * onewayable, the path finder returns a non-empty one-way path, and no enemy is attacking. It then
 * takes the first free neighbour in a fixed order as firstStepDir and calls OnEnable so the button
 * moves next to that side. SetAutoMove asks for the same path and passes it to RogueEngine, then
 * hides the button.
 */
using System.Collections.Generic;
using RogueLib;
using UnityEngine;

public class AisleAutoMoveManager : MonoBehaviour
{
	/// <summary>
	/// Written by CheckMoveAvailable and read by OnEnable to place the button.
	/// </summary>
	private DIRECTION firstStepDir;

	private void OnEnable()
	{
		// Offsets are local UI units: ±125 vertically for north and south, ±80 horizontally at y
		// -40 for east and west, and diagonals combine ±80 with ±125; a direction not listed
		// leaves the position unchanged.
		switch (firstStepDir)
		{
		case DIRECTION.NORTH:
			base.transform.localPosition = new Vector3(0f, 125f, 0f);
			break;
		case DIRECTION.SOUTH:
			base.transform.localPosition = new Vector3(0f, -125f, 0f);
			break;
		case DIRECTION.EAST:
			base.transform.localPosition = new Vector3(80f, -40f, 0f);
			break;
		case DIRECTION.WEST:
			base.transform.localPosition = new Vector3(-80f, -40f, 0f);
			break;
		case DIRECTION.SOUTHEAST:
			base.transform.localPosition = new Vector3(80f, -125f, 0f);
			break;
		case DIRECTION.NORTHEAST:
			base.transform.localPosition = new Vector3(80f, 125f, 0f);
			break;
		case DIRECTION.SOUTHWEST:
			base.transform.localPosition = new Vector3(-80f, -125f, 0f);
			break;
		case DIRECTION.NORTHWEST:
			base.transform.localPosition = new Vector3(-80f, 125f, 0f);
			break;
		}
	}

	public void SetAutoMove()
	{
		PlayerClass playerClass = PlayerManager.Instance.playerClass;
		MapManager instance = MapManager.Instance;
		// The path uses the same FindOneWay2 query as CheckMoveAvailable, based on the player's
		// current position and facing.
		List<POINT> path = instance.PathFinder.FindOneWay2(playerClass.position, playerClass.direction);
		RogueEngine.Instance.PlayerAutoMove(path);
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Returns the last point of the one-way path, or pos itself when the path is empty.
	/// </summary>
	public POINT calcTargetPosition(POINT pos, DIRECTION dir)
	{
		MapManager instance = MapManager.Instance;
		List<POINT> list = instance.PathFinder.FindOneWay2(pos, dir);
		if (list.Count > 0)
		{
			return list[list.Count - 1];
		}
		return pos;
	}

	public bool CheckMoveAvailable()
	{
		PlayerClass playerClass = PlayerManager.Instance.playerClass;
		MapManager instance = MapManager.Instance;
		// No auto-move is offered while input emulation is running.
		if (InputManager.Instance.IsEmurateing())
		{
			return false;
		}
		POINT current = new POINT(playerClass.position);
		// The player's own floor must allow one-way movement.
		if (!instance.FloorIsOnewayable(ref instance.mapArray[current.x, current.y]))
		{
			return false;
		}
		DIRECTION direction = playerClass.direction;
		List<POINT> list = instance.PathFinder.FindOneWay2(current, direction);
		// An empty path means there is nothing to auto-move through.
		if (list.Count > 0)
		{
			if (PlayerManager.Instance.IsEnemyAttackPosition())
			{
				return false;
			}
			// Neighbours are checked in the order E, S, W, N, SE, NE, SW, NW, and the first one
			// whose floorBit is not 1 and whose enemyNo is 0 wins; for example, if east is blocked
			// and south is free, the button goes to (0, -125).
			RogueLib.MAP.FLOOR floor = instance.mapArray[current.x + 1, current.y];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.EAST;
				// OnEnable is called directly so the button moves even when it is already active.
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x, current.y + 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.SOUTH;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x - 1, current.y];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.WEST;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x, current.y - 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.NORTH;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x + 1, current.y + 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.SOUTHEAST;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x + 1, current.y - 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.NORTHEAST;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x - 1, current.y + 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.SOUTHWEST;
				OnEnable();
				return true;
			}
			floor = instance.mapArray[current.x - 1, current.y - 1];
			if (floor.floorBit != 1 && floor.enemyNo == 0)
			{
				firstStepDir = DIRECTION.NORTHWEST;
				OnEnable();
				return true;
			}
		}
		// Also reached when all eight neighbours are walls or hold enemies.
		return false;
	}
}
