using RogueLib.COMMAND;
using TextEngine.Core;

namespace RogueLib.STRUCT
{
    /// ＩＴＥＭ情報
    /// アクセス方法
    public struct INVENTORY
    {
        public string itemName; //!< アイテムの名前
        public int itemNo; //!< インベントリ内のアイテム番号
        public int itemId; //!< インベントリ内のアイテムＩＤ
        public int attackAdjust; //!< アイテムの攻撃補正値
        public int defenseAdjust; //!< アイテムの防御補正値
        public int stackCount; //!< アイテムの所持個数
        
        /// <summary>
        /// These flags are set per item to show which actions apply to it: use, drop, shoot or
        /// swing.
        /// </summary>
        public bool isUseFlag; //!< 使うフラグ
        
        public bool isDropFlag; //!< 捨てるフラグ
        public bool isShotFlag; //!< 射出フラグ
        public bool isSwingFlag; //!< 振り回しフラグ
    };
}
