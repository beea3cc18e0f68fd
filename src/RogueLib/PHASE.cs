using UnityEngine;
using TmxFileSystem.LoadSave;
using TmxFileSystem.Logging;
using RogueLib.Extensions;
using RogueLib.LOADSAVE;
using RogueLib.MAP.Generator;
using SLua;

/// @ingroup Rougelib
namespace RogueLib
{
    /// <summary>
    /// 処理フェーズ番号
    /// </summary>
	public enum PHASE
	{
        // 未使用
        NONE = 0x00000000,

        /// ----------------------
        // ゲームスタートフロー
        /// ----------------------
        /* 階層スタート処理 */
		// マップ生成
        CREATEWORLD,

        /* ターンスタート処理 */
        // プレイヤーキャラクター交代
        PLAYER_CHANGE,
        // プレイヤー全滅
        PLAYER_ALLDEAD,
        // ゲームオーバー
        GAMEOVER,
        // ゲームオーバー中
        GAMEOVERING,
        // ゲーム終了
        EXITGAME,
		// ターン開始時
		TURN_START,
        // ターン開始時の2回目
        TURN_START_2ND,
        // ターン開始時の3回目
        TURN_START_3RD,
        // プレイヤー行動選択
        PLAYER_ACTION_DECISION,
        // プレイヤー行動解析
        PLAYER_ACTION,
        // プレイヤー攻撃
        PLAYER_ATTACK,
        // 魔物集団ロジック
        ATTACK_ENEMY_ACTION_DECISION,
        // 魔物集団攻撃
        ATTACK_ENEMY_ATTACK,
            // プレイヤー移動
        PLAYER_MOVE,
            // そのマスのトラップの発動判定（発動は次）
        TRAP,
        // 魔物集団ロジック
		ENEMY_ACTION_DECISION,
        // イベント
        EVENT,
        // イベント待ち
        EVENT_WAIT,
        // 魔物集団行動選択
        ENEMY_MOVE,
        // 魔物集団行動実行
        ENEMY_MOVE_EXECUTE,
        // 魔物集団攻撃
        ENEMY_ATTACK,
        // ターン終了
        TURN_END,
        // ターン終了2回目
        TURN_END_2ND,
    };

    /// -------------------------------------------------

    /// <summary>
    /// 移動状態
    /// </summary>
    public enum WALKFLY
    {
        /// <summary>
        /// WALK is 0, so a default-initialized value means walking.
        /// </summary>
        WALK = 0x00000000,
        FLY = 0x00000001
    };
}
