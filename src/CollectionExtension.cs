using System.Collections.Generic;

/// <summary>
/// Short forms the screens use on dictionaries and lists.
/// </summary>
public static class CollectionExtension
{
    /// <summary>
    /// The value under key, or defaultValue when there is none.
    /// </summary>
    public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
    {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : defaultValue;
    }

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
