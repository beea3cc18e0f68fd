/*
 * Lists enemy action modes, stored as byte values.
 */
namespace RogueLib.ENEMY {
	/// <summary>
	/// 行動モード
	/// </summary>
	public enum ACTION_MODE : byte
	{
        // ない
        NONE = 0,
        // 動かない
        WAIT = 1,
        //
        ACTIVE = 2,
        /// <summary>
        /// Values do not follow declaration order: ACTIVEMOVE is 98, while later members run from 6
        /// to 129.
        /// </summary>
        ACTIVEMOVE = 98,
        // 怒り
        ANGER = 6,
        //
        ATTACK = 14,
        //
        ESCAPE = 18,
        //
        LEAVE = 22,
        //
        RANDOM8 = 32,
        //
        RANDOM = 34,
        //
        SPECIAL = 10,
        //
        HIDE = 65,
        //
        SLEEP = 129
	}
}
