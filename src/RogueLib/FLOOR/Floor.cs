namespace RogueLib.FLOOR
{
    public static class Floor
    {
        /// <summary>小文字の名前(例 "floor", "water", "wall", "rockwall", "door")の床タイプ。それ以外はNONE</summary>
        public static TYPE GetType(string name)
        {
            foreach (string typeName in System.Enum.GetNames(typeof(TYPE)))
            {
                // The lowered enum name is compared to name as given, so "Floor" with a capital
                // letter, or null, gives NONE.
                if (typeName.ToLower() == name)
                {
                    return (TYPE)System.Enum.Parse(typeof(TYPE), typeName);
                }
            }
            return TYPE.NONE;
        }
    }
}
