namespace RogueLib.FLOOR {
	/// <summary>
	///	層の利用タイプ
	/// </summary>
	public enum TYPE : byte {
		/// 未入力
		NONE = 0,
		/// 使えない(未入力と同じ値)
		UNAVAILABLE = 0,
		/// 床
		FLOOR = 1,
		/// 水
		WATER = 2,
        /// 壁
        WALL = 16,
        /// 岩壁
        ROCKWALL = 48,
        /// ドア
        DOOR = 5,
        /// 飛べるが歩けない床(水と同じ値)。投げたアイテムは落ちると失われる
        ECTOZONE = 2,
        /// 入れない区画(壁と同じ値)。投げたアイテムはここで止まる
        ENTRANCE = 16,
	}
}
