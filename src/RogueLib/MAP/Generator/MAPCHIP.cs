namespace RogueLib.MAP.Generator {
	/// <summary>
	/// @~japanese
	/// Mapchipシリアル番号の定数.
	/// </summary>
	/// @~english
	/// Mapchip serial number constant
	public enum MAPCHIP : short {
		/// 未定義
		NONE = 0,
		/// オールの字
		ALL = 1,
		/// L LRTB
		L_LRTB = 2,
		/// P LTRTLBRB
		P_LTRTLBRB = 3,
		/// P LT
		P_LT = 4,
		/// P RT
		P_RT = 5,
		/// P LB
		P_LB = 6,
		/// P RB
		P_RB = 7,
		/// P LTRT
		P_LTRT = 8,
		/// P LBRB
		P_LBRB = 9,
		/// P LTLB
		P_LTLB = 10,
		/// P RTRB
		P_RTRB = 11,
		/// P LTRB
		P_LTRB = 12,
		/// P RTLB
		P_RTLB = 13,
		/// P LTRTLB
		P_LTRTLB = 14,
		/// P LTLBRB
		P_LTLBRB = 15,
		/// P RTLBRB
		P_RTLBRB = 16,
		/// P LTRTRB
		P_LTRTRB = 17,
		/// P LT_L_R
		P_LT_L_R = 18,
		/// P LT_L_B
		P_LT_L_B = 19,
		/// P RT_L_L
		P_RT_L_L = 20,
		/// P RT_L_B
		P_RT_L_B = 21,
		/// P LB_L_T
		P_LB_L_T = 22,
		/// P LB_L_R
		P_LB_L_R = 23,
		/// P RB_L_T
		P_RB_L_T = 24,
		/// P RB_L_L
		P_RB_L_L = 25,
		/// P LT_L_RB
		P_LT_L_RB = 26,
		/// P LB_L_RT
		P_LB_L_RT = 27,
		/// P RB_L_LT
		P_RB_L_LT = 28,
		/// P RT_L_LB
		P_RT_L_LB = 29,
		/// P LTRT_L_B
		P_LTRT_L_B = 30,
		/// P LTLB_L_R
		P_LTLB_L_R = 31,
		/// P LBRB_L_T
		P_LBRB_L_T = 32,
		/// P RTRB_L_L
		P_RTRB_L_L = 33,
		/// L T
		L_T = 34,
		/// L L
		L_L = 35,
		/// L B
		L_B = 36,
		/// L R
		L_R = 37,
		/// L RT
		L_RT = 38,
		/// L LT
		L_LT = 39,
		/// L LB
		L_LB = 40,
		/// L RB
		L_RB = 41,
		/// L TB
		L_TB = 42,
		/// L LR
		L_LR = 43,
		/// L LRT
		L_LRT = 44,
		/// L LTB
		L_LTB = 45,
		/// L LRB
		L_LRB = 46,
		/// L RTB
		L_RTB = 47,
	};

    /// <summary>
    /// Per-cell data filled in by the map generator. isMapChipFix marks that the chip for this cell
    /// is settled. isObstacles and isSlantProtection block passage and diagonal moves.
    /// monsterHouse, goalNo and doorNo are numbers that tell which house, goal or door the cell
    /// belongs to.
    /// </summary>
    public struct MapChipData
    {
        // マップチップが確定かどうか
        public bool isMapChipFix;
        // 障害物
        public bool isObstacles;
        // 斜め移動防止
        public bool isSlantProtection;
        // モンスターハウス番号
        public int monsterHouse;
        // ゴール番号
        public int goalNo;
        // ドア番号
        public int doorNo;
}
}
