/*
 * Fixed map sizes, per-floor limits and index bases as compile-time constants, marked with the
 * SLua attribute so Lua code is bound to the same values.
 */
namespace RogueLib.MAP
{

	[SLua.CustomLuaClassAttribute()]
	public class CONST
	{
		/// <summary>
		/// The grid is the floor plus a margin on each side: 38 + 2×2 = 42 wide, and 60 + 2×4 = 68
		/// tall.
		/// </summary>
		public const int MAX_WIDTH = 42;
		public const int MAX_HEIGHT = 68;
		public const int FLOOR_WIDTH = 38;
		public const int FLOOR_HEIGHT = 60;
		public const int FLOOR_LEFT = 2;
		public const int FLOOR_TOP = 4;
		public const int FLOOR_RIGHT = 38;
		public const int FLOOR_BOTTOM = 62;
		public const int MAX_FOOR_ITEM = 32;
		public const int MAX_FOOR_TRAP = 64;
		public const int MAX_FOOR_EVENT = 20;
		public const int MAP_VIEW_DX = 7;
		public const int MAP_VIEW_DY = 5;
		public const int ITEM_DROP_INDEX_START = 72;
		public const int ITEM_ENEMY_INDEX_START = 73;
		public const int ITEM_INDEX_START = 74;
		public const int MAX_ITEM_NO = 255;
		public const int MAX_ITEM_ADJUST = 99;
		public const int MAPCHIP_WALL_FLOOR = 6;
	}

}
