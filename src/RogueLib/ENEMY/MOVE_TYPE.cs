namespace RogueLib.ENEMY
{
    /// <summary>
    /// 移動タイプ。値はWALKFLYと同じ(0が歩行)
    /// </summary>
    public enum MOVE_TYPE
    {
        FLY = 1,
    }
}
