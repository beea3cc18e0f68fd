/*
 * Per-cell state of the map grid: four map-chip layers, room, enemy and item numbers, trap id,
 * many byte-sized flags, and command strings. Reset puts a cell into its start state, which is not
 * the same as default(FLOOR).
 */
namespace RogueLib.MAP
{

	public struct FLOOR
	{
		public int baseMapChipId;
		public int backMapChipId;
		public int backFrontMapChipId;
		public int frontMapChipId;
		public byte roomNo;
		public byte enemyNo;
		public byte itemNo;
		public byte trapExcelId;
		public byte floorBit;
		public byte elementPositiveBit;
		public byte elementNegativeBit;
		public byte walkMoveBit;
		public byte flyMoveBit;
		public byte directAttackBit;
		public byte rangeAttackBit;
		public byte isDoorBit;
		public byte isWalkBit;
		public byte isTeleportBit;
		public byte isMonsterHouseBit;
		public byte isBossHouseBit;
		public byte isViewTrapBit;
		public byte isHazeBit;
		public byte isFogBit;
		public byte isMistBit;
		public byte isWalkmapBit;
		public byte isViewmapBit;
		public byte isMinimapBit;
		public byte isPlusTurnBit;
		public byte isObstacles;
		public byte isSlantProtection;
		public string eventCommand;
		public string goalCommand;
		public string damageCommand;
		public DIRECTION enemyDirection;

		/// <summary>
		/// A default(FLOOR) has null strings and zero in every byte field; Reset gives empty
		/// strings and sets two bytes to non-zero values, so cells should be Reset before use.
		/// </summary>
		public void Reset()
		{
			baseMapChipId = 0;
			backMapChipId = 0;
			backFrontMapChipId = 0;
			frontMapChipId = 0;
			roomNo = 0;
			enemyNo = 0;
			itemNo = 0;
			trapExcelId = 0;
			// floorBit starts at 16 rather than 0.
			floorBit = 16;
			elementPositiveBit = 0;
			elementNegativeBit = 0;
			walkMoveBit = 0;
			flyMoveBit = 0;
			directAttackBit = 0;
			rangeAttackBit = 0;
			isDoorBit = 0;
			isWalkBit = 0;
			// isTeleportBit is the only is…Bit field that Reset sets to 1.
			isTeleportBit = 1;
			isMonsterHouseBit = 0;
			isBossHouseBit = 0;
			isViewTrapBit = 0;
			isHazeBit = 0;
			isFogBit = 0;
			isMistBit = 0;
			isWalkmapBit = 0;
			isViewmapBit = 0;
			isMinimapBit = 0;
			isPlusTurnBit = 0;
			isObstacles = 0;
			isSlantProtection = 0;
			// Empty strings rather than null, so later string compares and reads need no null
			// check.
			eventCommand = string.Empty;
			goalCommand = string.Empty;
			damageCommand = string.Empty;
			enemyDirection = DIRECTION.NONE;
		}
	}

}
