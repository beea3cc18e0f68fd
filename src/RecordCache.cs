/*
 * Stores records by long id. Get and the indexer both read through Cache.Get. Both Add overloads
 * skip nulls and overwrite an entry that has the same id.
 */
using System.Collections.Generic;
using SLua;

// unordered map-like class for holding game records by Id.
// Access data like "_SomeRecords.Cache[1]"
[CustomLuaClass]
public class RecordCache<T> where T : RecordCacheItem
{
	public Dictionary<long, T> Cache = new Dictionary<long, T>();

	public T Get(long id)
	{
		return Cache.Get(id);
	}

	public T this[long id]
	{
		get
		{
			return Cache.Get(id);
		}
	}

	public void Add(IEnumerable<T> list)
	{
		foreach (var item in list)
		{
			if (item == null)
				continue;
			var id = item.GetId();
			Cache[id] = item;
		}
	}
	/// <summary>
	/// Uses the dictionary's key as the id instead of the item's GetId.
	/// </summary>
	public void Add(IDictionary<int, T> dict)
	{
		foreach (var kv in dict)
		{
			if (kv.Value == null)
				continue;
			Cache[kv.Key] = kv.Value;
		}
	}
}
