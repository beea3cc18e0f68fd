namespace RogueLib.MAP.TRAP
{
	/// <summary>
	/// トラップの種類
	/// </summary>
	public enum TYPE : byte
	{
        // なし
        NONE = 0,

        // 落とし穴
        LANDMINE = 1,
        // なまり
        RUST = 2,
        // 睡眠ガス
        SLEEPINGGAS = 3,
        // 毒
        POISON = 4,
        // テレポートトラップ（ワープの巻物代）
        TELEPORTATION = 5,
        // 落とし穴
        PIT = 6,
        // トリモチの罠
        BEARTRAP = 7,
        // 爆発する罠
        EXPLOSION = 8,
        // ワープの罠
        TELEPORTATIONENSURE = 9,
        // 特殊の罠
        SPECIAL = 10,

        // ダイレクトテレポートトラップ（はねた罠）
        DIRECTTELEPORTATION = 11

	}
}
