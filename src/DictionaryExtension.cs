using System.Collections.Generic;

/// <summary>
/// Dictionary読み出し補助
/// </summary>
public static class DictionaryExtension
{
	/// <summary>
	/// The value under key, or defaultValue when the key is absent.
	/// </summary>
	public static V Get<K, V>(this Dictionary<K, V> dict, K key, V defaultValue = default(V))
	{
		V value;
		return dict.TryGetValue(key, out value) ? value : defaultValue;
	}
}
