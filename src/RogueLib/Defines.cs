namespace RogueLib
{
    /// <summary>射線判定(IsLineOfFireTarget)の結果。射線が無いときはNONE</summary>
    public static class LINETYPE
    {
        /// <summary>
        /// Results of IsLineOfFireTarget are compared against this to mean no line of fire.
        /// </summary>
        public const DIRECTION NONE = DIRECTION.NONE;
    }

    /// <summary>シーン名</summary>
    public static class SceneName
    {
        public const string DUNGEON = "03_Game";
    }

    /// <summary>
    /// 文字列連結の書き出し。Sbt.iは空文字で、連結をここから始める。
    /// </summary>
    public class StringBufferTemporary
    {
        public static readonly StringBufferTemporary Sbt = new StringBufferTemporary();

        /// <summary>
        /// Holds no state, and every read returns string.Empty, so concatenations started from it
        /// never share content.
        /// </summary>
        public string i
        {
            get { return string.Empty; }
        }
    }
}

namespace RogueLib
{
    public static class EnumExtension
    {
        /// <summary>列挙値の定義名(例 TYPE.BIND は "BIND")</summary>
        public static string DefineName(this System.Enum value)
        {
            return value.ToString();
        }

        /// <summary>listからvaluesにある値をすべて取り除く。valuesがnullなら何もしない</summary>
        public static void RemoveValues<T>(this System.Collections.Generic.List<T> list, System.Collections.Generic.IEnumerable<T> values)
        {
            if (values == null) return;
            foreach (T value in values)
            {
                // RemoveAll drops every element equal to the value, duplicates included. Values
                // are compared with EqualityComparer<T>.Default.
                list.RemoveAll(v => System.Collections.Generic.EqualityComparer<T>.Default.Equals(v, value));
            }
        }
    }
}
