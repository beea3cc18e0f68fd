namespace RogueLib.MAP.ROOM
{
    /// <summary>
    /// マップデータの下位4ビットに入るゴールの種類(Spawn.GoalsのGOAL_TYPE_A=1..J=10)。0はゴール無し
    /// </summary>
    public enum GOAL_BIT : byte
    {
    }
}
