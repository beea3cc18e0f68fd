namespace RogueLib
{
    /// <summary>
    /// ファングの属性。値は属性攻撃・属性防御の配列(elementAttack, elementDefense)の添字で、
    /// ELEMENT.TYPEの火～闇と同じ並び。
    /// </summary>
    public static class FANG_PROPERTY
    {
        /// <summary>
        /// The values are array indexes, so renumbering them shifts every element attack and
        /// defence entry.
        /// </summary>
        public enum Kind
        {
            NONE = 0,
            FIRE = 1,
            WATER = 2,
            GRASS = 3,
            LIGHT = 4,
            DARKNESS = 5,
        }
    }
}
