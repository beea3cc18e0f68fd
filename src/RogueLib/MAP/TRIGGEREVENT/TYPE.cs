namespace RogueLib.MAP.TRIGGEREVENT
{
	/// <summary>
	/// トリガーの種類
	/// 
	/// トリガーは、
	/// 範囲内に誰かやってきたか
	/// 範囲内のなにが破壊されたか（窓？）
	/// をトリガーとして、何らかのイベントを発生させる事がある。
	/// </summary>
	public enum TYPE : byte
	{
        // 未設定
        NONE = 0,

        // 敵が全滅したら
        ENEMY_DEAD = 1,

        // 敵が部屋の中から全滅したら
        CLEARANCE_ROOM = 3,

        // イベントフック部屋
        EVENT_HOOK_ROOM = 129,
	}
}
