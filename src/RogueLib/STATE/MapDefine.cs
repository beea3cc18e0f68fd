namespace RogueLib.STATE
{
    /// <summary>
    /// マップの大きさ。配列は42x68で、中身を置ける範囲はx 2..38, y 4..62(POINTHelper.InMapPointと同じ)。
    /// </summary>
    public static class MapDefine
    {
        /// <summary>
        /// No contents go in the border: x 0,1 and 39..41, and y 0..3 and 63..67.
        /// </summary>
        public const int MAP_MAX_X = 42;
        public const int MAP_MAX_Y = 68;
        public const int MAP_CONTENTS_MIN_X = 2;
        public const int MAP_CONTENTS_MAX_X = 38;
        public const int MAP_CONTENTS_MIN_Y = 4;
        public const int MAP_CONTENTS_MAX_Y = 62;
        /// <summary>プレイヤーから見える範囲(マス)</summary>
        public const int VIEW_RANGE_X = 5;
        public const int VIEW_RANGE_Y = 5;
    }
}
