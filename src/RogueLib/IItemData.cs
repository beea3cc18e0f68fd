/// @ingroup RogueLib
namespace RogueLib
{
    /// <summary>
    /// Contract for an item's stored numbers and status flags, each read and written through a
    /// property.
    /// </summary>
    public interface IItemData
    {
        int itemNo { get; set; }
        int parentNo { get; set; }
        int excelId { get; set; }
        int durability { get; set; }
        int attackAdjust { get; set; }
        int defenseAdjust { get; set; }
        int attackPercent { get; set; }
        int defensePercent { get; set; }
        int stackCount { get; set; }
        int fitted { get; set; }
        string param { get; set; }

        // 32 Bit 設定
        byte isGetNotificationBit { get; set; }
        /// <summary>
        /// Each status flag comes as a raw byte paired with a bool property of the same name; the
        /// implementing type decides how the two map.
        /// </summary>
        bool IsGetNotification { get; set; }
        byte isPickupedBit { get; set; }
        bool IsPickuped { get; set; }
        byte isJudgeBit { get; set; }
        bool IsJudge { get; set; }
        byte isCurseBit { get; set; }
        bool IsCurse { get; set; }
        byte isCoatingBit { get; set; }
        bool IsCoating { get; set; }
    }
}
