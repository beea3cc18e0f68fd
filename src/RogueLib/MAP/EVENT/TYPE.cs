namespace RogueLib.MAP.EVENT
{
	/// <summary>
	/// マップのイベント種類
	/// 対象：エネミー・味方プレイヤー用のイベント
	/// </summary>
	public enum TYPE : byte
	{
        // なし
        NONE = 0,
        // 階段
        STAIRS = 1,
        // 落とし穴
        PITFALL = 3,

        // アクション（ストーリー）
        ACTION = 16,
        // メッセージ
        MESSAGE = 32,
        // 通知
        NOTIFICATION = 64,
        
        /// ---------------------------
        // システム系イベント
        /// ---------------------------
        // ドア
        SYSTEM_DOOR = 160,
        // モンスターハウス
        SYSTEM_MONSTERHOUSE = 192,
	}
}
