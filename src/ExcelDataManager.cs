/*
 * Loads item, trap and enemy master data and serves lookups by id, by code and by type, plus the
 * random "dummy" names shown for items. Bind must run first: it reads the item and trap lists
 * eagerly and builds id-to-list-position indexes, while enemy files are only opened and each enemy
 * record is parsed on first request and cached. The dummy-name mapping lives in nameDictCache and
 * is applied to the items through the DummyItemNoDict setter. ShuffleList and GetName read the
 * excelItemName groups, which are keyed by fitting type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Master;
using Newtonsoft.Json.Linq;
using CollisionFlags = UnityEngine.CollisionFlags;
using Cfs;
using SLua;

public class ExcelDataManager : MonoBehaviour
{
    /// <summary>
    /// Awake keeps the first instance; any later copy destroys its own GameObject, so Instance
    /// always refers to the earliest one that woke.
    /// </summary>
    static ExcelDataManager instance = null;
    public static ExcelDataManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public List<Item> excelItems;

    public Dictionary<string, JudgeData> nameDictCache;

    public Dictionary<string, List<ItemName>> excelItemName;

    public List<Trap> excelTraps;

    /// <summary>
    /// Cache of parsed enemies; it fills only through GetEnemyData.
    /// </summary>
    public Dictionary<int, Enemy> excelEnemys;
    public PbxFile[] excelEnemyPbx;

    /// <summary>
    /// These map a record Id to its position in excelItems or excelTraps, giving constant-time
    /// lookup in place of a list scan.
    /// </summary>
    Dictionary<int, int> itemsIndex;
    Dictionary<int, int> trapsIndex;

    public void Bind()
    {
		excelEnemys = new Dictionary<int, Enemy>();
		// Keeps every bucket file whose name ends with the language-specific enemy suffix; the
		// records themselves are read later, per id.
		excelEnemyPbx = _G.Cfs.bucket.Files.Values
			.Where(f => f.Filename.EndsWith(Language.GetFilename("-enemy.pbx")))
			.Select(f => new PbxFile(_G.Cfs.LocalPathFromFile(f.Filename, true)))
			.ToArray();

        excelItems = PbFile.ReadPbListFiles<Item, Item.Builder>(Item.DefaultInstance, "item", null).ToList();
        excelTraps = PbFile.ReadPbListFiles<Trap, Trap.Builder>(Trap.DefaultInstance, "trap", null).ToList();
        nameDictCache = new Dictionary<string, JudgeData>();

        itemsIndex = new Dictionary<int, int>(excelItems.Count);
        for (int i = 0; i < excelItems.Count; i++)
        {
            // Only a Param that begins with "{" is parsed as JSON; any other Param leaves
            // ParamJson unset, and malformed JSON makes Parse throw.
            if (excelItems[i].Param.StartsWith("{"))
            {
                excelItems[i].ParamJson = JObject.Parse(excelItems[i].Param);
            }
            // Dictionary.Add throws on a repeated Id, so the item list must have unique ids; traps
            // follow the same rule below.
            itemsIndex.Add(excelItems[i].Id, i);
        }

        trapsIndex = new Dictionary<int, int>(excelTraps.Count);
        for (int i = 0; i < excelTraps.Count; i++)
        {
            trapsIndex.Add(excelTraps[i].Id, i);
        }
    }

    public List<int> GetEnemyKeys()
    {
        var ary = new List<int>();
        // Keys from all enemy files are joined and sorted ascending; an id found in two files
        // appears twice.
        foreach (var pbx in excelEnemyPbx) {
            ary.AddRange(pbx.Keys());
        }
        ary.Sort();
        return ary;
    }

	public Enemy GetEnemyData(int id)
	{
		Enemy data;
		if (excelEnemys.TryGetValue(id, out data)) {
			return data;
		}

		// On a cache miss the files are searched in order, and the first one holding the id is
		// parsed and cached. A miss returns null and is not cached, so asking again scans every
		// file again.
		foreach (var pbx in excelEnemyPbx) {
			if (pbx.Exists(id)) {
				excelEnemys[id] = Master.Enemy.CreateBuilder().MergeFrom(pbx.GetStream(id)).Build();
				return excelEnemys[id];
			}
		}
		return null;
	}

	bool OverwriteEnemyData(int id)
	{
		// The indexer throws KeyNotFoundException unless GetEnemyData has already cached this id.
		return (bool)ScriptMachine.Instance.Execute("OverwriteEnemyExcel", new object[] { id, excelEnemys[id] });
	}

    public string GetEnemyName(int id)
    {
        // Reads only the cache, so this returns an empty string for an id that GetEnemyData has
        // not loaded yet, even if it exists on disk.
        if (!excelEnemys.ContainsKey(id)) return string.Empty;
        return excelEnemys[id].Name;
    }

    public string GetEnemyName(int id1, int id2)
    {
        // Prefers id2 when it is non-zero and differs from id1: (5,7) gives name 7, while (5,0)
        // and (5,5) give name 5.
        if (id1 != id2 && id2 != 0)
        {
            return GetEnemyName(id2);
        }
        else
        {
            return GetEnemyName(id1);
        }
    }

    public Item GetItemData(int id)
    {
        if (!itemsIndex.ContainsKey(id))
        {
            Configure.Condition("Dev", () => Debug.LogError("GetItemData not found " + id));
            return null;
        }

        return excelItems[itemsIndex[id]];
    }

    public Item GetItemDataforGold()
    {
        return excelItems.Find(d => d.Type == "ITEM" && d.FittingType == "money");
    }

    public Item GetItemDataforArrow()
    {
        return excelItems.Find(d => d.Type == "SLING" && d.FittingType == "arrow");
    }

    public Item GetItemFromItemCode(string itemCode)
    {
        // Only the argument is uppercased, so stored ItemCode values must already be uppercase to
        // match; a null argument throws.
        itemCode = itemCode.ToUpper();
        return excelItems.Find(d => d.ItemCode == itemCode);
    }

    public string GetItemName(int id)
    {
        if (!itemsIndex.ContainsKey(id))
        {
            Configure.Condition("Dev", () => Debug.LogError("GetItemName not found " + id));
            return null;
        }

        return excelItems[itemsIndex[id]].Name;
    }

    public Trap GetTrapData(int id)
    {
        if (!trapsIndex.ContainsKey(id))
        {
            Configure.Condition("Dev", () => Debug.LogError("GetTrapData not found " + id));
            return null;
        }

        return excelTraps[trapsIndex[id]];
    }

    public Trap getTrapDataFromTrapCode(string trapCode)
    {
        return excelTraps.Find(d => d.TrapCode == trapCode);
    }

    public string GetTrapName(int id)
    {
        if (!trapsIndex.ContainsKey(id))
        {
            Configure.Condition("Dev", () => Debug.LogError("GetTrapName not found " + id));
            return null;
        }

        return excelTraps[trapsIndex[id]].Name;
    }

    public List<SoloDuel> GetSoloDuelTeam(int stageId)
    {
        // Returns an empty list when the stage has no entries; otherwise entries are sorted by
        // EnemyNo ascending.
        return 
            SoloDuel.List
            .Where(dt => dt.StageId == stageId)
            .OrderBy(dt => dt.EnemyNo).ToList();
    }

    public void ClearDummyItemNo()
    {
        for (int i = 0; i < excelItems.Count; i++)
        {
            excelItems[i].SetDummyItemNameNo(0);
        }
    }

    public void ShuffleSetDummyItemNo()
    {
        // Empties the cached mapping only; dummy numbers already set on items stay until
        // ClearDummyItemNo or the setter runs.
        nameDictCache.Clear();
    }

    public Dictionary<string, JudgeData> DummyItemNoDict
    {
        set
        {
            // The new map is stored first because the loop reads it back through the getter. Every
            // item is reset to 0, then each key that matches an ItemCode gets that entry's id, and
            // unmatched keys are skipped.
            nameDictCache = value;
            ClearDummyItemNo();
            foreach (var dummy in DummyItemNoDict)
            {
                var item = excelItems.FirstOrDefault(d => d.ItemCode == dummy.Key);
                if (item == null) continue;
                item.SetDummyItemNameNo(dummy.Value.id);
            }
        }
        get { return nameDictCache; }
    }

    public ItemName[] ShuffleList(string fittingType)
    {
        // Returns null for an unknown fitting type; otherwise it returns a shuffled array copy, so
        // the stored list keeps its order.
        if (!excelItemName.ContainsKey(fittingType)) return null;
        return excelItemName[fittingType].ToArray().Shuffle();
    }

    public string GetName(int dummyItemNo)
    {
        // わざと最初に見つけた奴を返す
        foreach (var itemList in excelItemName)
        {
            var item = itemList.Value.FirstOrDefault(d => d.Id == dummyItemNo);
            if (item != null) return item.Name;
        }
        // Returned when no group holds the number.
        return string.Empty;
    }
}
