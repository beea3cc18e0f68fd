using System.Collections;

/// <summary>
/// Shuffle for lists and arrays: reorders the elements in place (Fisher-Yates, with the engine's
/// Random) and returns the same list, so it serves both as a statement and in an expression.
/// </summary>
public static class ShuffleExtension
{
    public static TList Shuffle<TList>(this TList list) where TList : IList
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            var tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
        return list;
    }
}
