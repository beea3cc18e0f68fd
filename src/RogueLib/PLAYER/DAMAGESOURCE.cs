/*
 * Names where player damage came from; NONE (0) means no source.
 */
namespace RogueLib.PLAYER {
    /// <summary>
    /// プレイヤーダメージ発生源
    /// </summary>
    public enum DAMAGESOURCE {
        NONE = 0,
        ENEMY_ATTACK = 1,
        ENEMY_SKILL = 2,
        TRAP = 3,
        HUNGER = 4
    }
}
