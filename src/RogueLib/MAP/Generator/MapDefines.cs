namespace RogueLib.MAP.Generator
{
    /// <summary>マップ生成で床に書くfloorBit(FLOOR.TYPEのFLOORとWATERの値)</summary>
    internal static class FLOORBIT
    {
        /// <summary>部屋の歩ける床</summary>
        public const byte ROOM = 1;
        /// <summary>部屋の範囲だが歩けない床(床タイプ2)</summary>
        public const byte ROOM_AREA_0 = 2;
    }

    /// <summary>マップチップのspecialtypeのビット</summary>
    internal static class SPECIALTYPE
    {
        /// <summary>
        /// These are single bits, so a chip can carry both: 1|2 = 3.
        /// </summary>
        public const byte MONSTERHOUSE = 1;
        public const byte BOSS = 2;
    }

    /// <summary>mapTempArrayのmonsterHouseの値(0は無し)</summary>
    internal enum MONSTERHOUSETYPE
    {
        /// <summary>
        /// Same numbers as the SPECIALTYPE bits of the same name. 0, meaning no monster house, has
        /// no member.
        /// </summary>
        NORMAL = 1,
        BOSS = 2,
    }

    /// <summary>マップ生成が自分で置くマップチップ番号</summary>
    internal enum MAPCHIPEXTYPE
    {
        WALL_01 = 1,
    }

    /// <summary>TMXのマップチップattributeのドアのビット(0x10 &lt;&lt; 方向、北0 南1 東2 西3)</summary>
    internal static class TMX
    {
        public const byte ATTR_N = 0x10;
        public const byte ATTR_S = 0x20;
        public const byte ATTR_E = 0x40;
        public const byte ATTR_W = 0x80;
    }
}
