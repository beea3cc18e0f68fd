/*
 * Loads and caches stage and map master data for the game. Bind must run first: it creates every
 * cache, lists the pbx archives to search, reads the area, dungeon, room, world map, message,
 * animation and goal set tables, and then links each area's dungeons into an ordered chain. Later
 * lookups (GetStageData, GetStageSetData, GetMapchipNoData, DecodeTmx) read on demand from those
 * archives or from JSON text and keep the result in dictionaries keyed by id or file name, so a
 * repeat call returns the cached object. Awake keeps a single instance reachable through Instance.
 * A small Debugger class sends log text to an on-screen effect instead of the console.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Master;
using Newtonsoft.Json.Linq;
using Google.ProtocolBuffers;

using RogueLib;

[SLua.CustomLuaClassAttribute()]
public class StageDataManager : MonoBehaviour
{

    public class AnimationData
    {
        public Dictionary<int, int[]> animationChipDataDict = new Dictionary<int, int[]>();
    }
    /// <summary>
    /// Filled only by GetMapchipNoData; each list holds the JSON array that has the same name in
    /// the ".mapchip" file.
    /// </summary>
    public class MapchipNoData
    {
        public List<int> mapChipNoDataList = new List<int>();
        public List<int> baseChipNoDataList = new List<int>();
        public List<int> backChipNoDataList = new List<int>();
        public List<int> backfrontChipNoDataList = new List<int>();
        public List<int> frontChipNoDataList = new List<int>();
        /// <summary>
        /// Keyed by the first number of each "random" array; the value is the whole array, key
        /// included.
        /// </summary>
        public Dictionary<int, int[]> randomChipNoDataDict = new Dictionary<int, int[]>();
    }
    /// <summary>
    /// Decoded form of one binary map read by DecodeTmx: a width by height grid of cells plus a
    /// trailing list of strings.
    /// </summary>
    public class TmxData
    {
        /// <summary>
        /// One grid cell; every value is kept in an ObscuredInt, ObscuredString or ObscuredByte
        /// field, and the plain-typed properties convert through those types on each get and set.
        /// </summary>
        public class MapChipData
        {
            ObscuredInt _mapchipBase;
            public int mapchipBase { get { return _mapchipBase; } set { _mapchipBase = value; } }

            ObscuredInt _mapchipBack;
            public int mapchipBack { get { return _mapchipBack; } set { _mapchipBack = value; } }

            ObscuredInt _mapchipBackFront;
            public int mapchipBackFront { get { return _mapchipBackFront; } set { _mapchipBackFront = value; } }

            ObscuredInt _mapchipFront;
            public int mapchipFront { get { return _mapchipFront; } set { _mapchipFront = value; } }

            ObscuredInt _roomId;
            public int roomId
            {
                get
                {
                    return _roomId;
                }
                set
                {
                    _roomId = value;
                }
            }

            ObscuredInt _enemyType;
            public int enemyType
            {
                get
                {
                    return _enemyType;
                }
                set
                {
                    _enemyType = value;
                }
            }

            ObscuredInt _itemType;
            public int itemType
            {
                get
                {
                    return _itemType;
                }
                set
                {
                    _itemType = value;
                }
            }

            ObscuredInt _trapType;
            public int trapType
            {
                get
                {
                    return _trapType;
                }
                set
                {
                    _trapType = value;
                }
            }


            ObscuredString _eventCommand = string.Empty;
            public string eventCommand
            {
                get
                {
                    return _eventCommand;
                }
                set
                {
                    _eventCommand = value;
                }
            }

            ObscuredString _damageCommand = string.Empty;
            public string damageCommand
            {
                get
                {
                    return _damageCommand;
                }
                set
                {
                    _damageCommand = value;
                }
            }

            ObscuredByte _startgoal;
            public byte startgoal { get { return _startgoal; } set { _startgoal = value; } }
			
			ObscuredByte _floortype;
            public byte floortype { get { return _floortype; } set { _floortype = value; } }
			
			ObscuredByte _attribute;
            public byte attribute { get { return _attribute; } set { _attribute = value; } }
			
			ObscuredByte _control;
            public byte control { get { return _control; } set { _control = value; } }
			
			ObscuredByte _specialtype;
            public byte specialtype { get { return _specialtype; } set { _specialtype = value; } }
        }

        /// <summary>
        /// DecodeTmx reads width and height from one byte each, so both stay in 0..255.
        /// </summary>
        ObscuredInt _width;
        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        ObscuredInt _height;
        public int height
        {
            get { return _height; }
            set { _height = value; }
        }



        /// <summary>
        /// After DecodeTmx its Count equals width * height, in the same cell order as every plane
        /// of the file.
        /// </summary>
        public List<MapChipData> mapChipDataList = new List<MapChipData>();

        public List<string> idxValueDataList = new List<string>();
    }


    static StageDataManager instance = null;
    /// <summary>
    /// The first StageDataManager to wake becomes the instance; any later one destroys its whole
    /// GameObject and returns, so instance keeps pointing at the first.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Null until some Awake has run.
    /// </summary>
    public static StageDataManager Instance
    {
        get
        {
            return instance;
        }
    }

//	list access
    public List<AreaData> areas;
    public List<AreaData> tutoAreas;
    public Dictionary<int, AreaData> areaDataDict;
    public Dictionary<int, DungeonData> dungeonDataDict;
    public Dictionary<int, StageData> stageDataDict;
    public List<WorldmapData> worldmapList;
    public Dictionary<string, string> messageList;
    public List<PbxFile> stagePbx;
    public Dictionary<int, StageSetData> stageSetDataDict;
    public List<PbxFile> stageSetPbx;
    public Dictionary<int, GoalSetData> goalSetDataDict;

    //list access
    public List<RoomData> roomDataList;
    public Dictionary<string, MapAnimation> animDict;
    public Dictionary<string, MapchipNoData> mapchipNoDataDict;
    public Dictionary<string, TmxData> tmxDataDict;
    public Dictionary<string, bool> loadedStages;

    /// <summary>
    /// Keyed by RoomInfo.Id; loadArea matches each RoomData.TmxFileName against these keys.
    /// </summary>
    Dictionary<string, RoomInfo> roomDict;

    /// <summary>
    /// Map archives searched by DecodeTmx in list order.
    /// </summary>
    List<PbxFile> tmxFiles;

    /// <summary>
    /// Order matters: the collections are created before loadArea, which adds into messageList,
    /// areas and tutoAreas; roomDict is read before loadArea because loadArea copies room sizes
    /// from it; prepareArea runs after loadArea because it walks the lists loadArea fills.
    /// </summary>
    public void Bind()
    {
        areas = new List<AreaData>();
        tutoAreas = new List<AreaData>();
        areaDataDict = new Dictionary<int, AreaData>();
        dungeonDataDict = new Dictionary<int, DungeonData>();
        stageDataDict = new Dictionary<int, StageData>();
        worldmapList = new List<WorldmapData>();
        messageList = new Dictionary<string, string>();

        roomDataList = new List<RoomData>();

        stageSetDataDict = new Dictionary<int, StageSetData>();

        mapchipNoDataDict = new Dictionary<string, MapchipNoData>();
        tmxDataDict = new Dictionary<string, TmxData>();
        loadedStages = new Dictionary<string, bool>();

        stageSetPbx = new List<PbxFile>();

        // Stage archives are chosen by a suffix passed through Language.GetFilename, while the
        // townpage suffix below is used as written.
        stagePbx = _G.Cfs.bucket.Files.Values
                    .Where((f) => f.Filename.EndsWith(Language.GetFilename("-stage_data.pbx")))
                    .Select((f) => new PbxFile(_G.Cfs.LocalPathFromFile(f.Filename, true)))
                    .ToList();

        stageSetPbx = _G.Cfs.bucket.Files.Values
                    .Where((f) => f.Filename.EndsWith("-townpage.pbx"))
                    .Select((f) => new PbxFile(_G.Cfs.LocalPathFromFile(f.Filename, true)))
                    .ToList();

        animDict = PbFile.ReadPbList(MapAnimation.DefaultInstance, _G.Cfs.GetStream("map_animation.pb")).ToDictionary((MapAnimation i) => i.Id);
        try
        {
            // ToDictionary throws on a duplicate Id; the catch logs a message asking to check for
            // duplicate file names plus the exception, and Bind then carries on.
            roomDict = PbFile.ReadPbListFiles(RoomInfo.DefaultInstance, "room").ToDictionary((RoomInfo i) => i.Id);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("tmxファイルの読み込みに失敗しました！\nファイル名が重複していないか確認してください！"));
            Debug.LogException(e);
        }
        // Unlike the room read, a duplicate goal set Id here is not caught and ends Bind.
        goalSetDataDict = PbFile.ReadPbListFiles(GoalSetData.DefaultInstance, "goal_set_data").ToDictionary((GoalSetData i) => i.Id);
        loadArea();
        prepareArea();

        // Every bucket file whose name starts with "map-" and ends with ".pbx".
        tmxFiles = _G.Cfs.bucket.Files.Values
            .Where((f) => f.Filename.StartsWith("map-") && f.Filename.EndsWith(".pbx"))
            .Select((f) => new PbxFile(_G.Cfs.LocalPathFromFile(f.Filename, true)))
            .ToList();
    }

    // Stageに紐づく町ページデータ取得(posterdata限定)
    public Master.StageSetData GetStageSetData(int id)
    {
        // Returns the cached entry when present; otherwise the first archive in stageSetPbx that
        // holds the id wins, its stream is parsed with the protobuf builder and cached. An id in
        // no archive throws, where GetStageData returns null instead.
        StageSetData retVal;
        // 取得済みの場合はそのまま返す
        if (stageSetDataDict.TryGetValue(id, out retVal)) return retVal;

        // 見つからなかった場合は探しにいく
        foreach (var pbx in stageSetPbx)
        {
            if (pbx.Exists(id))
            {
                stageSetDataDict[id] = Master.StageSetData.CreateBuilder().MergeFrom(pbx.GetStream(id)).Build();
                return stageSetDataDict[id];
            }
        }
        throw new Exception("cannot load townpage.pbx file " + id);
    }

    // Stageに紐づく町ページの敵データ取得(posterdataのみ)
    public IList<Master.StageSetList> GetEnemySetData(int id)
    {
        // Any exception from GetStageSetData passes straight to the caller, as in the two methods
        // below.
        var data = GetStageSetData(id);
        return data.EnemySetsList;
    }
    // Stageに紐づく町ページのアイテムデータ取得(posterdataのみ)
    public IList<Master.StageSetList> GetItemSetData(int id)
    {
        var data = GetStageSetData(id);
        return data.ItemSetsList;
    }
    // Stageに紐づく町ページのトラップデータ取得(posterdata限定)
    public IList<Master.StageSetList> GetTrapSetData(int id)
    {
        var data = GetStageSetData(id);
        return data.TrapSetsList;
    }

    /// <summary>
    /// Each ToDictionary throws on a duplicate Id, and messageList.Add throws on a duplicate Key.
    /// </summary>
    void loadArea()
    {
        areaDataDict = PbFile.ReadPbListFiles(AreaData.DefaultInstance, "area_data")
            .ToDictionary((AreaData i) => i.Id, (AreaData i) => i);

        dungeonDataDict = PbFile.ReadPbListFiles(DungeonData.DefaultInstance, "dungeon_data")
            .ToDictionary((DungeonData i) => i.Id, (DungeonData i) => i);

        roomDataList = PbFile.ReadPbListFiles(RoomData.DefaultInstance, "room_data").ToList();

        worldmapList = PbFile.ReadPbListFiles(WorldmapData.DefaultInstance, "worldmap_data").ToList();

        var messages = PbFile.ReadPbListFiles(MessageData.DefaultInstance, "message_data").ToList();

        foreach (var m in messages)
        {
            messageList.Add(m.Key, m.Name);
        }
        
        foreach (var a in areaDataDict.Values)
        {
            // An area whose Kind is neither "NORMAL" nor "TUTORIAL" stays in areaDataDict but
            // joins neither list.
            if (a.Kind == "NORMAL") { areas.Add(a); }
            else if (a.Kind == "TUTORIAL") { tutoAreas.Add(a); }
        }

        foreach (var r in roomDataList)
        {
            RoomInfo room;
            if (roomDict.TryGetValue(r.TmxFileName, out room))
            {
                r.Width = room.Width;
                r.Height = room.Height;
                // Attribute and Direction are cast to byte, so only the low 8 bits of each are
                // kept.
                r.Attribute = (byte)room.Attribute;
                r.Direction = (byte)room.Direction;
            }
            else
            {
                // The RoomData keeps whatever Width, Height, Attribute and Direction it was loaded
                // with.
                Debug.LogWarning("Room情報が見つかりません。ID=" + r.TmxFileName);
            }
        }
    }

    //傾斜グラフがしっかりしているので、リニアサーチでもボトルネックにならないと思う
    public void prepareArea()
    {
        try
        {
            //Stage構築
            int no = 0;
            // AreaNo counts 0, 1, 2… in the order of the areas list.
            foreach (var a in areas)
            {
                if (a.Kind != "NORMAL") { }
                else
                {
                    a.AreaNo = no;
                    no++;
                }
            }
            // Each area's dungeons form a linked chain: start at StartDungeonId and follow
            // NextDungeonId until it is 0. For example, start 101, 101 → 102, 102 → 0 gives
            // dungeons [101, 102] with DungeonNo 0 and 1, and MaxDungeon must then be 2.
            foreach (var area in areaDataDict)
            {

                var ad = area.Value;
                //Stageリストをid順に作成
                int stageCount = 0;
                int stageId = ad.StartDungeonId;
                //StartStageIdから終端に 0になるまで進める
                while (stageId != 0)
                {
                    // An id in the chain that is missing from dungeonDataDict throws
                    // KeyNotFoundException, which the catch below takes.
                    var stage = dungeonDataDict[stageId];
                    stage.area = ad;
                    stage.DungeonNo = stageCount++;

                    // Appends without clearing ad.dungeons, so each call adds the chain again to
                    // the same area objects.
                    ad.dungeons.Add(stage);
                    stageId = stage.NextDungeonId;
                }
                // The throw leaves the loop, so areas after the first mismatch are not linked; the
                // catch passes its logging to Configure.Condition under "Dev" and nothing is
                // rethrown.
                if (ad.MaxDungeon != ad.dungeons.Count)
                {
                    var m = string.Format("invalid dungeon number in area, areaId={0}, maxDungeon={1}, dungeons.Count={2}", ad.Id, ad.MaxDungeon, ad.dungeons.Count);
                    Debug.LogError(m);
                    throw new System.Exception();
                }
            }
        }
        catch (Exception e)
        {
            Configure.Condition("Dev", () =>
            {
                Debug.LogError("areaNoからstageリストを作る過程えエラーが発生しました！");
                Debug.LogException(e);
            });
        }
    }


    /// <summary>
    /// Returns the cached entry for filename, or reads filename + ".mapchip" as JSON text. Parsing
    /// happens outside the try, so malformed JSON throws without the message below.
    /// </summary>
    public MapchipNoData GetMapchipNoData(string filename)
    {
        MapchipNoData data;
        if (mapchipNoDataDict.TryGetValue(filename, out data))
        {
            return data;
        }

        var o = JObject.Parse(_G.Cfs.GetString(filename + ".mapchip"));

        try
        {
            data = new MapchipNoData();

            // Each of the named keys must be present and hold an array of integers; a missing key
            // makes the loop throw.
            foreach (int i in o["mapChipNoDataList"])
            {
                data.mapChipNoDataList.Add(i);
            }
            foreach (int i in o["baseChipNoDataList"])
            {
                data.baseChipNoDataList.Add(i);
            }
            foreach (int i in o["backChipNoDataList"])
            {
                data.backChipNoDataList.Add(i);
            }
            foreach (int i in o["backfrontChipNoDataList"])
            {
                data.backfrontChipNoDataList.Add(i);
            }
            foreach (int i in o["frontChipNoDataList"])
            {
                data.frontChipNoDataList.Add(i);
            }
            // Each entry is an array such as [12, 40, 41], stored under 12; an empty array throws
            // on ia[0], and a repeated first number throws from Add.
            foreach (var l in o["random"])
            {
                var t = l.ToArray();
                var ia = new int[t.Length];
                for (int i = 0; i < t.Length; i++)
                {
                    ia[i] = (int)t[i];
                }

                data.randomChipNoDataDict.Add(ia[0], ia);
            }
            
            // The cache is written only after every list has parsed, so partial data is never kept
            // and a failed file is read again on the next call.
            mapchipNoDataDict.Add(filename, data);
        }
        catch
        {
            Configure.Condition("Dev", () =>
            {
                Debug.LogError("stageのmapchipTmxDataが間違ってます");
            });
            // The original exception is rethrown after the log call.
            throw;
        }

        return data;
    }

    /// <summary>
    /// Same cache-then-scan lookup as GetStageSetData, but a miss returns null and is not cached,
    /// so every miss scans all stage archives again.
    /// </summary>
    public Master.StageData GetStageData(int id)
    {
        // 取得済みの場合はそのまま返す
        StageData retVal;
        if (stageDataDict.TryGetValue(id, out retVal)) return retVal;

        // 見つからなかった場合は探しにいく
        foreach (var pbx in stagePbx)
        {
            if (pbx.Exists(id))
            {
                stageDataDict[id] = Master.StageData.CreateBuilder().MergeFrom(pbx.GetStream(id)).Build();
                return stageDataDict[id];
            }
        }
        return null;
    }

    public void ResetTmxBuffer()
    {
    }
    /// <summary>
    /// Returns true both when the map is already cached and when it is decoded now; failures throw
    /// instead of returning false.
    /// </summary>
    public bool DecodeTmx(string tmxFileName)
    {

        if (tmxDataDict.ContainsKey(tmxFileName))
        {
            return true;
        }

        // Select is lazy, so FirstOrDefault stops at the first archive that holds the name.
        var stream = tmxFiles.Select((f) =>
        {
            return f.Exists(tmxFileName) ? f.GetStream(tmxFileName) : null;
        }).Where((s) => s != null).FirstOrDefault();
        if (stream == null)
        {
            throw new FileNotFoundException("tmx file '" + tmxFileName + "'not found. ");
        }
        // Both using blocks dispose the stream when decoding ends, whether it completes or throws.
        using (stream)
        using (var br = new BinaryReader(stream))
        {
            TmxData data = new TmxData();

            // Header: one byte each for width and height, so a 20 x 15 map has count = 300 cells.
            data.width = br.ReadByte();
            data.height = br.ReadByte();

            int count = data.width * data.height;

            data.mapChipDataList = new List<TmxData.MapChipData>(count);
            //マップデータ
            for (int i = 0; i < count; i++)
            {
                var m = new TmxData.MapChipData();
                m.mapchipBase = br.ReadUInt16();
                data.mapChipDataList.Add(m);
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].mapchipBack = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].mapchipBackFront = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].mapchipFront = br.ReadUInt16();
            }

            //ルームここまで

            for (int i = 0; i < count; i++)
            {
                // Room, enemy, item and trap follow as four more UInt16 planes.
                data.mapChipDataList[i].roomId = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].enemyType = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].itemType = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].trapType = br.ReadUInt16();
            }
            for (int i = 0; i < count; i++)
            {
                // BinaryReader.ReadString reads a length-prefixed string, one per cell, first for
                // eventCommand and then for damageCommand.
                data.mapChipDataList[i].eventCommand = br.ReadString();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].damageCommand = br.ReadString();
            }
            for (int i = 0; i < count; i++)
            {
                // Five one-byte planes close the grid: startgoal, floortype, attribute, control,
                // specialtype.
                data.mapChipDataList[i].startgoal = br.ReadByte();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].floortype = br.ReadByte();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].attribute = br.ReadByte();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].control = br.ReadByte();
            }
            for (int i = 0; i < count; i++)
            {
                data.mapChipDataList[i].specialtype = br.ReadByte();
            }
            // Trailer: a UInt16 count followed by that many length-prefixed strings.
            int idList = br.ReadUInt16();
            data.idxValueDataList = new List<string>(idList);
            for (int i = 0; i < idList; i++)
            {
                data.idxValueDataList.Add(br.ReadString());
            }

            // Reached only when all reads succeed; a short stream throws EndOfStreamException and
            // nothing is cached.
            tmxDataDict.Add(tmxFileName, data);
        }

        return true;
    }

    //ダンジョンID取得
    public DungeonData GetDungeonData(int dungeonId)
    {
        // An unknown id throws KeyNotFoundException rather than returning null.
        return dungeonDataDict[dungeonId];
    }

    /// <summary>
    /// The loop first logs every area as key, Id and AreaNo, and marks in bold red rich text the
    /// entry whose area key equals the given dungeonId.
    /// </summary>
    public int GetAreaIdFromDungeonId(int dungeonId){
		foreach( var a in areaDataDict ){
			if(a.Key!=dungeonId ){
				Debug.Log(a.Key+" "+a.Value.Id+" "+a.Value.AreaNo);
			}else{
				Debug.Log("<color=red><b>"+a.Key+" "+a.Value.Id+" "+a.Value.AreaNo+"</b></color>");
			}
		}
        // Looks the id up among dungeon ids and returns its owning area's id, or 0 when it is absent.
        DungeonData dungeon;
        // dungeon.area is set only by prepareArea, so a dungeon outside every area chain also
        // yields 0.
        if (dungeonDataDict.TryGetValue(dungeonId, out dungeon) && dungeon.area != null)
        {
            return dungeon.area.Id;
        }
        return 0;
    }
}

namespace RogueLib
{
    /// <summary>
    /// Shows log text through SpecialUtil.ShowEffect with a default POINT, two nulls and -1, rather
    /// than through the Unity console.
    /// </summary>
    public class Debugger
    {
        public static void Log(string value)
        {
            var v = value;
            SpecialUtil.ShowEffect(new POINT(), null, null, -1, v);
        }

        public static void LogWarning(string value)
        {
				
			// Prefixes the text with a red "警告" (warning) label and switches the colour back to
			// white for the message.
			value = "[FF0000]警告[FFFFFF]"+value;
            var v = value;
            SpecialUtil.ShowEffect(new POINT(), null, null, -1, v);
        }
    }
}
