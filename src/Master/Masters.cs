/*
 * Holds master-data enums for quest progress, elemental property and friend link state.
 */
namespace Master {
    public enum QuestStatus {
        /// <summary>
        /// Every QuestStatus after Hidden is its own bit, so one value can hold several states.
        /// </summary>
        Hidden = 0x00000000,
        Found = 0x00000001,
        Opened = 0x00000002,
        Achieved = 0x00000004,
        Given = 0x00000008,
    }

    public enum Property {
        NONE = 0,
        FIRE = 1,
        WATER = 2,
        TREE = 3,
        LIGHT = 4,
        DARK = 5
    }

    public enum FriendStatus {
        Nothing = 0,    // 通常状態
        Signaling = 1,  // リンク要請済み（返事待ち）
        Signaled = 2,  // リンク要請受け取り済み（未回答）
        Linked = 3,    // リンク済み
    }
}
