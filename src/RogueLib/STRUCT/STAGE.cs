namespace RogueLib.STRUCT {
	/// <summary>
	/// @~japanese
	/// ステージクラスの構造体.
	/// </summary>
	/// @~english
	/// Structure of stage class
	public struct STAGE {
        /// ダンジョンID
		public int dungeonId;
        /// ステージID
		public int stageId;
        /// シード
		public int seed;
        /// ランダマイズ値
		public int randCounter;
	}
}
