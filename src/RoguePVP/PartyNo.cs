namespace RoguePVP
{
    /// <summary>パーティ番号。1が自軍、2が敵軍</summary>
    public static class PartyNo
    {
        /// <summary>
        /// The own side, 1, has no constant here.
        /// </summary>
        public const int ENEMY = 2;
    }

    /// <summary>列挙値の表示名</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class NameAttribute : System.Attribute
    {
        public string Name { get; private set; }

        public NameAttribute(string name)
        {
            Name = name;
        }
    }
}
