namespace RogueLib.FLOOR
{
    public static class Floor
    {
        /// <summary>小文字の名前("floor", "water", "wall", "rockwall", "door")の床タイプ。それ以外はNONE</summary>
        public static TYPE GetType(string name)
        {
            foreach (TYPE t in System.Enum.GetValues(typeof(TYPE)))
            {
                if (t.ToString().ToLower() == name)
                {
                    return t;
                }
            }
            return TYPE.NONE;
        }
    }
}
