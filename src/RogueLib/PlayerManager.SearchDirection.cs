/*
 * Chooses the direction the player should automatically face or strike, using a fixed priority.
 * First comes the last targeted enemy when it stands on an adjacent cell, then an enemy that
 * recently hit the player from range, then the adjacent enemy that last damaged the player, and
 * finally a scan of all eight neighbours. Each adjacent choice is allowed only if the player's own
 * cell has the matching directAttackBit set: NE=1, N=2, NW=4, E=8, W=16, SE=32, S=64, SW=128.
 * DIRECTION.NONE is returned when no stage finds a target.
 */
using Quavoro;
using Neko;
using UnityEngine;

namespace RogueLib
{
	public partial class PlayerManager
	{
		/// <summary>
		/// Reads mapArray cells around playerClass.position and may clear the ranged-damage fields
		/// on playerClass, so calling it has side effects.
		/// </summary>
		private DIRECTION getSearchDirection()
		{
			MapManager mapManager = MapManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;
			// The first stage runs only when EnemyManager reports the last target's number as
			// ready for auto targeting.
			if (enemyManager.IsAutoTargetReady(this.playerClass.lastTargetEnemyNo))
			{
				// The neighbour tests form an else-if chain, so only the first cell holding the
				// enemy number is considered. If that cell's direction bit is clear, the other
				// neighbours are skipped and control falls to the next stage. Example: player at
				// (5,5), target at (6,4) matches the north-east test, but with bit 1 clear no
				// direction is returned here.
				if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					// The bit is read from the player's own cell, not from the enemy's cell.
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
					{
						return DIRECTION.NORTHWEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
					{
						return DIRECTION.NORTHEAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
					{
						return DIRECTION.SOUTHWEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
					{
						return DIRECTION.SOUTHEAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
					{
						return DIRECTION.EAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
					{
						return DIRECTION.WEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y - 1].enemyNo == this.playerClass.lastTargetEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
					{
						return DIRECTION.NORTH;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y + 1].enemyNo == this.playerClass.lastTargetEnemyNo && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
				{
					return DIRECTION.SOUTH;
				}
			}
			// A nonzero playerDamagedRangeEnemyNo marks that an enemy damaged the player from
			// range.
			if (this.playerClass.playerDamagedRangeEnemyNo != 0)
			{
				EnemyClass enemyClass = enemyManager.enemyClasses[this.playerClass.playerDamagedRangeEnemyNo];
				// Both range fields are cleared before the enemy is checked. The record is
				// therefore used once, even when the enemy turns out to be null or dead.
				this.playerClass.playerDamagedRange = 0;
				this.playerClass.playerDamagedRangeEnemyNo = 0;
				if (enemyClass != null && !enemyClass.IsDead)
				{
					// CalcDirectionLong aims from the player toward the enemy's position at any
					// distance. This stage does not consult directAttackBit.
					return DirectionHelper.CalcDirectionLong(this.playerClass.position, enemyClass.position);
				}
			}
			// The same adjacent check as the first stage, applied to the enemy that last damaged
			// the player.
			if (enemyManager.IsAutoTargetReady(this.playerClass.playerDamagedEnemyNo))
			{
				// The number is copied to a local so that every neighbour comparison below uses
				// the same value.
				int playerDamagedEnemyNo = this.playerClass.playerDamagedEnemyNo;
				if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
					{
						return DIRECTION.NORTHWEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
					{
						return DIRECTION.NORTHEAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
					{
						return DIRECTION.SOUTHWEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
					{
						return DIRECTION.SOUTHEAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x + 1, this.playerClass.position.y].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
					{
						return DIRECTION.EAST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x - 1, this.playerClass.position.y].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
					{
						return DIRECTION.WEST;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y - 1].enemyNo == playerDamagedEnemyNo)
				{
					if ((mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
					{
						return DIRECTION.NORTH;
					}
				}
				else if (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y + 1].enemyNo == playerDamagedEnemyNo && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
				{
					return DIRECTION.SOUTH;
				}
			}
			// The current facing selects a row of nearSearch8, so the order in which neighbours
			// are tried depends on which way the player already faces.
			int num = DirectionHelper.ConvDirectionToIndex(this.playerClass.direction);
			for (int i = 0; i < 8; i++)
			{
				DIRECTION nextSearchDirection = DirectionHelper.nearSearch8[num, i];
				// Adding a DIRECTION to a POINT gives the neighbouring cell in that direction.
				POINT nextPos = this.playerClass.position + nextSearchDirection;
				// InMapArray is checked first so that cells off the map are never indexed.
				if (nextPos.InMapArray() && enemyManager.IsAutoTargetReady(mapManager.mapArray[nextPos.x, nextPos.y].enemyNo))
				{
					// Each direction is paired with its own bit on the player's cell. A ready
					// enemy whose direction bit is clear is passed over, and the loop moves on to
					// the next direction in search order.
					if (nextSearchDirection == DIRECTION.NORTHWEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 4) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.SOUTHWEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 128) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.NORTHEAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 1) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.SOUTHEAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 32) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.EAST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 8) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.WEST && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 16) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.NORTH && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 2) != 0)
					{
						return nextSearchDirection;
					}
					if (nextSearchDirection == DIRECTION.SOUTH && (mapManager.mapArray[this.playerClass.position.x, this.playerClass.position.y].directAttackBit & 64) != 0)
					{
						return nextSearchDirection;
					}
				}
			}
			// Reached when no stage produced a direction.
			return DIRECTION.NONE;
		}
	}
}
