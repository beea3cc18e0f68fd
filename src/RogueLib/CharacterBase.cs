/*
 * Defines Lua-exposed enums for character side, attack kind and eight-way direction.
 */
using UnityEngine;
using DG.Tweening;
using RogueLib.COMMAND;
using TextEngine.Core;
using SLua;

namespace RogueLib {
    [CustomLuaClass]
	public enum CharacterType : int
	{
        // キャラクター
		Player  = 0x00000000,
        Enemy   = 0x00000001,
	};

    [CustomLuaClass]
    public enum AttackType : int
    {
        ATTACK  = 0x00000000,
        SKILL   = 0x00000001,
        SOUL    = 0x00000002,
        DSKILL  = 0x00000003,
        OTHER   = 0x00000004,
        /// <summary>
        /// NORMAL and SPECIAL_BOOT are aliases, equal to SKILL (1) and DSKILL (3).
        /// </summary>
        NORMAL  = SKILL,
        SPECIAL_BOOT = DSKILL,
    };

    [CustomLuaClass]
    public enum DIRECTION : int
    {
        /// <summary>
        /// Each direction except NONE has its own bit, so a set of directions fits in one int.
        /// </summary>
        NONE 		= 0x00000000,
        WEST        = 0x00000010,
        SOUTHWEST  	= 0x00000080,
		SOUTHEAST  	= 0x00000020,
		EAST		= 0x00000008,
		NORTHWEST 	= 0x00000004,
		NORTHEAST 	= 0x00000001,
        SOUTH       = 0x00000040,
        NORTH       = 0x00000002,
    };
}
