using System;
using System.IO;
using System.Linq;
using Master;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Binding of the shipped master data (data/master, written to data/cfs/local by the build).
[Collection("Engine")]
public class MasterDataTests
{
    /// <summary>
    /// Walks up from the test binary folder to the one holding Game.slnx. It also points the
    /// engine's data folder there; Bucket("local") gives &lt;repo&gt;/data/cfs/local.
    /// </summary>
    static string Bucket(string name)
    {
        // If no parent holds Game.slnx, Path.GetDirectoryName ends at null and Path.Combine throws
        // ArgumentNullException.
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
        EngineLoop.SetFolders(Path.Combine(dir, "data"), Path.Combine(Path.GetTempPath(), "masterdata-persistent"));
        return Path.Combine(dir, "data", "cfs", name);
    }

    /// <summary>A copy of the shipped bucket, changed by edit (files and their index entries).</summary>
    static void UseChangedBucket(Action<string, JArray> edit)
    {
        // A new Guid root per call, so the edited copies of two tests never share files.
        var root = Path.Combine(Path.GetTempPath(), "masterdata-" + Guid.NewGuid());
        var dir = Path.Combine(root, "b");
        Directory.CreateDirectory(dir);
        foreach (var f in Directory.GetFiles(Bucket("local"))) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        var index = JArray.Parse(File.ReadAllText(Path.Combine(dir, "index.json")));
        edit(dir, index);
        // The index is written back after the edit, so the new Cfs sees the changed entries as
        // well as the changed files.
        File.WriteAllText(Path.Combine(dir, "index.json"), index.ToString());
        _G.Cfs = new Cfs.Cfs(root, new Uri("http://127.0.0.1/"), "b");
    }

    static T Manager<T>(T instance) where T : Component
    {
        // Reuses the instance an earlier test in the collection left behind, and creates one only
        // when there is none.
        return instance ?? new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void BindFillsTheTablesWithTheShippedRows()
    {
        _G.Cfs = new Cfs.Cfs(Path.GetDirectoryName(Bucket("local")), new Uri("http://127.0.0.1/"), "local");
        Manager(MasterDataManager.Instance).Bind();
        var wolf = FangTemplate.Dict[11001];
        Assert.Equal("Flame Wolf", wolf.Name);
        Assert.Equal(Species.Demon, wolf.Species);
        Assert.Equal(new[] { "agl_normal", "atk_melee" }, wolf.PvpAttributes.Select(a => a.Id));
        Assert.Equal(new[] { 11002, 11003 }, wolf.LimitBreakUseFangIdsList[0].IdsList);
        Assert.Equal(18, ActionSkill.Dict[1].GetTurn(3));
        Assert.Equal(100, MonsterLevel.List[2].ExpTotal);
        Assert.Equal(3, LoginSheet.Dict["normal1"].Bonuses.Count);
        Assert.Equal(7, UserStatTemplate.DictByName["dungeon_clear"].Id);
        Assert.Equal("attack2", EnemyAnim.Dict[1].AttackSprite.GetTable(1));
        Assert.Equal(new[] { 1, 4 }, LimitBreakType.Dict["NORMAL"].Items[1]);

        var excel = Manager(ExcelDataManager.Instance);
        excel.Bind();
        Assert.Equal(30, (int)excel.GetItemData(2).ParamJson["special"]["amount"]);
        Assert.Equal("arrow", excel.GetItemDataforArrow().FittingType);
        Assert.Equal("Leaf Sprite", excel.GetEnemyData(3).Name);
        Assert.Equal(new[] { 1, 2, 3, 11001, 11002, 11003 }, excel.GetEnemyKeys());

        var stage = Manager(StageDataManager.Instance);
        stage.Bind();
        Assert.Equal(new[] { 101, 102 }, stage.areaDataDict[1].dungeons.Select(d => d.Id));
        Assert.Equal(2, stage.GetStageData(1002).FloorNo);
        Assert.Equal(3, stage.GetEnemySetData(1)[0].ItemsList.Count);
        Assert.Equal(7, stage.roomDataList[0].Width);
        Assert.True(stage.DecodeTmx("room01"));
        Assert.Equal(35, stage.tmxDataDict["room01"].mapChipDataList.Count);
    }

    [Fact]
    public void AMissingTableFailsTheBind()
    {
        UseChangedBucket((dir, index) =>
        {
            File.Delete(Path.Combine(dir, "pvp_soul.pb"));
            // The table is removed from both the folder and the index, so Bind has no entry and no
            // file for it.
            index.Where(e => (string)e["Filename"] == "pvp_soul.pb").ToList().ForEach(e => e.Remove());
        });
        Assert.Throws<FileNotFoundException>(() => Manager(MasterDataManager.Instance).Bind());
    }

    [Fact]
    public void ADuplicateIdFailsTheBind()
    {
        // A second part of the fang table repeats its rows, so ids 11001.. come twice.
        UseChangedBucket((dir, index) =>
        {
            File.Copy(Path.Combine(dir, "fang_template.pb"), Path.Combine(dir, "extra-fang_template.pb"));
            // The clone keeps every field of the original entry; only Filename differs. The second
            // part therefore repeats the same ids, which Bind must reject.
            var entry = (JObject)index.First(e => (string)e["Filename"] == "fang_template.pb").DeepClone();
            entry["Filename"] = "extra-fang_template.pb";
            index.Add(entry);
        });
        Assert.Throws<ArgumentException>(() => Manager(MasterDataManager.Instance).Bind());
    }
}
