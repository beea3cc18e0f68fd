/// @ingroup Bakurogue_CommandControl
namespace RogueLib.COMMAND {
	/// <summary>
	/// @~japanese
	/// プレイヤー・エネミーの死亡イベント種類の定数.
	/// </summary>
	/// @~english
	/// KnockoutEvent constant.
	public enum KNOCKOUT_EVENT {
        /// 無し
        NONE = 0,
        /// 倒された
        MONSTER_KILL = 1,
        /// トラップによる死亡
        TRAP_DEATH = 2,
        /// 空腹による衰弱
        HUNGER = 3,
	}
}
