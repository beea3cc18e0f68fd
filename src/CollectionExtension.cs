using System.Collections.Generic;

/// <summary>
/// Short forms the screens use on lists.
/// </summary>
public static class CollectionExtension
{
    /// <summary>
    /// Removes the last element and returns it.
    /// </summary>
    public static T Pop<T>(this List<T> list)
    {
        T last = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        return last;
    }
}
