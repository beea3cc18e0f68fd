namespace RogueLib.ENEMY
{
    /// <summary>
    /// 敵キャラクターのデータ。EnemyClassの基底で、PLAYER.DATAと同じくCharacterDataから派生する。
    /// </summary>
    public abstract class DATA : CharacterData
    {
    }
}
