using RogueLib.MAP.Generator;
using RogueLib.Extensions;
using SLua;
using UnityEngine;

/// @ingroup RogueLib_Scope
namespace RogueLib.SCOPE {
    /// <summary>
    /// @~japanese
    /// 範囲の種類の定数.
    /// </summary>
    /// @~english
    /// SCOPE constant.
    public enum TYPE {
        /// 未入力
        NONE = 0,
        /// 正面
        FRONT = 1,
        /// 正面+左右
        FRONTSIDE = 2,
        /// 周囲８マス
        PLAYER8 = 3,
        /// ノード単位レンジ
        RANGE = 4,
        /// 部屋
        ROOM = 5,
        /// 直線
        STRAIGHT = 6,
        /// フロア
        FLOOR = 7,
        /// 貫通
        PIERCE = 8
    }
}
