using UnityEngine;
using SLua;

namespace RogueLib.COMMAND {
    /// <summary>
    /// コマンドアクション
    /// </summary>
    [CustomLuaClass]
    public enum ACTION {
        /// <summary>
        /// The values are explicit and exposed to Lua, so existing numbers must stay fixed. New
        /// commands take numbers after 17.
        /// </summary>
        NONE = 0,         //! なにもしない
        RESET = 1,        //! リセット
        IDLE = 2,         //! 特に意味はないが何か処理をさせたいとき
        MESSAGE = 3,      //! コントロールコマンドを使う文字列
        PLAINTEXT = 4,    //! 素の文字列(例: こんにちは！さようなら)
        EVENT = 5,        //! イベント
        NOTIFICATION = 6, //! 通知窓
        SYSTEM = 7,       //! システム処理
        BGM = 8,          //! BGM
        BGMFADE = 9,      //! BGMフェード
        BGMCONTINUE = 10, //! BGM引き継ぎ
        SOUND = 11,       //! 効果音
        MOVEPLAYER = 12,  //! プレイヤー移動
        MOVEENEMY = 13,   //! モンスター移動
        DIRECTIONENEMY = 14,  //! モンスター方向転換
        ATTACK = 15,      //! 攻撃
        KNOCKOUT = 16,     //! 死亡
        GAMEOVER = 17,     //! ゲームオーバー

    }
}
