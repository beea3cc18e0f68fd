/*
 * Keeps the tile grid of the current stage and runs everything that reads or rewrites it: stage
 * loading and generation with retries, eight-direction move and attack masks, field of view, item
 * placement and item numbering, wall digging, and a small scripting layer of JSON event commands
 * stored on cells. Generation goes LoadExcelStage, then CreateStage, which calls Reset, a
 * generator, the validity checks, WriteMoveData and WriteMoveDataEx, and in the game scene spawns
 * goals, player, enemies, items, traps and events. Event commands run when the player steps on a
 * cell, an enemy dies or a room hook fires. Each key in a command either runs at once or is queued
 * as a delayed event, which Update later dispatches by method name through SendMessage. Numeric
 * and text variables for these commands live as JSON on cells (0,0) to (3,0) and are read through
 * a static cache that every write invalidates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

using RenriRia.CS;

using RogueLib;
using RogueLib.COMMAND;
using RogueLib.FLOOR;
using RogueLib.MAP;
using RogueLib.MAP.Generator;
using RogueLib.MAP.ITEM;
using RogueLib.MAP.ROOM;
using RogueLib.MAP.Spawn;
using RogueLib.MAP.TRIGGEREVENT;

using RogueLib.STATE;

using DATA = RogueLib.COMMAND.DATA;

namespace RogueLib
{
    public class MapManager : MonoBehaviour, IScopePathFinder
    {
        /// <summary>
        /// Pending delayed event commands. OnUpdateDelayEvent counts each entry's delayTime down by
        /// frame time, dispatches it by method name once it reaches zero and then drops it. Reset
        /// swaps in a new list, so queued events never carry over into a newly generated stage.
        /// </summary>
        public List<RogueLib.MAP.DELAYEVENT.DelayEvent> delayEventList;
        /// <summary>
        /// Operand stack shared by CommandExecuteCalc and its helpers. Together with the expression
        /// text and read position below it forms the whole parser state, so only one expression can
        /// be evaluated at a time; starting a second evaluation while one is running would
        /// overwrite the first.
        /// </summary>
        Stack<int> commandExecuteCalcStack;
        /// <summary>
        /// Expression text being parsed by CommandExecuteCalcRef; nested calls for parentheses read
        /// from this same string instead of taking a substring.
        /// </summary>
        string commandExecuteCalcString;
        /// <summary>
        /// Read position in commandExecuteCalcString, reset to 0 by CommandExecuteCalc; recursive
        /// calls advance it, so each character is consumed exactly once and an outer call resumes
        /// after the inner ')'.
        /// </summary>
        int commandExecuteCalcStringIndex;

        /// <summary>
        /// Every item known on the map, keyed by item number. Cells refer to items only by that
        /// number, stored as a byte, so the allocators below hand out numbers under 255. Contents
        /// of a folder item are entered here with parentNo set to the folder's number and are not
        /// written to a cell while the folder holds it.
        /// </summary>
        public Dictionary<int, RogueLib.MAP.ITEM.DATA> itemDict;

        /// <summary>
        /// Last MapManager that ran Awake. Instance and the static variable helpers reach the grid
        /// through it, so those helpers only work once a manager has woken and its grid holds the
        /// current stage.
        /// </summary>
        static MapManager instance;

        /// <summary>
        /// Master data of the current dungeon and stage, set together by LoadExcelStage.
        /// CreateStage, generateFromStateLoad, SetPitfall and the chip lookups read stageData, so a
        /// successful LoadExcelStage must come before them.
        /// </summary>
        Master.DungeonData dungeonData;
        Master.StageData stageData;

        /// <summary>
        /// Result of the last LoadExcelStage; loadedStageId is stored even when the load fails, so
        /// StageLoaded tells whether StageData belongs to it.
        /// </summary>
        bool isStageLoaded = false;
        int loadedStageId = 0;

        /// <summary>
        /// Animation tables for ordinary map chips and for event map chips, rebuilt from the
        /// stage's AnimationName by CreateStage and generateFromStateLoad. When the animation name
        /// is unknown both are fresh objects whose dictionaries were never filled.
        /// </summary>
        public StageDataManager.AnimationData mapAnimationData;
        public StageDataManager.AnimationData mapEventAnimationData;
        /// <summary>
        /// Start, teleport, goal and spawn data filled by the generator. Reset clears
        /// startForcedPoint and replaces every list and dictionary from startPointList through
        /// roomLotsCountDict before each generation attempt; startPoint itself is left alone there.
        /// </summary>
        public POINT startForcedPoint;
        public List<POINT> startPointList;
        public List<POINT> teleportPointList;
        public POINT startPoint;
        /// <summary>
        /// Stage to load when this one is left. CreateStage seeds it from the generated goals and
        /// goal cells overwrite it through SetNextStageId.
        /// </summary>
        int nextStageId;
        public List<POINTINT> goalPointList;
        public List<int> spawnGoalRoom;
        public Dictionary<int, List<POINTINT>> enemyPointDictList;
        public Dictionary<int, List<POINTINT>> trapPointDictList;
        public Dictionary<int, List<POINTINT>> itemPointDictList;

        /// <summary>
        /// Event positions by room and the trigger list. Triggers are checked after an enemy dies
        /// (ExecuteEventCommandForEnemyDead) and when a room is entered
        /// (ExecuteEventCommandForRoom).
        /// </summary>
        public Dictionary<int, List<POINTSTRING>> eventPointDictList;
        public List<TriggerEvent> triggerEventList;

        /// <summary>
        /// Chip number table of the stage's MapchipName. Chip-changing event commands read it by
        /// index for chip values of 1000 or less, and baseWriteMapchipId maps wall shapes to chips
        /// through the same table fetched again from StageDataManager.
        /// </summary>
        public StageDataManager.MapchipNoData mapchipNoData;
        public Dictionary<int, LotsCount> roomLotsCountDict;
        /// <summary>
        /// Path search helper returned through GetPathFinder; MoveEnemy uses it to find the nearest
        /// free cell when a forced destination does not suit the enemy.
        /// </summary>
        public PathFinder PathFinder = new PathFinder();
        /// <summary>
        /// Items available on this floor; Reset empties it for every generation attempt.
        /// </summary>
        public List<Master.Item> floorAvailableItems = new List<Master.Item>();

        /// <summary>
        /// Record of an extra object on the stage: an id, a cell position, adjx and adjy values and
        /// several strings. exObjectList collects them for the stage and Reset empties it.
        /// </summary>
        public struct EXOBJECT
        {
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt id;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt x;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt y;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt adjx;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt adjy;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredString json;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredString genType;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredString luaName;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredString objName;
            public CodeStage.AntiCheat.ObscuredTypes.ObscuredString name;
        }
        public List<EXOBJECT> exObjectList = new List<EXOBJECT>();

        /// <summary>
        /// Signature of the ref cell tests below, such as FloorIsWalkable, which take a grid cell
        /// by ref.
        /// </summary>
        public delegate bool FloorPredicate(ref RogueLib.MAP.FLOOR cell);

        /// <summary>
        /// Counts of enemies, items and traps for one room, kept in roomLotsCountDict under the
        /// room number.
        /// </summary>
        public struct LotsCount
        {
            public int enemy;
            public int item;
            public int trap;
        }

        #region mapArrayData
        /// <summary>
        /// The whole tile grid, indexed [x, y] and sized MAP_MAX_X by MAP_MAX_Y in Awake. A cell
        /// holds its floor type, room and door flags, four map chip layers, enemy and item numbers,
        /// goal, event and damage JSON, and the four eight-direction masks that WriteMoveData and
        /// WriteMoveDataEx derive from the floor types.
        /// </summary>
        public RogueLib.MAP.FLOOR[,] mapArray;

        #endregion

        #region MapManagerData

        public int maxRoomNo = 0;

        /// <summary>
        /// Rooms by room number, the number stored in each cell's roomNo, with 0 meaning no room.
        /// Each room keeps a list of its cell positions and a mask whose keys pack a cell as y *
        /// 128 + x.
        /// </summary>
        public Dictionary<int, RogueLib.MAP.ROOM.DATA> roomDict = new Dictionary<int, RogueLib.MAP.ROOM.DATA>();

        /// <summary>
        /// Turns taken on this stage; turnStart adds one and Reset sets it back to 0.
        /// </summary>
        public int stageTurnCounter;

        /// <summary>
        /// Map chip indexes the generator used for the current attempt; CheckTest2 rejects the
        /// layout when any forbidden index appears here, and Reset empties it before each attempt.
        /// </summary>
        public List<int> usedMapchipIndex;
        #endregion

        /// <summary>
        /// Creates the collections that must exist before any stage is generated; Reset later
        /// clears itemDict and usedMapchipIndex in place instead of replacing them. mapArray itself
        /// is allocated in Awake.
        /// </summary>
        public MapManager()
        {
            itemDict = new Dictionary<int, RogueLib.MAP.ITEM.DATA>(256);
            startForcedPoint = new POINT();
            startPoint = new POINT();
            usedMapchipIndex = new List<int>();
            delayEventList = new List<RogueLib.MAP.DELAYEVENT.DelayEvent>();
            commandExecuteCalcStack = new Stack<int>();
        }

        #region EventCommandのvalue値を記憶する。値の取り扱いに注意すること

        /// <summary>
        /// Whether variableCacheData matches the variable cells. GenVariableCahce sets it, and
        /// InvalidVariableCahce clears it on every variable write and on Reset. Both fields are
        /// static, so one cache serves all managers and always describes the grid of the static
        /// instance.
        /// </summary>
        static private bool isCacheVariable = false;
        /// <summary>
        /// Variable name to value text, rebuilt from the "variable" JSON on cells (0,0) to (3,0).
        /// </summary>
        static Dictionary<string, string> variableCacheData = new Dictionary<string, string>();

        #endregion

        #region DelayEvent

        /// <summary>
        /// True while any delayed event is still queued.
        /// </summary>
        public bool ExecDelayEvent { get { return delayEventList.Count != 0; } }

        /// <summary>
        /// Counts every queued event down by deltaTime and fires those that reach zero. The count
        /// is taken before the loop, so events queued by a handler during this pass wait for the
        /// next frame. Fired events are only flagged here and removed in a second, backward pass,
        /// which keeps indexes stable while handlers run. Example: an event queued with 0.5 and
        /// frames of 0.2 seconds fires on the third update, when its time reaches about -0.1.
        /// </summary>
        public void OnUpdateDelayEvent(float deltaTime)
        {
            int max = delayEventList.Count;
            for (var i = 0; i < max; i++)
            {
                if (!delayEventList[i].deleteFlag)
                {
                    delayEventList[i].delayTime -= deltaTime;
                    if (delayEventList[i].delayTime <= 0)
                    {
                        delayEventList[i].deleteFlag = true;
                        // A point with x or y equal to 0 counts as no point, and the handler gets
                        // the bare string; otherwise it gets object[] { param, point }, the same
                        // shape the direct EventCommand* calls use. SendMessage invokes the named
                        // method on this GameObject's components.
                        if (delayEventList[i].point.x == 0 || delayEventList[i].point.y == 0)
                        {
                            SendMessage(delayEventList[i].function, delayEventList[i].param);
                        }
                        else
                        {
                            SendMessage(delayEventList[i].function, new object[] { delayEventList[i].param, delayEventList[i].point });
                        }
                    }
                }
            }

            // Backward, so removing an element does not shift the ones still to be checked.
            for (var i = delayEventList.Count - 1; i >= 0; i--)
            {
                if (delayEventList[i].deleteFlag)
                {
                    delayEventList.Remove(delayEventList[i]);
                }
            }
        }

        /// <summary>
        /// Queues a handler that takes only a string, such as a message, sound, BGM or teleport
        /// flag, to run after delayTime seconds of Update frame time.
        /// </summary>
        private void AddDelayEvent(string function, float delayTime, string param)
        {
            var delayEvent = new RogueLib.MAP.DELAYEVENT.DelayEvent();
            delayEvent.delayTime = delayTime;
            delayEvent.function = function;
            delayEvent.param = param;
            delayEventList.Add(delayEvent);
        }

        /// <summary>
        /// Queues a handler that needs the event's cell; the point reaches it as the second element
        /// of the parameter array when the event fires.
        /// </summary>
        private void AddDelayEvent(string function, float delayTime, string param, POINT point)
        {
            var delayEvent = new RogueLib.MAP.DELAYEVENT.DelayEvent();
            delayEvent.delayTime = delayTime;
            delayEvent.function = function;
            delayEvent.param = param;
            delayEvent.point = point;
            delayEventList.Add(delayEvent);
        }

        /// <summary>
        /// Drops every pending delayed event by swapping in a new list; Reset calls this so old
        /// commands cannot fire on a new stage.
        /// </summary>
        private void ClearDelayEvent()
        {
            delayEventList = new List<RogueLib.MAP.DELAYEVENT.DelayEvent>();
        }

        #endregion

        #region EventCommand

        /// <summary>
        /// Plays one-shot animations at offsets from the event cell. param[0] is a comma list of
        /// x,y offset pairs and param[1] is the cell. Example: "0,0,1,0" at (10,5) animates (10,5)
        /// and (11,5). Every token must parse as an integer, since Int32.Parse throws on anything
        /// else.
        /// </summary>
        public void EventCommandAnimation(object[] param)
        {
            var animation = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            // Tokens must come in complete pairs; the loop reads two per step.
            var commandParams = Array.ConvertAll<string, int>(animation.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];
                MapChipManager.Instance.DrawOneshotAnimation2(x, y);
            }
        }

        /// <summary>
        /// Sets the base chip layer on cells given as dx,dy,chip triples relative to the event
        /// cell, in both the renderer and mapArray. Example: "1,0,1005" at (10,5) puts chip 5 on
        /// (11,5), while "1,0,3" puts whatever entry 3 of mapchipNoData holds. Only visuals change;
        /// floor type and move masks stay as they were.
        /// </summary>
        public void EventCommandChangeBase(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 3)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                int mapchipNo = commandParams[i + 2];
                if (mapchipNo > 1000)
                {
                    //直接値が指定されている場合
                    mapchipNo -= 1000;
                }
                else
                {
                    //専用マップチップテーブルから当該マップチップを探す
                    mapchipNo = mapchipNoData.mapChipNoDataList[mapchipNo];
                }
                MapChipManager.Instance.ChangeMapchipBase(x, y, mapchipNo);
                mapArray[x, y].baseMapChipId = mapchipNo;
            }
        }

        /// <summary>
        /// Same triple format and chip rule as EventCommandChangeBase, applied to the back layer
        /// and backMapChipId.
        /// </summary>
        public void EventCommandChangeBack(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 3)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                int mapchipNo = commandParams[i + 2];
                if (mapchipNo > 1000)
                {
                    //直接値が指定されている場合
                    mapchipNo -= 1000;
                }
                else
                {
                    //専用マップチップテーブルから当該マップチップを探す
                    mapchipNo = mapchipNoData.mapChipNoDataList[mapchipNo];
                }
                MapChipManager.Instance.ChangeMapchipBack(x, y, mapchipNo);
                mapArray[x, y].backMapChipId = mapchipNo;
            }
        }

        /// <summary>
        /// Same triple format and chip rule as EventCommandChangeBase, applied to the back-front
        /// layer and backFrontMapChipId.
        /// </summary>
        public void EventCommandChangeBackFront(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 3)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                int mapchipNo = commandParams[i + 2];
                if (mapchipNo > 1000)
                {
                    //直接値が指定されている場合
                    mapchipNo -= 1000;
                }
                else
                {
                    //専用マップチップテーブルから当該マップチップを探す
                    mapchipNo = mapchipNoData.mapChipNoDataList[mapchipNo];
                }
                MapChipManager.Instance.ChangeMapchipBackFront(x, y, mapchipNo);
                mapArray[x, y].backFrontMapChipId = mapchipNo;
            }
        }

        /// <summary>
        /// Same triple format and chip rule as EventCommandChangeBase, applied to the front layer
        /// and frontMapChipId.
        /// </summary>
        public void EventCommandChangeFront(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });

            for (int i = 0; i < commandParams.Length; i += 3)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                int mapchipNo = commandParams[i + 2];
                if (mapchipNo > 1000)
                {
                    //直接値が指定されている場合
                    mapchipNo -= 1000;
                }
                else
                {
                    //専用マップチップテーブルから当該マップチップを探す
                    mapchipNo = mapchipNoData.mapChipNoDataList[mapchipNo];
                }
                MapChipManager.Instance.ChangeMapchipFront(x, y, mapchipNo);
                mapArray[x, y].frontMapChipId = mapchipNo;
            }
        }


        /// <summary>
        /// Removes the base chip at each dx,dy pair relative to the event cell and stores 0 for it.
        /// Only the picture changes; walkability is governed by floorBit, which is untouched.
        /// </summary>
        public void EventCommandEraseBase(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                MapChipManager.Instance.RemoveMapchipBase(x, y);
                mapArray[x, y].baseMapChipId = 0;
            }
        }

        /// <summary>
        /// Removes the back chip at each dx,dy pair relative to the event cell and stores 0 in
        /// backMapChipId.
        /// </summary>
        public void EventCommandEraseBack(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                MapChipManager.Instance.RemoveMapchipBack(x, y);
                mapArray[x, y].backMapChipId = 0;
            }
        }

        /// <summary>
        /// Removes the back-front chip at each dx,dy pair relative to the event cell and stores 0
        /// in backFrontMapChipId.
        /// </summary>
        public void EventCommandEraseBackFront(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];

                MapChipManager.Instance.RemoveMapchipBackFront(x, y);
                mapArray[x, y].backFrontMapChipId = 0;
            }
        }

        /// <summary>
        /// Removes the front chip at each dx,dy pair relative to the event cell and stores 0 in
        /// frontMapChipId.
        /// </summary>
        public void EventCommandEraseFront(object[] param)
        {
            var changeMapchip = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(changeMapchip.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];
                MapChipManager.Instance.RemoveMapchipFront(x, y);
                mapArray[x, y].frontMapChipId = 0;
            }
        }

        //mapArrayのeventCommandに関連するイベントコマンド外し
        public void EventCommandEraseEvent(object[] param)
        {
            // Clears the event command of each cell given as dx,dy pairs relative to the event
            // cell, so stepping on those cells no longer runs anything. Example: "0,1" at (4,4)
            // disarms (4,5).
            var eventTarget = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = Array.ConvertAll<string, int>(eventTarget.Split(','), value => { return Int32.Parse(value); });
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                //targetXとtargetYは外側で調整してくれる
                int x = px + commandParams[i + 0];
                int y = py + commandParams[i + 1];
                mapArray[x, y].eventCommand = string.Empty;
            }
        }

        //mapArray[].eventCommandを消去する
        public void EventCommandClear(object[] param)
        {
            // Tokens come in groups of three: condition, dx, dy. A cell's event is cleared only
            // when its condition holds under CommandExecuteBoolean. Example: "flag==1,2,0" at
            // (10,5) clears (12,5) while the variable flag is 1, and "true,0,0" clears the event
            // cell itself.
            var eventTarget = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var commandParams = eventTarget.Trim().Split(',');
            for (int i = 0; i < commandParams.Length; i += 3)
            {
                if (CommandExecuteBoolean(commandParams[i]))
                {
                    mapArray[Int32.Parse(commandParams[i + 1]) + px, Int32.Parse(commandParams[i + 2]) + py].eventCommand = string.Empty;
                }
            }
        }

        public void EventCommandFloorTypeEvent(object[] param)
        {
            // Rewrites the floor type of cells given as dx,dy,typeName triples relative to the
            // event cell, with the type name lowercased before lookup. Each changed cell then has
            // its walk flag, door membership, any enemy standing on it, the minimap and its local
            // move masks updated; after the loop WriteMoveDataEx runs once and the player is
            // flagged to reroute, because earlier paths may cross cells that changed.
            EnemyManager enemyMgr = EnemyManager.Instance;

            var commandParam = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var array = commandParam.Split(',');
            for (int i = 0; i < array.Length; i += 3)
            {
                int x = px + int.Parse(array[i + 0]);
                int y = py + int.Parse(array[i + 1]);
                FLOOR.TYPE fType = RogueLib.FLOOR.Floor.GetType(array[i + 2].ToLower());

                // A cell already of the requested type is skipped entirely, including its mask
                // update.
                if (mapArray[x, y].floorBit == (byte)fType)
                {
                    continue;
                }
                mapArray[x, y].floorBit = (byte)fType;
                // Plain floor becomes walkable; room number and door flag are left as they were.
                if (fType == FLOOR.TYPE.FLOOR)
                {
                    mapArray[x, y].isWalkBit = (byte)1;
                }
                else if (fType == FLOOR.TYPE.DOOR)
                {
                    // A door is stored with floor bit 1 and reported to the minimap as FLOOR. It
                    // joins the room of any orthogonal neighbour that is inside a room and is not
                    // itself a door, and gets the door and plus-turn flags. If several neighbours
                    // qualify, the last one in vec4 order decides the room number.
                    mapArray[x, y].floorBit = (byte)1;
                    fType = FLOOR.TYPE.FLOOR;
                    mapArray[x, y].isWalkBit = (byte)1;
                    mapArray[x, y].isDoorBit = (byte)0;
                    for (var num = 0; num < 4; num++)
                    {
                        int px2 = x + DirectionHelper.vec4[num, 0];
                        int py2 = y + DirectionHelper.vec4[num, 1];
                        if (mapArray[px2, py2].roomNo != 0 && mapArray[px2, py2].isDoorBit == (byte)0)
                        {
                            mapArray[x, y].roomNo = mapArray[px2, py2].roomNo;
                            mapArray[x, y].isDoorBit = (byte)1;
                            mapArray[x, y].isPlusTurnBit = (byte)1;
                        }
                    }
                }
                else if (fType != FLOOR.TYPE.FLOOR)
                {
                    // Any other type blocks walking. An enemy on the cell makes itself leave with
                    // a forced-teleport skill, except a flying enemy when the new type is WATER,
                    // which stays where it is.
                    mapArray[x, y].isWalkBit = (byte)0;
                    if (mapArray[x, y].enemyNo != 0)
                    {
                        bool flag3 = true;
                        //飛行できる敵は水に落下しない
                        if (fType == FLOOR.TYPE.WATER &&
                            enemyMgr.enemyClasses[mapArray[x, y].enemyNo].WalkFlyType == WALKFLY.FLY)
                        {
                            flag3 = false;
                        }
                        if (flag3)
                        {
                            enemyMgr.enemyClasses[mapArray[x, y].enemyNo].UseSkill("{\"scope\":\"self\", \"range\":1, \"special\":{\"type\":\"forced_event_teleport\"}}", null, EnemyClass.EnchantType.NONE);
                        }
                    }
                }
                // The minimap is told the final type, and the masks of the 3x3 block around the
                // cell are recomputed at once so the next cell in the list sees them.
                MiniMapManager.Instance.UpdateFloor(x, y, (byte)fType);
                WriteMoveData(x, y);
            }
            WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        public void EventCommandDamagefloor(object[] param)
        {
            // param[0] is JSON with "json" (the damage command, where '@' stands for '"' so it can
            // sit inside another JSON string), "pos" (dx,dy pairs relative to the event cell) and
            // optional "refresh". Every listed cell gets the damage command and a minimap redraw;
            // with refresh set in the game scene, the player's current cell is checked at once, so
            // a player already standing there is affected without moving.
            var eventTarget = (string)param[0];
            JToken damageFloorObj = JsonUtil.Deserialize<JToken>(eventTarget);
            eventTarget = damageFloorObj.GetOrDefault<string>("json", string.Empty).Replace('@', '"');
            var commandParams = damageFloorObj.GetOrDefault<string>("pos", string.Empty).Split(',');
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;
            for (int i = 0; i < commandParams.Length; i += 2)
            {
                int x = px + Int32.Parse(commandParams[i + 0]);
                int y = py + Int32.Parse(commandParams[i + 1]);
                mapArray[x, y].damageCommand = eventTarget;
                MiniMapManager.Instance.UpdateFloor(x, y, mapArray[x, y].floorBit);
            }
            if (DfangUtil.GetSceneName() == "03_Game" &&
                damageFloorObj.GetOrDefault<bool>("refresh", false))
            {
                RogueEngine.Instance.playerManager.CheckUnderfootForDamageFloor();
            }
        }

        public void EventCommandTeleport(string cmdvalue)
        {
            // Sets whether teleport is allowed on this stage. "true" or "false" are accepted in
            // any case; any other text leaves the flag unchanged.
            if (cmdvalue.ToLower() == "true")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = true;
            }
            else if (cmdvalue.ToLower() == "false")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = false;
            }
        }

        public void EventCommandBgm(string bgmName)
        {
            // "default" switches back to the stage's own BGM and clears the track remembered for
            // continuing; any other name is played and remembered in bgmAfterContinue, so it is
            // the one used after a continue.
            if (bgmName == "default")
            {
                bgmName = (string)StageData.BgmName;
                RogueEngine.Instance.SystemData.bgmAfterContinue = string.Empty;
            }
            else
            {
                RogueEngine.Instance.SystemData.bgmAfterContinue = bgmName;
            }
            Helper.AddBGM(bgmName);
        }

        public void EventCommandSound(string soundName)
        {
            Helper.AddSE(soundName);
        }

        public void EventCommandMessage(string messageId)
        {
            Helper.Add(messageId);
        }

        public void EventCommandTextMessage(string message)
        {
            // Shows the text itself instead of looking up a message id, through a PLAINTEXT
            // command.
            Helper.Add(new DATA(ACTION.PLAINTEXT) { messageId = message });
        }

        public void EventCommandFairy(string message)
        {
            // Queues system command S10 with the text as parameter "0" of a JSON object built by
            // concatenation.
            Helper.Add(ACTION.SYSTEM, "S10", @"{""0"":""" + message + @"""}");
        }

        public void EventCommandMovie(string fileName)
        {
            // Queues system command S17 with the file name and skip set to false.
            Helper.Add(ACTION.SYSTEM, "S17", @"{""fileName"":""" + fileName + @""",""skip"":false}");
        }

        public void EventCommandMapChipAnimationSpeed(string speed)
        {
            float speedF;
            // Parsed with the invariant culture, so "0.5" is read the same in any locale. A value
            // of zero or more sets the map chip animation time scale; a negative or unparseable
            // value, such as "-1" or "fast", resets it.
            if (float.TryParse(speed, NumberStyles.Float, CultureInfo.InvariantCulture, out speedF))
            {
                if (speedF >= 0)
                {
                    Singleton<GameManagerParam>.Instance.ChangeSpeed("TimeScale.MapChipAnimation", speedF);
                    return;
                }
            }
            Singleton<GameManagerParam>.Instance.ResetSpeed("TimeScale.MapChipAnimation");
        }

        public void EventCommandDriverParam(object[] param)
        {
            // param[0] is JSON with '@' in place of '"'. Only target "enemy", which is also the
            // default, does anything. The targets are the single enemy whose master id is enemyId
            // when that key is nonzero, otherwise the cells a SpecialScope built from the same
            // JSON finds around the event cell while facing north. The "add" and then the "remove"
            // driver parameter text is applied to every living enemy on those cells.
            var eventTarget = (string)param[0];
            eventTarget = eventTarget.Replace('@', '"');
            JToken eventJson = JsonUtil.Deserialize<JToken>(eventTarget);
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;
            if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
            {
                Debug.Log("Event DriverParam:" + eventTarget);
            }
            //pvp用.追加設定入り.
            bool update = eventJson.GetOrDefault<bool>("updateStatus", false);

            if ("enemy" == eventJson.GetOrDefault<string>("target", "enemy"))
            {
                List<POINT> scopeTargets = new List<POINT>();
                if (eventJson.GetOrDefault<int>("enemyId", 0) != 0)
                {
                    //enemyTarget
                    int eno = EnemyManager.Instance.FindEnemyNo(eventJson.GetOrDefault<int>("enemyId", 0));
                    // An enemyId that matches no enemy leaves the target list empty, so nothing is
                    // changed.
                    if (eno != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[eno];
                        scopeTargets.Add(new POINT(enemy.position));
                    }
                }
                else
                {
                    SpecialScope targetScope = new SpecialScope(MapManager.Instance, eventJson, SpecialScope.TargetType.ENEMY, null, AttackType.SKILL);
                    scopeTargets = targetScope.FindTargets(new POINT(px, py), DIRECTION.NORTH, 0xFF);
                }
                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                {
                    Debug.Log("Event DriverParam Target数:" + scopeTargets.Count);
                }
                if (eventJson.GetOrDefault<string>("add", string.Empty) != string.Empty)
                {
                    string driverParam = eventJson.GetOrDefault<string>("add", string.Empty);
                    foreach (POINT pos in scopeTargets)
                    {
                        // Cells without an enemy, and dead enemies, are skipped.
                        int enemyNo = MapManager.instance.mapArray[pos.x, pos.y].enemyNo;
                        if (enemyNo != 0)
                        {
                            var enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                            if (enemy != null && !enemy.IsDead)
                            {
                                enemy.AddDriverParam(driverParam);
                                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                                {
                                    Debug.Log("Event Add DriverParam:" + enemyNo + " " + driverParam);
                                }
                                // With updateStatus, parameters the enemy now carries are turned
                                // into state at once: INVISIBLE starts continuous invisibility,
                                // ESCAPE sets escape, AWAKE wakes it, and BIND2 and SILENCE2 copy
                                // their counts into the rate counters.
                                if (update)
                                {
                                    if (enemy.IsDriverParam("INVISIBLE"))
                                        enemy.UpdateInvisible(Calculation.ContinuousState);
                                    if (enemy.IsDriverParam("ESCAPE"))
                                        enemy.IsEscapePlayer = true;
                                    if (enemy.IsDriverParam("AWAKE"))
                                        enemy.WakedUp();
                                    if (enemy.IsDriverParam("BIND2"))
                                    {
                                        //BIND2:3,1,enemy
                                        var bindParams = enemy.GetDriverParam("BIND2");
                                        if (0 != bindParams.Count)
                                        {
                                            int dcount;
                                            // The count is the value stored under the BIND2 key; a
                                            // value that is not an integer leaves bind2RateCount
                                            // as it was.
                                            if (int.TryParse(bindParams["BIND2"], out dcount))
                                            {
                                                Configure.Condition("Game.System.DriverParam", () => 
                                                {
                                                    Debug.Log("BIND2:" + dcount); 
                                                });
                                                enemy.bind2RateCount = dcount;
                                            }
                                        }
                                    }
                                    if (enemy.IsDriverParam("SILENCE2"))
                                    {
                                        //SILENCE2:3,1,player
                                        var silenceParams = enemy.GetDriverParam("SILENCE2");
                                        // SILENCE2 takes its count from the SILENCE2 key or from a
                                        // "t" key; when both hold integers, the one enumerated
                                        // last is kept.
                                        foreach (var kv in silenceParams)
                                        {
                                            if (kv.Key == "SILENCE2" || kv.Key == "t")
                                            {
                                                int dcount;
                                                if (int.TryParse(kv.Value, out dcount))
                                                {
                                                    Configure.Condition("Game.System.DriverParam", () => 
                                                    {
                                                        Debug.Log("[DriverParam] SILENCE2 t発動:" + dcount + " enemyNo;" + enemy.enemyNo);
                                                    });
                                                    enemy.silence2RateCount = dcount;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (eventJson.GetOrDefault<string>("remove", string.Empty) != string.Empty)
                {
                    string driverParam = eventJson.GetOrDefault<string>("remove", string.Empty);
                    foreach (POINT pos in scopeTargets)
                    {
                        int enemyNo = MapManager.instance.mapArray[pos.x, pos.y].enemyNo;
                        if (enemyNo != 0)
                        {
                            var enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                            if (enemy != null && !enemy.IsDead)
                            {
                                enemy.RemoveDriverParam(driverParam);
                                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                                {
                                    Debug.Log("Event Remove DriverParam:" + enemyNo + " " + driverParam);
                                }
                                // After a removal, each state whose parameter is no longer present
                                // is switched off: invisibility 0, escape off, bind and silence
                                // counters 0. A parameter still present keeps its state.
                                if (update)
                                {
                                    if (!enemy.IsDriverParam("INVISIBLE"))
                                        enemy.UpdateInvisible(0);
                                    if (!enemy.IsDriverParam("ESCAPE"))
                                        enemy.IsEscapePlayer = false;
                                    if (!enemy.IsDriverParam("BIND2"))
                                        enemy.bind2RateCount = 0;
                                    if (!enemy.IsDriverParam("SILENCE2"))
                                        enemy.silence2RateCount = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void EventCommandEnchantParam(object[] param)
        {
            // param[0] is skill-style JSON with '@' in place of '"'. target "enemy", "both" or
            // "player" decides whom the special may hit; any other or missing target does nothing.
            // Targets come from the special's scope around the player's position and facing,
            // unless enemyId names one enemy, and the special then runs as if the player had cast
            // it.
            var eventTarget = (string)param[0];
            eventTarget = eventTarget.Replace('@', '"');
            JToken eventJson = JsonUtil.Deserialize<JToken>(eventTarget);
            if (Configure.GetBool("Game.DebugMap.Event.EnchantParam", false))
            {
                Debug.Log("Event EnchantParam:" + eventTarget);
            }
            JObject obj = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(eventTarget);
            Special special = null;
            if ("enemy" == eventJson.GetOrDefault<string>("target", string.Empty))
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(obj, MapManager.Instance, SpecialScope.TargetType.ENEMY, null, AttackType.SKILL);
            }
            else if ("both" == eventJson.GetOrDefault<string>("target", string.Empty))
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(obj, MapManager.Instance, SpecialScope.TargetType.BOTH, null, AttackType.SKILL);
            }
            else if ("player" == eventJson.GetOrDefault<string>("target", string.Empty))
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(obj, MapManager.Instance, SpecialScope.TargetType.PLAYER, null, AttackType.SKILL);
            }
            if (special != null)
            {
                List<POINT> scopeTargets = special.Scope.FindTargets(PlayerManager.Instance.playerClass.position,
                                                                    PlayerManager.Instance.playerClass.direction, 0xFF);
                // A nonzero enemyId replaces the scope result; when no such enemy exists the list
                // stays empty and the special runs with no targets.
                if (eventJson.GetOrDefault<int>("enemyId", 0) != 0)
                {
                    //enemyTarget
                    scopeTargets.Clear();
                    int eno = EnemyManager.Instance.FindEnemyNo(eventJson.GetOrDefault<int>("enemyId", 0));
                    if (eno != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[eno];
                        scopeTargets.Add(new POINT(enemy.position));
                    }
                }
                if (Configure.GetBool("Game.DebugMap.Event.EnchantParam", false))
                {
                    Debug.Log("Event EnchantParam Target数:" + scopeTargets.Count);
                }
                special.fromCharacter = PlayerManager.Instance.playerClass;
                special.Execute(PlayerManager.Instance.playerClass.position, scopeTargets,
                    PlayerManager.Instance.playerClass.direction);
            }
        }

        public void EventCommandGoal(object[] param)
        {
            // Puts the goal JSON on the event cell only when the cell has none and announces it
            // with system command S09; an existing goal is kept and nothing is announced. Delayed
            // createGoal triggers arrive here.
            var eventTarget = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;
            if (mapArray[px, py].goalCommand == string.Empty)
            {
                mapArray[px, py].goalCommand = eventTarget;
                Helper.Add(ACTION.SYSTEM, "S09");
            }
        }

        public void EventCommandDirectTeleport(object[] param)
        {
            // Entries come in two shapes, told apart by whether the token after the condition
            // contains ':'. "cond,dx,dy" targets a cell relative to the event cell;
            // "cond,prefix:name" targets the start point when name is "start" (any case),
            // otherwise the first cell whose event has that "name". Each entry whose condition
            // holds shows the T13 trap notice and teleports the player with a direct_teleport
            // skill. Example: "true,2,-1" at (10,10) sends the player to (12,9).
            var cmdvalue = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var cmdParam = cmdvalue.Trim().Split(',');
            for (int i = 0; i < cmdParam.Length; )
            {
                var stageParam = cmdParam[i + 1].Trim().Split(':');
                if (CommandExecuteBoolean(cmdParam[i]))
                {
                    int x, y;
                    if (stageParam.Length < 2)
                    {
                        x = Int32.Parse(cmdParam[i + 1]) + px;
                        y = Int32.Parse(cmdParam[i + 2]) + py;
                    }
                    else
                    {
                        if (stageParam[1].ToLower() == "start")
                        {
                            x = MapManager.Instance.startPoint.x;
                            y = MapManager.Instance.startPoint.y;
                        }
                        else
                        {
                            FindEventCommandName(stageParam[1], out x, out y);
                        }
                    }
                    // A 0 on either axis means no target, which is what FindEventCommandName
                    // reports for an unknown name, so that entry does nothing.
                    if (x != 0 && y != 0)
                    {
                        var master = ExcelDataManager.Instance.getTrapDataFromTrapCode("T13");
                        var helperData = new DATA("P51@", @"{""0"":""""}") { trapExcelId = master.Id };
                        helperData.FromDirection(new POINT(px, py), PlayerManager.Instance.playerClass.direction);
                        Helper.Add(helperData);

                        var tmpSkill = @"{""scope"":""self"", ""range"":1, ""special"":{""type"":""direct_teleport"",""x"":" + x + @",""y"":" + y + @"}}";
                        PlayerManager.Instance.UseSkill(tmpSkill, false, -1);
                    }
                }
                // The stride follows the shape: three tokens for an offset entry, two for a named
                // entry.
                if (stageParam.Length < 2)
                {
                    i += 3;
                }
                else
                {
                    i += 2;
                }
            }
        }

        public void EventCommandCopy(object[] param)
        {
            // Tokens come in groups of four: condition, source, dx, dy. The source is an event
            // type, optionally followed by ":key=value". The first cell whose event has that type
            // is copied, turned into an action, given the override and stored as the event of the
            // target cell. Example: "true,bridge:oneshot=false,1,0" at (10,5) copies the first
            // "bridge" event to (11,5) so it runs on every visit.
            var cmdvalue = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;

            var cmdParam = cmdvalue.Trim().Split(',');
            for (int i = 0; i < cmdParam.Length; i += 4)
            {
                if (CommandExecuteBoolean(cmdParam[i]))
                {
                    var funcParam = cmdParam[i + 1].Trim().Split(':');
                    string findData = funcParam[0];

                    System.Collections.Generic.Dictionary<string, object> eventCommand = FindEventCommandType(findData);
                    if (eventCommand != null)
                    {
                        // Forcing type to action makes the copy run through the action branch when
                        // stepped on, whatever the source was; the search above matched on the
                        // original type.
                        eventCommand["type"] = @"action";
                        if (funcParam.Length > 1)
                        {
                            var addData = funcParam[1].Trim().Split('=');
                            if (eventCommand.ContainsKey(addData[0]))
                            {
                                eventCommand[addData[0]] = addData[1];
                            }
                            else
                            {
                                eventCommand.Add(addData[0], addData[1]);
                            }
                        }

                        // The target cell's previous event is replaced; the source cell keeps its
                        // own event.
                        mapArray[Int32.Parse(cmdParam[i + 2]) + px, Int32.Parse(cmdParam[i + 3]) + py].eventCommand = MiniJSON.Json.Serialize(eventCommand);
                    }
                }
            }
        }

        public void EventCommandSetValue(string cmdvalue)
        {
            // Comma list of name=value assignments into the map variables. A value starting with
            // '#' is stored as the text after it; any other value is evaluated by
            // CommandExecuteCalc and stored as an integer. Example: "count=count+1,label=#open"
            // increases count by one and sets label to "open". Values cannot contain commas, and
            // each entry needs an '=' followed by at least one character.
            var cmdParam = cmdvalue.Trim().Split(',');
            for (int i = 0; i < cmdParam.Length; i++)
            {
                var stringData = cmdParam[i].Trim().Split('=');

                if (stringData[1][0] == '#')
                {
                    SetEventCommandVariable(stringData[0].Trim(), stringData[1].Substring(1));
                }
                else
                {
                    int result = CommandExecuteCalc(stringData[1]);
                    SetEventCommandVariable(stringData[0].Trim(), result);
                }
            }
        }

        public void EventCommandExecute(string cmdvalue)
        {
            // "cond,type": when the condition holds, finds the first cell whose event has that
            // type and runs it as an action at that cell, with isPlayerMoved true so a
            // directteleport in it fires as well. If that command is oneshot, it is cleared from
            // its own cell afterwards.
            var cmdParam = cmdvalue.Trim().Split(',');
            if (CommandExecuteBoolean(cmdParam[0]))
            {
                int x, y;
                System.Collections.Generic.Dictionary<string, object> eventCommand = FindEventCommandType(cmdParam[1], out x, out y);
                if (eventCommand != null)
                {
                    eventCommand["type"] = @"action";
                    var json = MiniJSON.Json.Serialize(eventCommand);
                    bool flag;
                    executeEventCommand(x, y, json, true, out flag);
                }
            }
        }

        public void EventCommandRoomEnemy(object[] param)
        {
            // Works on the room that contains the event cell; outside a room it does nothing.
            // param[0] is colon-separated triples "driverparam...:PARAM:true|false", and triples
            // whose first token does not start with driverparam, in any case, are skipped. Every
            // enemy on the room's mask cells gets the true parameters added and the false ones
            // removed, without the state syncing that EventCommandDriverParam can do.
            var eventTarget = (string)param[0];
            int px = ((POINT)param[1]).x;
            int py = ((POINT)param[1]).y;
            int foundRoomNo = mapArray[px, py].roomNo;
            if (foundRoomNo == 0)
            {
                return;
            }
            List<string> addParameter;
            List<string> removeParameter;
            string[] param1 = eventTarget.Trim().Split(':');
            addParameter = new List<string>();
            removeParameter = new List<string>();
            for (int i = 0; i < param1.Length; i += 3)
            {
                if (!param1[i].ToLower().StartsWith("driverparam"))
                {
                    continue;
                }
                if (param1[i + 2].ToLower() == "true")
                {
                    addParameter.Add(param1[i + 1]);
                }
                else
                {
                    removeParameter.Add(param1[i + 1]);
                }
            }
            var roomMask = roomDict[foundRoomNo].maskPattern;
            foreach (KeyValuePair<int, int> kv in roomMask)
            {
                // Mask keys pack a cell as y * 128 + x; example: key 2565 gives y 20 and x 5.
                py = kv.Key / 128;
                px = kv.Key % 128;
                if (mapArray[px, py].enemyNo == 0)
                {
                    continue;
                }
                EnemyClass enemy = EnemyManager.Instance.enemyClasses[mapArray[px, py].enemyNo];
                for (int i = 0; i < addParameter.Count; i++)
                {
                    enemy.AddDriverParam(addParameter[i]);
                }
                for (int i = 0; i < removeParameter.Count; i++)
                {
                    enemy.RemoveDriverParam(removeParameter[i]);
                }
            }
        }

        public void EventCommandMapBGRefresh(string cmdvalue)
        {
            // Takes the same assignment list as EventCommandSetValue; the background manager's
            // Modification runs only after every assignment is stored, and is skipped when no
            // background manager exists.
            EventCommandSetValue(cmdvalue);
            if (SingletonMonoBehaviour<MapBGManager>.Instance != null)
            {
                SingletonMonoBehaviour<MapBGManager>.Instance.Modification(false);
            }
        }

        public void EventCommandStateSave()
        {
            // Saves the state as it is at this point of the command, so keys processed earlier in
            // the same action, such as setvalue, are included in the save.
            RogueEngine.Instance.StateSave();
        }

        public void EventCommandLuaCommand(object[] param)
        {
            // Runs param[0] as a script on a new script thread with an empty completion callback;
            // the cell in param[1] is not passed on.
            var lua = (string)param[0];
            ScriptMachine.Instance.ExecuteThreadWithString(lua, delegate { return; });
        }

        #endregion

        /// <summary>
        /// Evaluates "left op right" with op one of ==, !=, &gt;, &gt;=, &lt;, &lt;=. Each side is
        /// a single integer literal or variable name, not an expression: "a+1&gt;2" looks up a
        /// variable literally named "a+1". "true" in any case is true; text with no operator,
        /// "false" included, is false, and a lone '=' or '!' is false. Only the first operator
        /// character found counts. Example: with hp at 5, "hp&gt;=3" is true and "hp==3" false.
        /// </summary>
        private bool CommandExecuteBoolean(string cmdvalue)
        {
            if (cmdvalue.ToLower() == "true")
            {
                return true;
            }

            int num1 = 0;
            int num2 = 0;

            int i = 0;

            while (cmdvalue.Length > i)
            {
                char cs = cmdvalue[i];
                i++;
                if (cs == '=')
                {
                    num1 = CommandExecuteStringValue(cmdvalue.Substring(0, i - 1));
                    if (cmdvalue[i] == '=')
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i + 1));
                        return (num1 == num2);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (cs == '>')
                {
                    num1 = CommandExecuteStringValue(cmdvalue.Substring(0, i - 1));
                    if (cmdvalue[i] == '=')
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i + 1));
                        return (num1 >= num2);
                    }
                    else
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i));
                        return (num1 > num2);
                    }
                }
                else if (cs == '<')
                {
                    num1 = CommandExecuteStringValue(cmdvalue.Substring(0, i - 1));
                    if (cmdvalue[i] == '=')
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i + 1));
                        return (num1 <= num2);
                    }
                    else
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i));
                        return (num1 < num2);
                    }
                }
                else if (cs == '!')
                {
                    num1 = CommandExecuteStringValue(cmdvalue.Substring(0, i - 1));
                    if (cmdvalue[i] == '=')
                    {
                        num2 = CommandExecuteStringValue(cmdvalue.Substring(i + 1));
                        return (num1 != num2);
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Evaluates an integer expression with + - * / %, parentheses, literals and variable names
        /// using the shared parser fields, and returns the value left on top of the stack; an empty
        /// expression gives 0. Example: "2*(3+4)" gives 14, because the parenthesised part runs in
        /// a recursive call that leaves 7 on the stack before the pending '*' is applied.
        /// </summary>
        private int CommandExecuteCalc(string cmdvalue)
        {
            commandExecuteCalcStack.Clear();
            commandExecuteCalcString = cmdvalue;
            commandExecuteCalcStringIndex = 0;
            CommandExecuteCalcRef();
            if (commandExecuteCalcStack.Count == 0)
            {
                return 0;
            }
            return commandExecuteCalcStack.Pop();
        }
        private void CommandExecuteCalcRef()
        {
            // '*' and '/' apply as soon as the next operator or the end is reached. '+', '-' and
            // '%' are kept until the next one of them or the end, so they apply from left to
            // right. For example, "2+3*4" works out as 3*4=12, then 2+12=14.
            var reverseStack = new Stack<string>();
            // calcData collects the characters of the current operand, operato holds a pending '*'
            // or '/', and reverseStack holds a pending '+', '-' or '%'. '%' therefore ranks with
            // '+' and '-', below '*' and '/': "10%4*2" computes 4*2=8 first and then 10%8=2.
            string calcData = String.Empty;
            string operato = String.Empty;

            bool isBreakLoop = false;

            while (!isBreakLoop && commandExecuteCalcString.Length > commandExecuteCalcStringIndex)
            {
                string cs = commandExecuteCalcString[commandExecuteCalcStringIndex].ToString();
                commandExecuteCalcStringIndex++;
                // The nested call shares the read position, so on return reading continues after
                // the matching ')', and the inner result sits on the stack just like an operand
                // that was pushed.
                if (cs == "(")
                {
                    CommandExecuteCalcRef();
                }
                else if (cs == ")")
                {
                    isBreakLoop = true;
                }
                else if (cs == "+" || cs == "-" || cs == "%")
                {
                    // An operand is pushed only if characters were collected; after ')' the value
                    // is already on the stack.
                    if (calcData != String.Empty)
                    {
                        commandExecuteCalcStack.Push(CommandExecuteStringValue(calcData));
                    }
                    if (operato != String.Empty)
                    {
                        CommandExecuteCalcOperate(operato);
                    }
                    // Applying every pending lower-rank operator before queuing the new one gives
                    // left-to-right order: "8-3+1" computes 8-3=5 and then 5+1=6.
                    while (0 < reverseStack.Count)
                    {
                        CommandExecuteCalcOperate(reverseStack.Pop());
                    }
                    reverseStack.Push(cs);
                    operato = String.Empty;
                    calcData = String.Empty;
                }
                else if (cs == "*" || cs == "/")
                {
                    if (calcData != String.Empty)
                    {
                        commandExecuteCalcStack.Push(CommandExecuteStringValue(calcData));
                    }
                    if (operato != String.Empty)
                    {
                        CommandExecuteCalcOperate(operato);
                    }
                    operato = cs;
                    calcData = String.Empty;
                }
                else if (cs == " ")
                {
                    // Spaces are skipped, so "a + 1" reads the variable a rather than "a ".
                    continue;
                }
                else
                {
                    calcData += cs;
                }
            }
            // End of text or ')': the last operand is pushed, then the pending '*' or '/', then
            // the pending '+', '-' or '%' are applied.
            if (calcData != String.Empty)
            {
                commandExecuteCalcStack.Push(CommandExecuteStringValue(calcData));
            }
            if (operato != String.Empty)
            {
                CommandExecuteCalcOperate(operato);
            }
            while (0 < reverseStack.Count)
            {
                CommandExecuteCalcOperate(reverseStack.Pop());
            }
        }
        /// <summary>
        /// Pops the right operand first, then the left, and pushes left op right in int arithmetic.
        /// '/' truncates toward zero (7/2 is 3, -7/2 is -3), and a zero divisor for '/' or '%'
        /// throws DivideByZeroException. An unrecognised operator pops both operands and pushes
        /// nothing.
        /// </summary>
        private void CommandExecuteCalcOperate(string operato)
        {
            int num1 = commandExecuteCalcStack.Pop();
            int num2 = commandExecuteCalcStack.Pop();
            if (operato == "+")
            {
                commandExecuteCalcStack.Push(num2 + num1);
            }
            else if (operato == "-")
            {
                commandExecuteCalcStack.Push(num2 - num1);
            }
            else if (operato == "%")
            {
                commandExecuteCalcStack.Push(num2 % num1);
            }
            else if (operato == "*")
            {
                commandExecuteCalcStack.Push(num2 * num1);
            }
            else if (operato == "/")
            {
                commandExecuteCalcStack.Push(num2 / num1);
            }
        }
        /// <summary>
        /// An integer literal after trimming; anything else is taken as a variable name, and a
        /// missing variable reads as 0.
        /// </summary>
        private int CommandExecuteStringValue(string data)
        {
            int ret;
            if (Int32.TryParse(data.Trim(), out ret))
            {
                return ret;
            }
            else
            {
                return GetEventCommandVariable(data);
            }
        }

        /// <summary>
        /// Same search as the overload below, dropping the found position.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> FindEventCommandType(string typeName)
        {
            int foundX;
            int foundY;

            return FindEventCommandType(typeName, out foundX, out foundY);
        }


        /// <summary>
        /// Returns the parsed event of the first cell whose "type" equals typeName, scanning each
        /// row from x 0 before moving to the next y, together with its position; null and (0,0)
        /// when nothing matches. Only x 0 to 37 and y 0 to 59 are scanned, and every non-empty
        /// event string is parsed anew on each call.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> FindEventCommandType(string typeName, out int foundX, out int foundY)
        {
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 38; x++)
                {
                    if (mapArray[x, y].eventCommand != String.Empty)
                    {
                        System.Collections.Generic.Dictionary<string, object> eventCommand = MiniJSON.Json.Deserialize(mapArray[x, y].eventCommand) as System.Collections.Generic.Dictionary<string, object>;
                        if (eventCommand["type"].ToString() == typeName)
                        {
                            foundX = x;
                            foundY = y;
                            return eventCommand;
                        }

                    }
                }
            }
            foundX = 0;
            foundY = 0;
            return null;
        }

        /// <summary>
        /// Same scan as FindEventCommandType, but matches the "name" key; events without a "name"
        /// are passed over.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> FindEventCommandName(string nameName, out int foundX, out int foundY)
        {
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 38; x++)
                {
                    if (mapArray[x, y].eventCommand != String.Empty)
                    {
                        System.Collections.Generic.Dictionary<string, object> eventCommand = MiniJSON.Json.Deserialize(mapArray[x, y].eventCommand) as System.Collections.Generic.Dictionary<string, object>;
                        if (eventCommand.ContainsKey("name"))
                        {
                            if (eventCommand["name"].ToString() == nameName)
                            {
                                foundX = x;
                                foundY = y;
                                return eventCommand;
                            }
                        }
                    }
                }
            }
            foundX = 0;
            foundY = 0;
            return null;
        }


        /// <summary>
        /// Marks the cache stale; the next read rebuilds it from the cells.
        /// </summary>
        private static void InvalidVariableCahce()
        {
            isCacheVariable = false;
        }

        /// <summary>
        /// Rebuilds the cache from cells (0,0) to (3,0): each cell whose event is an object of type
        /// "variable" contributes its other keys, with names trimmed and values as text. Goes
        /// through the static instance, so a manager must have woken and its grid must hold the
        /// current stage.
        /// </summary>
        private static void GenVariableCahce()
        {
            variableCacheData.Clear();
            for (int x = 0; x < 4; x++)
            {
                if (instance.mapArray[x, 0].eventCommand != String.Empty)
                {
                    System.Collections.Generic.Dictionary<string, object> eventCommand = MiniJSON.Json.Deserialize(instance.mapArray[x, 0].eventCommand) as System.Collections.Generic.Dictionary<string, object>;
                    if ((eventCommand != null) && eventCommand["type"].ToString() == "variable")
                    {
                        foreach (string variableName in eventCommand.Keys)
                        {
                            if (variableName.ToString() != "type")
                            {
                                if (!variableCacheData.ContainsKey(eventCommand[variableName].ToString()))
                                    variableCacheData.Add(variableName.Trim(), eventCommand[variableName].ToString());
                            }
                        }
                    }
                }
            }
            isCacheVariable = true;
        }

        /// <summary>
        /// Checks presence only, so it tells a variable holding 0 from an absent one, which
        /// GetEventCommandVariable cannot.
        /// </summary>
        public static bool IsEventCommandVariable(string name)
        {
            if (!isCacheVariable)
            {
                GenVariableCahce();
            }

            if (variableCacheData.ContainsKey(name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a variable as an integer; a missing name gives 0. A value stored as text through
        /// '#' must still be numeric to be read this way, because int.Parse throws on anything
        /// else.
        /// </summary>
        public static int GetEventCommandVariable(string name)
        {
            if (!isCacheVariable)
            {
                GenVariableCahce();
            }

            if (variableCacheData.ContainsKey(name))
            {
                return int.Parse(variableCacheData[name]);
            }
            return 0;
        }

        /// <summary>
        /// Returns the stored text, or "" for a missing variable; numbers stored by SetValue come
        /// back as their digits.
        /// </summary>
        public static string GetEventCommandVariableString(string name)
        {

            if (!isCacheVariable)
            {
                GenVariableCahce();
            }

            if (variableCacheData.ContainsKey(name))
            {
                return variableCacheData[name];
            }
            return "";
        }

        /// <summary>
        /// Writes into the first variable cell among (0,0) to (3,0), replacing or adding the
        /// trimmed key, and re-serializes that cell. With no variable cell yet, the first of those
        /// four cells with an empty event becomes one; when all four hold other events, the value
        /// is not stored anywhere. The cache is invalidated first, so the next read sees the new
        /// value.
        /// </summary>
        public static void SetEventCommandVariable(string name, System.Object value)
        {
            int x;

            InvalidVariableCahce();
            for (x = 0; x < 4; x++)
            {
                if (instance.mapArray[x, 0].eventCommand != String.Empty)
                {
                    System.Collections.Generic.Dictionary<string, object> eventCommand = MiniJSON.Json.Deserialize(instance.mapArray[x, 0].eventCommand) as System.Collections.Generic.Dictionary<string, object>;
                    if (eventCommand["type"].ToString() == "variable")
                    {
                        if (eventCommand.ContainsKey(name.Trim()))
                        {
                            eventCommand[name.Trim()] = value;
                        }
                        else
                        {
                            eventCommand.Add(name.Trim(), value);
                        }
                        instance.mapArray[x, 0].eventCommand = MiniJSON.Json.Serialize(eventCommand);
                        return;
                    }
                }
            }
            for (x = 0; x < 4; x++)
            {
                if (instance.mapArray[x, 0].eventCommand == String.Empty)
                {
                    System.Collections.Generic.Dictionary<string, object> eventCommand = new System.Collections.Generic.Dictionary<string, object>();
                    eventCommand.Add("type", @"variable");
                    eventCommand.Add(name.Trim(), value);
                    instance.mapArray[x, 0].eventCommand = MiniJSON.Json.Serialize(eventCommand);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the variable name + "_col" as hex RRGGBB, with alpha 255, or RRGGBBAA. Example:
        /// "FF8000" gives (255, 128, 0, 255). A pair that does not parse becomes 0, and a missing
        /// variable or any other length gives Color32's default, all channels 0.
        /// </summary>
        public static Color GetEventCommandVariableColor(string name)
        {
            if (!isCacheVariable)
            {
                GenVariableCahce();
            }
            name = name.Trim() + "_col";
            if (variableCacheData.ContainsKey(name))
            {
                string data = variableCacheData[name];
                if (data.Length == 6)
                {
                    string red = data.Substring(0, 2);
                    string green = data.Substring(2, 2);
                    string blue = data.Substring(4, 2);
                    byte r, g, b;
                    Byte.TryParse(red, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out r);
                    Byte.TryParse(green, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out g);
                    Byte.TryParse(blue, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out b);
                    return new Color32(r, g, b, 255);
                }
                else if (data.Length == 8)
                {
                    string red = data.Substring(0, 2);
                    string green = data.Substring(2, 2);
                    string blue = data.Substring(4, 2);
                    string alpha = data.Substring(6, 2);
                    byte r, g, b, a;
                    Byte.TryParse(red, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out r);
                    Byte.TryParse(green, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out g);
                    Byte.TryParse(blue, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out b);
                    Byte.TryParse(alpha, System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out a);
                    return new Color32(r, g, b, a);
                }
            }
            return new Color32();
        }

        /// <summary>
        /// Stores the hex text under name + "_col" in the form GetEventCommandVariableColor reads;
        /// the text is not checked here.
        /// </summary>
        public static void SetEventCommandVariableColor(string name, string rgba)
        {
            SetEventCommandVariable(name.Trim() + "_col", rgba);
        }

        /// <summary>
        /// Reads name + "_vec2" as "x:y". A part that does not parse becomes 0 and a missing
        /// variable gives Vector2.zero. Example: "1.5:-2" gives (1.5, -2). The stored text needs a
        /// ':', since the second part is read by index.
        /// </summary>
        public static Vector2 GetEventCommandVariableVector2(string name)
        {
            if (!isCacheVariable)
            {
                GenVariableCahce();
            }
            name = name.Trim() + "_vec2";
            if (variableCacheData.ContainsKey(name))
            {
                var data = variableCacheData[name].Split(':');

                float x=0, y=0;
                float.TryParse(data[0], out x);
                float.TryParse(data[1], out y);
                return new Vector2(x, y);
            }
            return Vector2.zero;
        }

        /// <summary>
        /// Writes "fx:fy" formatted with the current culture, the same culture the reader's
        /// float.TryParse uses.
        /// </summary>
        public static void SetEventCommandVariableVector2(string name, float fx, float fy)
        {
            SetEventCommandVariable(name.Trim() + "_vec2", string.Format("{0}:{1}", fx, fy));
        }

        /// <summary>
        /// True for a cell inside the map that holds any goal JSON.
        /// </summary>
        public bool IsGoalCommand(POINT point)
        {
            if (!point.InMapArray())
            {
                return false;
            }
            if (mapArray[point.x, point.y].goalCommand != String.Empty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts on the goal JSON under the player. Each known type stops dashing, records the next
        /// stage through SetNextStageId and queues a notification: stairs and magicgate (A01 or
        /// A13, only for a stageId of 0 or more), goal (A01), pitfall (A02 with a sound) and item
        /// (A01, next stage 0). All but item mark the player as waiting and switch to EVENT_WAIT;
        /// item switches to ENEMY_MOVE. underfootFLag adds {"underfoot":true} to every notification
        /// except pitfall's. Returns true when a goal was acted on.
        /// </summary>
        public bool ExecuteGoalCommandForPlayerPosition(bool underfootFLag = false)
        {
            PlayerManager pm = PlayerManager.Instance;
            RogueEngine engine = RogueEngine.Instance;
            string param = mapArray[pm.playerClass.position.x, pm.playerClass.position.y].goalCommand;
            if (param != String.Empty)
            {
                System.Collections.Generic.Dictionary<string, object> json = MiniJSON.Json.Deserialize(param) as System.Collections.Generic.Dictionary<string, object>;
                string type = (string)json["type"];
                if (type == "stairs" || type == "magicgate")
                {
                    // An integer stored in a JSON number comes back boxed as long, so it must be
                    // unboxed as long before narrowing to int. A negative stageId on stairs or
                    // magicgate leaves the goal unused and the method returns false.
                    int stageId = (int)((long)json["stageId"]);
                    if (0 <= stageId)
                    {
                        pm.StopDashMode();
                        SetNextStageId(stageId);
                        var helperData = new DATA(ACTION.NOTIFICATION);
                        helperData.messageId = type == "stairs" ? "A01" : "A13";
                        helperData.FromDirection(pm.playerClass.position, pm.playerClass.direction);
                        if (underfootFLag)
                        {
                            helperData.dataYml = "{\"underfoot\":true}";
                        }
                        Helper.Add(helperData);
                        pm.isEventWaltFlag = true;
                        engine.phase = PHASE.EVENT_WAIT;
                        return true;
                    }
                }
                else if (type == "item")
                {
                    pm.StopDashMode();
                    SetNextStageId(0);
                    var helperData = new DATA(ACTION.NOTIFICATION, "A01");
                    helperData.FromDirection(pm.playerClass.position, pm.playerClass.direction);
                    if (underfootFLag)
                    {
                        helperData.dataYml = "{\"underfoot\":true}";
                    }
                    Helper.Add(helperData);
                    engine.phase = PHASE.ENEMY_MOVE;
                    return true;
                }
                else if (type == "goal")
                {
                    pm.StopDashMode();
                    int stageId = (int)((long)json["stageId"]);
                    SetNextStageId(stageId);
                    var helperData = new DATA(ACTION.NOTIFICATION, "A01");
                    helperData.FromDirection(pm.playerClass.position, pm.playerClass.direction);
                    if (underfootFLag)
                    {
                        helperData.dataYml = "{\"underfoot\":true}";
                    }
                    Helper.Add(helperData);
                    pm.isEventWaltFlag = true;
                    engine.phase = PHASE.EVENT_WAIT;
                    return true;
                }
                else if (type == "pitfall")
                {
                    pm.StopDashMode();
                    int stageId = (int)((long)json["stageId"]);
                    SetNextStageId(stageId);
                    Helper.AddSE("trapPitfall");
                    var helperData = new DATA(ACTION.NOTIFICATION, "A02");
                    helperData.FromDirection(pm.playerClass.position, pm.playerClass.direction);
                    Helper.Add(helperData);
                    pm.isEventWaltFlag = true;
                    engine.phase = PHASE.EVENT_WAIT;
                    return true;
                }
                else if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("unknown goalCommand : " + param);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the event on the player's cell, if any. With isPlayerMoved false, a directteleport
        /// key in it is skipped; the boss-room flag it reports is discarded.
        /// </summary>
        public void ExecuteEventCommandForPlayerPosition(bool isPlayerMoved = true)
        {
            PlayerManager pm = PlayerManager.Instance;
            string param = mapArray[pm.playerClass.position.x, pm.playerClass.position.y].eventCommand;
            if (param != String.Empty)
            {
                bool executeMonsterHouseEvent;
                executeEventCommand(pm.playerClass.position.x, pm.playerClass.position.y, param, isPlayerMoved, out executeMonsterHouseEvent);
            }
        }

        /// <summary>
        /// Runs whatever event the cell holds at this moment as if the player had just moved there.
        /// </summary>
        private void executeEventCommand(int targetX, int targetY, out bool executeMonsterHouseEvent)
        {
            string param = mapArray[targetX, targetY].eventCommand;
            executeEventCommand(targetX, targetY, param, true, out executeMonsterHouseEvent);
        }

        /// <summary>
        /// Runs one event command JSON for the cell (targetX, targetY). type "message" shows text
        /// and then disarms every copy of itself; type "action" runs each recognised key in a fixed
        /// order, each one at once or queued when a matching key ending in "Delay" gives seconds.
        /// An optional isVariable condition chooses between the normal keys and a smaller set
        /// prefixed False_. executeMonsterHouseEvent comes back true only for an action with
        /// roomtype "boss"; other types do nothing.
        /// </summary>
        private void executeEventCommand(int targetX, int targetY,
                                        string commandJson, bool isPlayerMoved, out bool executeMonsterHouseEvent)
        {
            executeMonsterHouseEvent = false;
            if (commandJson != String.Empty)
            {
                System.Collections.Generic.Dictionary<string, object> json = MiniJSON.Json.Deserialize(commandJson) as System.Collections.Generic.Dictionary<string, object>;
                // Delays and parameters are read with a (string) cast, so they must be JSON
                // strings, such as "idDelay":"0.5"; a bare JSON number fails the cast. Delays are
                // parsed with the invariant culture.
                string type = (string)json["type"];
                if (type == "message")
                {
                    var isVariable = true;
                    if (json.ContainsKey("isVariable"))
                    {
                        // isVariable holds a CommandExecuteBoolean condition; without the key the
                        // normal branch runs.
                        isVariable = CommandExecuteBoolean(json["isVariable"].ToString());
                    }
                    if (isVariable)
                    {
                        if (json.ContainsKey("id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("idDelay"))
                            {
                                AddDelayEvent("EventCommandMessage", Single.Parse((string)json["idDelay"], CultureInfo.InvariantCulture), (string)json["id"]);
                            }
                            else
                            {
                                EventCommandMessage((string)json["id"]);
                            }
                        }
                        if (json.ContainsKey("message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("messageDelay"))
                            {
                                AddDelayEvent("EventCommandTextMessage", Single.Parse((string)json["messageDelay"], CultureInfo.InvariantCulture), (string)json["message"]);
                            }
                            else
                            {
                                EventCommandTextMessage((string)json["message"]);
                            }
                        }
                        if (json.ContainsKey("fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("fairyDelay"))
                            {
                                AddDelayEvent("EventCommandFairy", Single.Parse((string)json["fairyDelay"], CultureInfo.InvariantCulture), (string)json["fairy"]);
                            }
                            else
                            {
                                EventCommandFairy((string)json["fairy"]);
                            }
                        }
                        if (json.ContainsKey("movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("movieDelay"))
                            {
                                AddDelayEvent("EventCommandMovie", Single.Parse((string)json["movieDelay"], CultureInfo.InvariantCulture), (string)json["movie"]);
                            }
                            else
                            {
                                EventCommandMovie((string)json["movie"]);
                            }
                        }
                        if (json.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (json.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                AddDelayEvent("EventCommandMapChipAnimationSpeed", Single.Parse((string)json["mapChipAnimationSpeedDelay"], CultureInfo.InvariantCulture), (string)json["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                EventCommandMapChipAnimationSpeed((string)json["mapChipAnimationSpeed"]);
                            }
                        }

                        // A message is shown once: every cell in the content area holding exactly
                        // this JSON text is cleared, so copies placed on several cells all stop
                        // together. The False_ branch below clears nothing, so it shows again on
                        // each visit.
                        for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                        {
                            for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                            {
                                if (mapArray[x, y].eventCommand == commandJson)
                                {
                                    mapArray[x, y].eventCommand = String.Empty;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (json.ContainsKey("False_id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_idDelay"))
                            {
                                AddDelayEvent("EventCommandMessage", Single.Parse((string)json["False_idDelay"], CultureInfo.InvariantCulture), (string)json["False_id"]);
                            }
                            else
                            {
                                EventCommandMessage((string)json["False_id"]);
                            }
                        }
                        if (json.ContainsKey("False_message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_messageDelay"))
                            {
                                AddDelayEvent("EventCommandTextMessage", Single.Parse((string)json["False_messageDelay"], CultureInfo.InvariantCulture), (string)json["False_message"]);
                            }
                            else
                            {
                                EventCommandTextMessage((string)json["False_message"]);
                            }
                        }
                        if (json.ContainsKey("False_fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_fairyDelay"))
                            {
                                AddDelayEvent("EventCommandFairy", Single.Parse((string)json["False_fairyDelay"], CultureInfo.InvariantCulture), (string)json["False_fairy"]);
                            }
                            else
                            {
                                EventCommandFairy((string)json["False_fairy"]);
                            }
                        }
                        if (json.ContainsKey("False_movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_movieDelay"))
                            {
                                AddDelayEvent("EventCommandMovie", Single.Parse((string)json["False_movieDelay"], CultureInfo.InvariantCulture), (string)json["False_movie"]);
                            }
                            else
                            {
                                EventCommandMovie((string)json["False_movie"]);
                            }
                        }
                        // The animation speed key is applied whichever way the condition went.
                        if (json.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (json.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                AddDelayEvent("EventCommandMapChipAnimationSpeed", Single.Parse((string)json["mapChipAnimationSpeedDelay"], CultureInfo.InvariantCulture), (string)json["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                EventCommandMapChipAnimationSpeed((string)json["mapChipAnimationSpeed"]);
                            }
                        }
                    }
                }
                else if (type == "action")
                {
                    var isVariable = true;
                    if (json.ContainsKey("isVariable"))
                    {
                        isVariable = CommandExecuteBoolean(json["isVariable"].ToString());
                    }
                    if (isVariable)
                    {
                        if (json.ContainsKey("stop"))
                        {
                            string stop = (string)json["stop"];
                            if (stop.ToLower() == "true")
                            {
                                PlayerManager.Instance.StopDashMode();
                            }
                        }

                        // oneshot defaults to true; only "false", in any case, keeps the command
                        // on the cell after it runs.
                        bool isOneshot = true;
                        if (json.ContainsKey("oneshot"))
                        {
                            string oneshot = (string)json["oneshot"];
                            if (oneshot.ToLower() == "false")
                            {
                                isOneshot = false;
                            }
                        }
                        // The keys below run in this fixed order, so later keys see what earlier
                        // ones did: for example setvalue runs before stateSave and execute, and
                        // the cell is cleared only after execute and clear have run.
                        if (json.ContainsKey("lua"))
                        {
                            if (json.ContainsKey("luaDelay"))
                            {
                                AddDelayEvent("EventCommandLuaCommand", Single.Parse((string)json["luaDelay"], CultureInfo.InvariantCulture), (string)json["lua"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandLuaCommand(new object[] { (string)json["lua"], new POINT(targetX, targetY) });
                            }
                        }
                        // directteleport fires only when the player actually arrived on the cell.
                        if (isPlayerMoved && json.ContainsKey("directteleport"))
                        {
                            if (json.ContainsKey("directteleportDelay"))
                            {
                                AddDelayEvent("EventCommandDirectTeleport", Single.Parse((string)json["directteleportDelay"], CultureInfo.InvariantCulture), (string)json["directteleport"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandDirectTeleport(new object[] { (string)json["directteleport"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("teleport"))
                        {
                            if (json.ContainsKey("teleportDelay"))
                            {
                                AddDelayEvent("EventCommandTeleport", Single.Parse((string)json["teleportDelay"], CultureInfo.InvariantCulture), (string)json["teleport"]);
                            }
                            else
                            {
                                EventCommandTeleport((string)json["teleport"]);
                            }
                        }
                        if (json.ContainsKey("animation"))
                        {
                            if (json.ContainsKey("animationDelay"))
                            {
                                AddDelayEvent("EventCommandAnimation", Single.Parse((string)json["animationDelay"], CultureInfo.InvariantCulture), (string)json["animation"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandAnimation(new object[] { (string)json["animation"], new POINT(targetX, targetY) });
                            }
                        }
                        // Cell-based keys get the event cell, so their dx,dy offsets are relative
                        // to it, including when they are delayed.
                        if (json.ContainsKey("changebase"))
                        {
                            if (json.ContainsKey("changebaseDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBase", Single.Parse((string)json["changebaseDelay"], CultureInfo.InvariantCulture), (string)json["changebase"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandChangeBase(new object[] { (string)json["changebase"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("changeback"))
                        {
                            if (json.ContainsKey("changebackDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBack", Single.Parse((string)json["changebackDelay"], CultureInfo.InvariantCulture), (string)json["changeback"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandChangeBack(new object[] { (string)json["changeback"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("changebackfront"))
                        {
                            if (json.ContainsKey("changebackfrontDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBackFront", Single.Parse((string)json["changebackfrontDelay"], CultureInfo.InvariantCulture), (string)json["changebackfront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandChangeBackFront(new object[] { (string)json["changebackfront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("changefront"))
                        {
                            if (json.ContainsKey("changefrontDelay"))
                            {
                                AddDelayEvent("EventCommandChangeFront", Single.Parse((string)json["changefrontDelay"], CultureInfo.InvariantCulture), (string)json["changefront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandChangeFront(new object[] { (string)json["changefront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("erasebase"))
                        {
                            if (json.ContainsKey("erasebaseDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBase", Single.Parse((string)json["erasebaseDelay"], CultureInfo.InvariantCulture), (string)json["erasebase"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEraseBase(new object[] { (string)json["erasebase"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("eraseback"))
                        {
                            if (json.ContainsKey("erasebackDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBack", Single.Parse((string)json["erasebackDelay"], CultureInfo.InvariantCulture), (string)json["eraseback"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEraseBack(new object[] { (string)json["eraseback"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("erasebackfront"))
                        {
                            if (json.ContainsKey("erasebackfrontDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBackFront", Single.Parse((string)json["erasebackfrontDelay"], CultureInfo.InvariantCulture), (string)json["erasebackfront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEraseBackFront(new object[] { (string)json["erasebackfront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("erasefront"))
                        {
                            if (json.ContainsKey("erasefrontDelay"))
                            {
                                AddDelayEvent("EventCommandEraseFront", Single.Parse((string)json["erasefrontDelay"], CultureInfo.InvariantCulture), (string)json["erasefront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEraseFront(new object[] { (string)json["erasefront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("eraseevent"))
                        {
                            if (json.ContainsKey("eraseeventDelay"))
                            {
                                AddDelayEvent("EventCommandEraseEvent", Single.Parse((string)json["eraseeventDelay"], CultureInfo.InvariantCulture), (string)json["eraseevent"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEraseEvent(new object[] { (string)json["eraseevent"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("floortype"))
                        {
                            if (json.ContainsKey("floortypeDelay"))
                            {
                                AddDelayEvent("EventCommandFloorTypeEvent", Single.Parse((string)json["floortypeDelay"], CultureInfo.InvariantCulture), (string)json["floortype"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandFloorTypeEvent(new object[] { (string)json["floortype"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("damagefloor"))
                        {
                            if (json.ContainsKey("damagefloorDelay"))
                            {
                                AddDelayEvent("EventCommandDamagefloor", Single.Parse((string)json["damagefloorDelay"], CultureInfo.InvariantCulture), (string)json["damagefloor"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandDamagefloor(new object[] { (string)json["damagefloor"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("bgm"))
                        {
                            if (json.ContainsKey("bgmDelay"))
                            {
                                AddDelayEvent("EventCommandBgm", Single.Parse((string)json["bgmDelay"], CultureInfo.InvariantCulture), (string)json["bgm"]);
                            }
                            else
                            {
                                EventCommandBgm((string)json["bgm"]);
                            }
                        }
                        if (json.ContainsKey("sound"))
                        {
                            if (json.ContainsKey("soundDelay"))
                            {
                                AddDelayEvent("EventCommandSound", Single.Parse((string)json["soundDelay"], CultureInfo.InvariantCulture), (string)json["sound"]);
                            }
                            else
                            {
                                EventCommandSound((string)json["sound"]);
                            }
                        }
                        // Message, text, fairy and movie keys stop dash mode at once, even when
                        // the output itself is delayed.
                        if (json.ContainsKey("id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("idDelay"))
                            {
                                AddDelayEvent("EventCommandMessage", Single.Parse((string)json["idDelay"], CultureInfo.InvariantCulture), (string)json["id"]);
                            }
                            else
                            {
                                EventCommandMessage((string)json["id"]);
                            }
                        }
                        if (json.ContainsKey("message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("messageDelay"))
                            {
                                AddDelayEvent("EventCommandTextMessage", Single.Parse((string)json["messageDelay"], CultureInfo.InvariantCulture), (string)json["message"]);
                            }
                            else
                            {
                                EventCommandTextMessage((string)json["message"]);
                            }
                        }
                        if (json.ContainsKey("fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("fairyDelay"))
                            {
                                AddDelayEvent("EventCommandFairy", Single.Parse((string)json["fairyDelay"], CultureInfo.InvariantCulture), (string)json["fairy"]);
                            }
                            else
                            {
                                EventCommandFairy((string)json["fairy"]);
                            }
                        }
                        if (json.ContainsKey("movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("movieDelay"))
                            {
                                AddDelayEvent("EventCommandMovie", Single.Parse((string)json["movieDelay"], CultureInfo.InvariantCulture), (string)json["movie"]);
                            }
                            else
                            {
                                EventCommandMovie((string)json["movie"]);
                            }
                        }
                        if (json.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (json.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                AddDelayEvent("EventCommandMapChipAnimationSpeed", Single.Parse((string)json["mapChipAnimationSpeedDelay"], CultureInfo.InvariantCulture), (string)json["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                EventCommandMapChipAnimationSpeed((string)json["mapChipAnimationSpeed"]);
                            }
                        }
                        if (json.ContainsKey("driverParam"))
                        {
                            if (json.ContainsKey("driverParamDelay"))
                            {
                                AddDelayEvent("EventCommandDriverParam", Single.Parse((string)json["driverParamDelay"], CultureInfo.InvariantCulture), (string)json["driverParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandDriverParam(new object[] { (string)json["driverParam"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("enchantParam"))
                        {
                            if (json.ContainsKey("enchantParamDelay"))
                            {
                                AddDelayEvent("EventCommandEnchantParam", Single.Parse((string)json["enchantParamDelay"], CultureInfo.InvariantCulture), (string)json["enchantParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEnchantParam(new object[] { (string)json["enchantParam"], new POINT(targetX, targetY) });
                            }
                        }
                        // roomtype only reports a boss room to the caller through
                        // executeMonsterHouseEvent; nothing else happens here.
                        if (json.ContainsKey("roomtype"))
                        {
                            string roomtype = (string)json["roomtype"];
                            if (roomtype == "boss")
                            {
                                executeMonsterHouseEvent = true;
                            }
                        }
                        // copy, setvalue, mapBGrefresh, stateSave, execute and clear have no delay
                        // option and always run immediately.
                        if (json.ContainsKey("copy"))
                        {
                            EventCommandCopy(new object[] { (string)json["copy"], new POINT(targetX, targetY) });
                        }
                        if (json.ContainsKey("setvalue"))
                        {
                            EventCommandSetValue((string)json["setvalue"]);
                        }
                        if (json.ContainsKey("mapBGrefresh"))
                        {
                            EventCommandMapBGRefresh((string)json["mapBGrefresh"]);
                        }
                        if (json.ContainsKey("stateSave"))
                        {
                            EventCommandStateSave();
                        }
                        if (json.ContainsKey("execute"))
                        {
                            EventCommandExecute((string)json["execute"]);
                        }
                        if (json.ContainsKey("clear"))
                        {
                            EventCommandClear(new object[] { (string)json["clear"], new POINT(targetX, targetY) });
                        }
                        // Clears only this cell; copies of the same command elsewhere stay armed.
                        if (isOneshot)
                        {
                            mapArray[targetX, targetY].eventCommand = string.Empty;
                        }
                    }
                    else
                    {
                        // Condition failed: only the False_ messages, fairy and movie, the
                        // animation speed, driverParam and enchantParam can run, and the command
                        // stays on the cell.
                        if (json.ContainsKey("False_id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_idDelay"))
                            {
                                AddDelayEvent("EventCommandMessage", Single.Parse((string)json["False_idDelay"], CultureInfo.InvariantCulture), (string)json["False_id"]);
                            }
                            else
                            {
                                EventCommandMessage((string)json["False_id"]);
                            }
                        }
                        if (json.ContainsKey("False_message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_messageDelay"))
                            {
                                AddDelayEvent("EventCommandTextMessage", Single.Parse((string)json["False_messageDelay"], CultureInfo.InvariantCulture), (string)json["False_message"]);
                            }
                            else
                            {
                                EventCommandTextMessage((string)json["False_message"]);
                            }
                        }
                        if (json.ContainsKey("False_fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_fairyDelay"))
                            {
                                AddDelayEvent("EventCommandFairy", Single.Parse((string)json["False_fairyDelay"], CultureInfo.InvariantCulture), (string)json["False_fairy"]);
                            }
                            else
                            {
                                EventCommandFairy((string)json["False_fairy"]);
                            }
                        }
                        if (json.ContainsKey("False_movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (json.ContainsKey("False_movieDelay"))
                            {
                                AddDelayEvent("EventCommandMovie", Single.Parse((string)json["False_movieDelay"], CultureInfo.InvariantCulture), (string)json["False_movie"]);
                            }
                            else
                            {
                                EventCommandMovie((string)json["False_movie"]);
                            }
                        }
                        if (json.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (json.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                AddDelayEvent("EventCommandMapChipAnimationSpeed", Single.Parse((string)json["mapChipAnimationSpeedDelay"], CultureInfo.InvariantCulture), (string)json["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                EventCommandMapChipAnimationSpeed((string)json["mapChipAnimationSpeed"]);
                            }
                        }
                        if (json.ContainsKey("driverParam"))
                        {
                            if (json.ContainsKey("driverParamDelay"))
                            {
                                AddDelayEvent("EventCommandDriverParam", Single.Parse((string)json["driverParamDelay"], CultureInfo.InvariantCulture), (string)json["driverParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandDriverParam(new object[] { (string)json["driverParam"], new POINT(targetX, targetY) });
                            }
                        }
                        if (json.ContainsKey("enchantParam"))
                        {
                            if (json.ContainsKey("enchantParamDelay"))
                            {
                                AddDelayEvent("EventCommandEnchantParam", Single.Parse((string)json["enchantParamDelay"], CultureInfo.InvariantCulture), (string)json["enchantParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandEnchantParam(new object[] { (string)json["enchantParam"], new POINT(targetX, targetY) });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when an enemy with master id targetExcelId dies at (targetX, targetY). Every
        /// active trigger is checked and each one that fires runs its command. ENEMY_DEAD fires
        /// when the trigger lists this id, or lists 0 and the enemy is a boss by its master
        /// DriverParam. CLEARANCE_ROOM fires when the room at the trigger's point has no living
        /// enemy left. Triggers are not deactivated here, so one can fire again on a later death.
        /// </summary>
        public void ExecuteEventCommandForEnemyDead(int targetX, int targetY, int targetExcelId)
        {
            EnemyManager enemyMgr = EnemyManager.Instance;
            bool isCreateGoal = false;
            for (int i = 0; i < triggerEventList.Count; i++)
            {
                // Inactive triggers, such as room hooks that already fired, are skipped.
                if (triggerEventList[i].isActiveBit != 0)
                {
                    bool trigger = false;
                    //条件合致判定
                    if (triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.ENEMY_DEAD)
                    {
                        if (triggerEventList[i].FindTargetId(targetExcelId))
                        {
                            trigger = true;
                        }
                        else if (triggerEventList[i].FindTargetId(0))
                        {
                            // Id 0 in a trigger's target list stands for any boss: the master
                            // DriverParam is split on commas and any entry starting with BOSS,
                            // such as BOSS or BOSS2, qualifies.
                            Master.Enemy enemy = ExcelDataManager.Instance.GetEnemyData(targetExcelId);
                            string[] driverParams = enemy.DriverParam.Split(',');
                            for (int j = 0; j < driverParams.Length; j++)
                            {
                                if (driverParams[j].StartsWith("BOSS"))
                                {
                                    trigger = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.CLEARANCE_ROOM)
                    {
                        // A trigger point outside any room never fires; the scan stops at the
                        // first living enemy found in the room.
                        int isRoomNo = mapArray[triggerEventList[i].point.x, triggerEventList[i].point.y].roomNo;
                        if (isRoomNo != 0)
                        {
                            int enemyCount = 0;
                            var itPos = roomDict[isRoomNo].position;
                            foreach (POINT p in itPos)
                            {
                                if (mapArray[p.x, p.y].enemyNo == 0)
                                {
                                    continue;
                                }
                                EnemyClass enemy = enemyMgr.enemyClasses[mapArray[p.x, p.y].enemyNo];
                                if (enemy.IsDead)
                                {
                                    continue;
                                }
                                enemyCount++;
                                break;
                            }
                            if (enemyCount == 0)
                            {
                                trigger = true;
                            }
                        }
                    }

                    if (trigger)
                    {
                        // Most keys act at the trigger's point, but lua, damagefloor and clear use
                        // the dead enemy's cell.
                        int px = triggerEventList[i].point.x;
                        int py = triggerEventList[i].point.y;

                        System.Collections.Generic.Dictionary<string, object> json = MiniJSON.Json.Deserialize(triggerEventList[i].command) as System.Collections.Generic.Dictionary<string, object>;
                        if (json.ContainsKey("lua"))
                        {
                            if (json.ContainsKey("luaDelay"))
                            {
                                AddDelayEvent("EventCommandLuaCommand", Single.Parse((string)json["luaDelay"], CultureInfo.InvariantCulture), (string)json["lua"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandLuaCommand(new object[] { (string)json["lua"], new POINT(targetX, targetY) });
                            }
                        }
                        // A goal is created only on a cell without one and only when the trigger
                        // carries goal JSON. The immediate path sets isCreateGoal so S09 is shown
                        // once after the loop; the delayed path goes through EventCommandGoal,
                        // which checks the cell again and shows S09 itself.
                        if (json.ContainsKey("createGoal"))
                        {
                            if (mapArray[px, py].goalCommand == String.Empty &&
                                triggerEventList[i].goalCommand != string.Empty)
                            {
                                if (json.ContainsKey("createGoalDelay"))
                                {
                                    AddDelayEvent("EventCommandGoal", Single.Parse((string)json["createGoalDelay"], CultureInfo.InvariantCulture),
                                        triggerEventList[i].goalCommand, new POINT(px, py));
                                }
                                else
                                {
                                    mapArray[px, py].goalCommand = triggerEventList[i].goalCommand;
                                    isCreateGoal = true;
                                }
                            }
                        }
                        if (json.ContainsKey("teleport"))
                        {
                            if (json.ContainsKey("teleportDelay"))
                            {
                                AddDelayEvent("EventCommandTeleport", Single.Parse((string)json["teleportDelay"], CultureInfo.InvariantCulture), (string)json["teleport"]);
                            }
                            else
                            {
                                EventCommandTeleport((string)json["teleport"]);
                            }
                        }
                        if (json.ContainsKey("animation"))
                        {
                            if (json.ContainsKey("animationDelay"))
                            {
                                AddDelayEvent("EventCommandAnimation", Single.Parse((string)json["animationDelay"], CultureInfo.InvariantCulture), (string)json["animation"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandAnimation(new object[] { (string)json["animation"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("changebase"))
                        {
                            if (json.ContainsKey("changebaseDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBase", Single.Parse((string)json["changebaseDelay"], CultureInfo.InvariantCulture), (string)json["changebase"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandChangeBase(new object[] { (string)json["changebase"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("changeback"))
                        {
                            if (json.ContainsKey("changebackDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBack", Single.Parse((string)json["changebackDelay"], CultureInfo.InvariantCulture), (string)json["changeback"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandChangeBack(new object[] { (string)json["changeback"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("changebackfront"))
                        {
                            if (json.ContainsKey("changebackfrontDelay"))
                            {
                                AddDelayEvent("EventCommandChangeBackFront", Single.Parse((string)json["changebackfrontDelay"], CultureInfo.InvariantCulture), (string)json["changebackfront"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandChangeBackFront(new object[] { (string)json["changebackfront"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("changefront"))
                        {
                            if (json.ContainsKey("changefrontDelay"))
                            {
                                AddDelayEvent("EventCommandChangeFront", Single.Parse((string)json["changefrontDelay"], CultureInfo.InvariantCulture), (string)json["changefront"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandChangeFront(new object[] { (string)json["changefront"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("erasebase"))
                        {
                            if (json.ContainsKey("erasebaseDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBase", Single.Parse((string)json["erasebaseDelay"], CultureInfo.InvariantCulture), (string)json["erasebase"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEraseBase(new object[] { (string)json["erasebase"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("eraseback"))
                        {
                            if (json.ContainsKey("erasebackDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBack", Single.Parse((string)json["erasebackDelay"], CultureInfo.InvariantCulture), (string)json["eraseback"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEraseBack(new object[] { (string)json["eraseback"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("erasebackfront"))
                        {
                            if (json.ContainsKey("erasebackfrontDelay"))
                            {
                                AddDelayEvent("EventCommandEraseBackFront", Single.Parse((string)json["erasebackfrontDelay"], CultureInfo.InvariantCulture), (string)json["erasebackfront"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEraseBackFront(new object[] { (string)json["erasebackfront"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("erasefront"))
                        {
                            if (json.ContainsKey("erasefrontDelay"))
                            {
                                AddDelayEvent("EventCommandEraseFront", Single.Parse((string)json["erasefrontDelay"], CultureInfo.InvariantCulture), (string)json["erasefront"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEraseFront(new object[] { (string)json["erasefront"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("eraseevent"))
                        {
                            if (json.ContainsKey("eraseeventDelay"))
                            {
                                AddDelayEvent("EventCommandEraseEvent", Single.Parse((string)json["eraseeventDelay"], CultureInfo.InvariantCulture), (string)json["eraseevent"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEraseEvent(new object[] { (string)json["eraseevent"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("floortype"))
                        {
                            if (json.ContainsKey("floortypeDelay"))
                            {
                                AddDelayEvent("EventCommandFloorTypeEvent", Single.Parse((string)json["floortypeDelay"], CultureInfo.InvariantCulture), (string)json["floortype"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandFloorTypeEvent(new object[] { (string)json["floortype"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("damagefloor"))
                        {
                            if (json.ContainsKey("damagefloorDelay"))
                            {
                                AddDelayEvent("EventCommandDamagefloor", Single.Parse((string)json["damagefloorDelay"], CultureInfo.InvariantCulture), (string)json["damagefloor"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                EventCommandDamagefloor(new object[] { (string)json["damagefloor"], new POINT(targetX, targetY) });
                            }
                        }
                        // roomEnemy has no delay option and always applies to the room at the
                        // trigger's point.
                        if (json.ContainsKey("roomEnemy"))
                        {
                            EventCommandRoomEnemy(new object[] { (string)json["roomEnemy"], new POINT(px, py) });
                        }
                        if (json.ContainsKey("bgm"))
                        {
                            if (json.ContainsKey("bgmDelay"))
                            {
                                AddDelayEvent("EventCommandBgm", Single.Parse((string)json["bgmDelay"], CultureInfo.InvariantCulture), (string)json["bgm"]);
                            }
                            else
                            {
                                EventCommandBgm((string)json["bgm"]);
                            }
                        }
                        if (json.ContainsKey("sound"))
                        {
                            if (json.ContainsKey("soundDelay"))
                            {
                                AddDelayEvent("EventCommandSound", Single.Parse((string)json["soundDelay"], CultureInfo.InvariantCulture), (string)json["sound"]);
                            }
                            else
                            {
                                EventCommandSound((string)json["sound"]);
                            }
                        }
                        // Unlike stepped-on commands, messages from triggers do not stop dash
                        // mode.
                        if (json.ContainsKey("id"))
                        {
                            if (json.ContainsKey("idDelay"))
                            {
                                AddDelayEvent("EventCommandMessage", Single.Parse((string)json["idDelay"], CultureInfo.InvariantCulture), (string)json["id"]);
                            }
                            else
                            {
                                EventCommandMessage((string)json["id"]);
                            }
                        }
                        if (json.ContainsKey("message"))
                        {
                            if (json.ContainsKey("messageDelay"))
                            {
                                AddDelayEvent("EventCommandTextMessage", Single.Parse((string)json["messageDelay"], CultureInfo.InvariantCulture), (string)json["message"]);
                            }
                            else
                            {
                                EventCommandTextMessage((string)json["message"]);
                            }
                        }
                        if (json.ContainsKey("fairy"))
                        {
                            if (json.ContainsKey("fairyDelay"))
                            {
                                AddDelayEvent("EventCommandFairy", Single.Parse((string)json["fairyDelay"], CultureInfo.InvariantCulture), (string)json["fairy"]);
                            }
                            else
                            {
                                EventCommandFairy((string)json["fairy"]);
                            }
                        }
                        if (json.ContainsKey("movie"))
                        {
                            if (json.ContainsKey("movieDelay"))
                            {
                                AddDelayEvent("EventCommandMovie", Single.Parse((string)json["movieDelay"], CultureInfo.InvariantCulture), (string)json["movie"]);
                            }
                            else
                            {
                                EventCommandMovie((string)json["movie"]);
                            }
                        }
                        if (json.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (json.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                AddDelayEvent("EventCommandMapChipAnimationSpeed", Single.Parse((string)json["mapChipAnimationSpeedDelay"], CultureInfo.InvariantCulture), (string)json["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                EventCommandMapChipAnimationSpeed((string)json["mapChipAnimationSpeed"]);
                            }
                        }
                        if (json.ContainsKey("driverParam"))
                        {
                            if (json.ContainsKey("driverParamDelay"))
                            {
                                AddDelayEvent("EventCommandDriverParam", Single.Parse((string)json["driverParamDelay"], CultureInfo.InvariantCulture), (string)json["driverParam"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandDriverParam(new object[] { (string)json["driverParam"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("enchantParam"))
                        {
                            if (json.ContainsKey("enchantParamDelay"))
                            {
                                AddDelayEvent("EventCommandEnchantParam", Single.Parse((string)json["enchantParamDelay"], CultureInfo.InvariantCulture), (string)json["enchantParam"], new POINT(px, py));
                            }
                            else
                            {
                                EventCommandEnchantParam(new object[] { (string)json["enchantParam"], new POINT(px, py) });
                            }
                        }
                        if (json.ContainsKey("setvalue"))
                        {
                            EventCommandSetValue((string)json["setvalue"]);
                        }
                        if (json.ContainsKey("mapBGrefresh"))
                        {
                            EventCommandMapBGRefresh((string)json["mapBGrefresh"]);
                        }
                        if (json.ContainsKey("stateSave"))
                        {
                            EventCommandStateSave();
                        }
                        if (json.ContainsKey("execute"))
                        {
                            EventCommandExecute((string)json["execute"]);
                        }
                        if (json.ContainsKey("clear"))
                        {
                            EventCommandClear(new object[] { (string)json["clear"], new POINT(targetX, targetY) });
                        }
                    }
                }
            }
            // One S09 announcement covers every goal created immediately during this call.
            if (isCreateGoal)
            {
                Helper.Add(ACTION.SYSTEM, "S09");
            }
        }

        /// <summary>
        /// Tells whether entering room roomNo would fire a room hook: an active EVENT_HOOK_ROOM
        /// trigger whose command text is the room number, such as "3" for room 3. Room 0 means
        /// outside any room and never matches.
        /// </summary>
        public bool CheckTriggerEventForRoom(int roomNo)
        {
            if (roomNo == 0)
            {
                return false;
            }
            for (int i = 0; i < triggerEventList.Count; i++)
            {
                if (triggerEventList[i].isActiveBit != 0 &&
                   triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.EVENT_HOOK_ROOM &&
                   triggerEventList[i].command == roomNo.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fires the first matching room hook: the trigger is deactivated, then the event stored on
        /// its point's cell runs. A matching trigger whose cell has no event is still deactivated
        /// and the search continues; returns true only when an event ran.
        /// </summary>
        public bool ExecuteEventCommandForRoom(int roomNo, out bool executeMonsterHouseEvent)
        {
            executeMonsterHouseEvent = false;
            if (roomNo == 0)
            {
                return false;
            }
            for (int i = 0; i < triggerEventList.Count; i++)
            {
                if (triggerEventList[i].isActiveBit != 0 &&
                   triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.EVENT_HOOK_ROOM &&
                   triggerEventList[i].command == roomNo.ToString())
                {
                    triggerEventList[i].isActiveBit = 0;
                    string param = mapArray[triggerEventList[i].point.x, triggerEventList[i].point.y].eventCommand;
                    if (param != String.Empty)
                    {
                        executeEventCommand(triggerEventList[i].point.x, triggerEventList[i].point.y, out executeMonsterHouseEvent);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Flying characters use rangeAttackBit and all others directAttackBit, both
        /// eight-direction masks written by WriteMoveData and WriteMoveDataEx.
        /// </summary>
        public byte GetMapAttackBit(POINT p, WALKFLY walkflyType)
        {
            if (walkflyType == WALKFLY.FLY)
            {
                return mapArray[p.x, p.y].rangeAttackBit;
            }
            else
            {
                return mapArray[p.x, p.y].directAttackBit;
            }
        }

        /// <summary>
        /// An enemy with FIX_DIR_DATTACK is limited to the directions in that parameter:
        /// Conv10KeyStringToBit turns its value into a mask that is ANDed with the terrain mask, so
        /// a direction needs both.
        /// </summary>
        public byte GetMapAttackBit(EnemyClass target)
        {
            if (!target.IsDriverParam("FIX_DIR_DATTACK"))
            {
                return GetMapAttackBit(target.position, target.WalkFlyType);
            }
            byte basebit = GetMapAttackBit(target.position, target.WalkFlyType);
            byte fixbit =
                DirectionHelper.Conv10KeyStringToBit(target.GetDriverParam("FIX_DIR_DATTACK")["FIX_DIR_DATTACK"]);
            return (byte)(basebit & fixbit);
        }

        public byte GetMapAttackBit(PlayerClass target, WALKFLY walkflyType)
        {
            return GetMapAttackBit(target.position, walkflyType);
        }

        /// <summary>
        /// Flying characters use flyMoveBit and all others walkMoveBit.
        /// </summary>
        public byte GetMapMoveBit(POINT p, WALKFLY walkflyType)
        {
            if (walkflyType == WALKFLY.FLY)
            {
                return mapArray[p.x, p.y].flyMoveBit;
            }
            else
            {
                return mapArray[p.x, p.y].walkMoveBit;
            }
        }

        /// <summary>
        /// FIX_DIR_MOVE restricts movement the same way FIX_DIR_DATTACK restricts attacks: the
        /// terrain mask ANDed with the mask converted from the parameter.
        /// </summary>
        public byte GetMapMoveBit(EnemyClass target)
        {
            if (!target.IsDriverParam("FIX_DIR_MOVE"))
            {
                return GetMapMoveBit(target.position, target.WalkFlyType);
            }
            byte basebit = GetMapMoveBit(target.position, target.WalkFlyType);
            byte fixbit =
                DirectionHelper.Conv10KeyStringToBit(target.GetDriverParam("FIX_DIR_MOVE")["FIX_DIR_MOVE"]);
            return (byte)(basebit & fixbit);
        }

        #region ItemData

        /// <summary>
        /// Returns items an enemy carried to the map at pointValue, keeping their existing item
        /// numbers. A folder among them goes on the cell with parentNo 0; each other item is
        /// entered in itemDict with parentNo set to the folder's number, or 0 without one. Only an
        /// item that finds the cell empty is written to it and announced with P07 and A03, so with
        /// a folder only the folder shows. itemDict.Add throws on a number already in use. Always
        /// returns true.
        /// </summary>
        public bool ReleaseItemFromEnemy(RogueLib.MAP.ITEM.DATA[] itemDatas, POINT pointValue, POINT pointValueOrg)
        {
            RogueLib.MAP.ITEM.DATA parentItemData = System.Linq.Enumerable.FirstOrDefault<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                return d.ExcelData != null && d.ExcelData.IsFolder;
            });
            if (parentItemData != null)
            {
                RogueLib.MAP.ITEM.DATA tempItemData = new RogueLib.MAP.ITEM.DATA();
                tempItemData.Copy(parentItemData);
                tempItemData.parentNo = 0;
                itemDict.Add(tempItemData.itemNo, tempItemData);
                mapArray[pointValue.x, pointValue.y].itemNo = (byte)tempItemData.itemNo;
                Helper.Add(new DATA("P07", @"{""0"":""" + tempItemData.JudgedName + @"""}") { itemNo = tempItemData.itemNo, fromPosition = new POINT(pointValue) });

                DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                command.itemNo = tempItemData.itemNo;
                command.FromTo(pointValue, pointValue);
                Helper.Add(command);
            }
            for (int i = 0; i < itemDatas.Length; i++)
            {
                if (itemDatas[i].ExcelData.IsFolder)
                {
                    continue;
                }
                RogueLib.MAP.ITEM.DATA tempItemData = new RogueLib.MAP.ITEM.DATA();
                tempItemData.Copy(itemDatas[i]);
                tempItemData.parentNo = (parentItemData == null ? 0 : parentItemData.itemNo);
                itemDict.Add(tempItemData.itemNo, tempItemData);
                if (mapArray[pointValue.x, pointValue.y].itemNo == 0)
                {
                    mapArray[pointValue.x, pointValue.y].itemNo = (byte)tempItemData.itemNo;
                    Helper.Add(new DATA("P07", @"{""0"":""" + tempItemData.JudgedName + @"""}") { itemNo = tempItemData.itemNo, fromPosition = new POINT(pointValue) });

                    DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                    command.itemNo = tempItemData.itemNo;
                    command.FromTo(pointValue, pointValue);
                    Helper.Add(command);
                }
            }
            return true;
        }

        /// <summary>
        /// Places copies of itemDatas at pointValue under newly allocated numbers; returns false
        /// only when the array is empty or not enough numbers are free. The folder, if any, takes
        /// the first number and the cell, and the other items follow in array order linked to it by
        /// parentNo; without a folder the first item takes the cell. Example: [folder, a, b] with
        /// 72 to 74 free gives the folder 72 on the cell, a 73 and b 74, both with parentNo 72.
        /// </summary>
        public bool ReleaseItem(RogueLib.MAP.ITEM.DATA[] itemDatas, POINT pointValue, POINT pointValueOrg, bool isPutOn)
        {
            //put_on、throw系の場合、falseを返したらダメ
            int[] itemNoArray = FindNewItemNo(itemDatas.Length);
            if (itemNoArray == null || itemDatas.Length == 0)
            {
                return false;
            }
            RogueLib.MAP.ITEM.DATA parentItemData = System.Linq.Enumerable.FirstOrDefault<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                return d.ExcelData != null && d.ExcelData.IsFolder;
            });
            int itemNoArrayIndex = 0;

            if (parentItemData != null)
            {
                RogueLib.MAP.ITEM.DATA tempItemData = new RogueLib.MAP.ITEM.DATA();
                tempItemData.Copy(parentItemData);
                tempItemData.itemNo = itemNoArray[0];
                tempItemData.parentNo = 0;
                itemDict.Add(tempItemData.itemNo, tempItemData);
                mapArray[pointValue.x, pointValue.y].itemNo = (byte)tempItemData.itemNo;


                DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                command.itemNo = tempItemData.itemNo;
                // Notifications are aimed from the player's position and facing toward the landing
                // cell, with exPosition carrying pointValueOrg.
                command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, pointValue, RogueEngine.Instance.playerManager.playerClass.direction);
                command.exPosition = new POINT(pointValueOrg);
                Helper.Add(command);
                itemNoArrayIndex++;
            }
            for (int i = 0; i < itemDatas.Length; i++)
            {
                if (itemDatas[i].ExcelData.IsFolder)
                {
                    continue;
                }
                RogueLib.MAP.ITEM.DATA tempItemData = new RogueLib.MAP.ITEM.DATA();
                tempItemData.Copy(itemDatas[i]);
                tempItemData.itemNo = itemNoArray[itemNoArrayIndex];
                // parentNo uses the folder's new number, not its old one, so the link survives the
                // renumbering.
                tempItemData.parentNo = (parentItemData == null ? 0 : itemNoArray[0]);
                itemDict.Add(tempItemData.itemNo, tempItemData);
                if (mapArray[pointValue.x, pointValue.y].itemNo == 0)
                {
                    mapArray[pointValue.x, pointValue.y].itemNo = (byte)tempItemData.itemNo;
                    DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                    command.itemNo = tempItemData.itemNo;
                    command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, pointValue, RogueEngine.Instance.playerManager.playerClass.direction);
                    command.exPosition = new POINT(pointValueOrg);
                    Helper.Add(command);
                }
                itemNoArrayIndex++;
            }
            return true;
        }

        /// <summary>
        /// Moves items from the player's bag onto the map at targetPoint when put down (isPutOn) or
        /// thrown, and returns the item number the cell held before. A folder's IfPutOn or IfThrow
        /// setting decides the outcome: LOST shows P204 and places nothing, BROKEN scatters the
        /// contents around the cell, and otherwise the folder lands holding its contents.
        /// Afterwards the folder's put_on or throw command, and after breaking its broken command,
        /// runs on the new item numbers.
        /// </summary>
        public int ReleaseItem(RogueLib.PLAYER.BAG[] itemDatas, POINT targetPoint, bool isPutOn, POINT orgPoint)
        {
            int[] itemNoArray = FindNewItemNo(itemDatas.Length);
            if (itemNoArray == null)
            {
                return 0;
            }
            // The old occupant is taken off the cell first so the new item can take it; its number
            // is returned and itemDict keeps it.
            int itemNoStore = RemoveItemMap(targetPoint);
            RogueLib.MAP.ITEM.DATA tempItemData;
            RogueLib.PLAYER.BAG parentItemData = System.Linq.Enumerable.FirstOrDefault<RogueLib.PLAYER.BAG>(itemDatas, d =>
            {
                bool bf = true;
                return d.ExcelData.IsFolder == bf;
            });
            bool isBroken = false;
            List<int> newIds = new List<int>();
            int itemNoArrayIndex = 0;
            if (parentItemData != null)
            {
                // Normally the folder takes number [0] and contents start at [1]; a breaking
                // folder takes no number, so contents start at [0]. Example: a breaking folder
                // with two items uses [0] and [1] and leaves [2] unused.
                itemNoArrayIndex = 1;
                if (isPutOn)
                {
                    switch (parentItemData.ExcelData.IfPutOn)
                    {
                        case Master.Item.ACTION_PUTON_TYPE.BROKEN:
                            {
                                itemNoArrayIndex = 0;
                                isBroken = true;
                                break;
                            }
                        case Master.Item.ACTION_PUTON_TYPE.LOST:
                            {
                                DATA command = new DATA("P204", @"{""0"":""" + parentItemData.JudgedName + @"""}");
                                command.itemNo = parentItemData.ExcelData.Id;
                                command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                                command.exPosition = new POINT(targetPoint);
                                Helper.Add(command);
                                // LOST returns before any item is placed or entered in itemDict.
                                return 0;
                            }
                    }
                }
                else
                {
                    switch (parentItemData.ExcelData.IfThrow)
                    {
                        case Master.Item.ACTION_THROW_TYPE.BROKEN:
                            {
                                itemNoArrayIndex = 0;
                                isBroken = true;
                                break;
                            }
                        case Master.Item.ACTION_THROW_TYPE.LOST:
                            {
                                DATA command = new DATA("P204", @"{""0"":""" + parentItemData.JudgedName + @"""}");
                                command.itemNo = parentItemData.ExcelData.Id;
                                command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                                command.exPosition = new POINT(targetPoint);
                                Helper.Add(command);
                                return 0;
                            }
                    }
                }
            }
            // Intact folder: only the folder is written to the cell; its contents exist only in
            // itemDict with parentNo set to it.
            if (parentItemData != null && !isBroken)
            {
                tempItemData = new RogueLib.MAP.ITEM.DATA();
                ((ItemData)tempItemData).Copy(parentItemData);
                tempItemData.itemNo = itemNoArray[0];
                tempItemData.parentNo = 0;
                tempItemData.IsShow = true;
                tempItemData.IsFloor = true;
                tempItemData.IsPickuped = true;
                mapArray[targetPoint.x, targetPoint.y].itemNo = (byte)tempItemData.itemNo;
                
                itemDict.Add(tempItemData.itemNo, tempItemData);
                newIds.Add(tempItemData.itemNo);
                
                DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                command.itemNo = tempItemData.itemNo;
                command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                command.exPosition = new POINT(targetPoint.x, targetPoint.y);
                Helper.Add(command);
                for (int i = 0; i < itemDatas.Length; i++)
                {
                    if (itemDatas[i].ExcelData.IsFolder)
                    {
                        continue;
                    }
                    tempItemData = new RogueLib.MAP.ITEM.DATA();
                    ((ItemData)tempItemData).Copy(itemDatas[i]);
                    tempItemData.itemNo = itemNoArray[itemNoArrayIndex];
                    tempItemData.parentNo = itemNoArray[0];
                    tempItemData.IsShow = true;
                    tempItemData.IsFloor = true;
                    tempItemData.IsPickuped = true;
                    itemNoArrayIndex++;
                    itemDict.Add(tempItemData.itemNo, tempItemData);
                    newIds.Add(tempItemData.itemNo);
                }
            }
            else
            {
                if (itemDatas.Length == 1)
                {
                    int i = 0;
                    // One entry together with a breaking folder means the folder was empty, so
                    // only P205 is shown.
                    if (isBroken && itemDatas[i].ExcelData.IsFolder) //持つと落ちる、投げると壊れる、の時は持つで落ちるだけ
                    {
                        DATA command = new DATA(ACTION.MESSAGE, "P205");
                        command.itemNo = parentItemData.itemNo;
                        command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                        command.exPosition = new POINT(orgPoint.x, orgPoint.y);
                        Helper.Add(command);
                    }
                    else if (JsonExtension.GetOrDefault<bool>(itemDatas[i].ExcelData.ParamJson, "blowup", false))
                    {
                        targetPoint.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(RogueEngine.Instance.playerManager.playerClass.direction));
                        RogueEngine.Instance.playerManager.UseSkill(itemDatas[i].ExcelData.Param, targetPoint);
                    }
                    else if (JsonExtension.GetOrDefault<bool>(itemDatas[i].ExcelData.ParamJson, "lostThrow", false))
                    {
                        //特定のアイテムは壊れず減る。(地面に捨てられない.) 持ち物増加系
                    }
                    else
                    {
                        tempItemData = new RogueLib.MAP.ITEM.DATA();
                        ((ItemData)tempItemData).Copy(itemDatas[i]);
                        tempItemData.itemNo = itemNoArray[0];
                        tempItemData.parentNo = 0;
                        tempItemData.IsShow = true;
                        tempItemData.IsFloor = true;
                        tempItemData.IsPickuped = true;
                        mapArray[targetPoint.x, targetPoint.y].itemNo = (byte)tempItemData.itemNo;
                        itemDict.Add(tempItemData.itemNo, tempItemData);
                        newIds.Add(tempItemData.itemNo);
                        
                        DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                        command.itemNo = tempItemData.itemNo;
                        command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                        command.exPosition = new POINT(targetPoint.x, targetPoint.y);
                        Helper.Add(command);
                    }
                }
                else
                {
                    if (parentItemData != null)
                    {
                        DATA command = new DATA(ACTION.MESSAGE, "P205");
                        command.itemNo = parentItemData.itemNo;
                        command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                        command.exPosition = new POINT(orgPoint.x, orgPoint.y);
                        Helper.Add(command);
                    }
                    // Several items, or a breaking folder with contents: candidate cells come from
                    // a MapDistanceDistribution built around the target with argument 2, in
                    // NearSort order, keeping only cells that can take an item and are not doors.
                    // Each item then takes the first candidate still empty.
                    MapDistanceDistribution dist = new MapDistanceDistribution();
                    dist.GenerateDistanceFloor(targetPoint.x, targetPoint.y, 2);
                    List<POINT> delPoints = dist.NearSort();
                    // Backward, so removing a candidate does not skip the next one.
                    for (int i = delPoints.Count - 1; i >= 0; i--)
                    {
                        if ((!IsItemPutDownReady(delPoints[i].x, delPoints[i].y)) || mapArray[delPoints[i].x, delPoints[i].y].isDoorBit != 0)
                        {
                            delPoints.Remove(delPoints[i]);
                        }
                    }
                    for (int i = 0; i < itemDatas.Length; i++)
                    {
                        if (itemDatas[i].ExcelData.IsFolder)
                        {
                            continue;
                        }
                        tempItemData = new RogueLib.MAP.ITEM.DATA();
                        ((ItemData)tempItemData).Copy(itemDatas[i]);
                        tempItemData.itemNo = itemNoArray[itemNoArrayIndex];
                        tempItemData.parentNo = 0;
                        tempItemData.IsShow = true;
                        tempItemData.IsFloor = true;
                        tempItemData.IsPickuped = true;
                        itemNoArrayIndex++;
                        bool futureFlag = true;
                        for (int j = 0; j < delPoints.Count; j++)
                        {
                            if (mapArray[delPoints[j].x, delPoints[j].y].itemNo == 0)
                            {
                                mapArray[delPoints[j].x, delPoints[j].y].itemNo = (byte)tempItemData.itemNo;
                                // targetPoint is moved to the chosen cell so the notification
                                // points there, and the candidate is dropped from the list.
                                targetPoint.x = delPoints[j].x;
                                targetPoint.y = delPoints[j].y;
                                delPoints.Remove(delPoints[j]);
                                itemDict.Add(tempItemData.itemNo, tempItemData);
                                newIds.Add(tempItemData.itemNo);
                                if (parentItemData != null)
                                {
                                    DATA command = new DATA(ACTION.NOTIFICATION, "A20");
                                    command.itemNo = tempItemData.itemNo;
                                    command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                                    command.exPosition = new POINT(orgPoint.x, orgPoint.y);
                                    Helper.Add(command);
                                }
                                else 
                                {
                                    DATA command = new DATA(ACTION.NOTIFICATION, "A03");
                                    command.itemNo = tempItemData.itemNo;
                                    command.FromToDirection(RogueEngine.Instance.playerManager.playerClass.position, targetPoint, RogueEngine.Instance.playerManager.playerClass.direction);
                                    command.exPosition = new POINT(targetPoint.x, targetPoint.y);
                                    Helper.Add(command);
                                }
                                futureFlag = false;
                                break;
                            }
                        }
                        // No free candidate left: P67 names the item, and it is neither placed nor
                        // entered in itemDict.
                        if (futureFlag)
                        {
                            DATA command = new DATA("P67", @"{""0"":""" + tempItemData.JudgedName + @"""}");
                            command.itemNo = tempItemData.excelId;
                            command.FromDirection(RogueEngine.Instance.playerManager.playerClass.position, RogueEngine.Instance.playerManager.playerClass.direction);
                            Helper.Add(command);
                        }
                    }
                }
            }
            // With a folder, the put_on command runs for a put-down and the throw command
            // otherwise, including when the folder broke; the broken command below then runs as
            // well.
            if (parentItemData != null && isPutOn)
            {
                // The put_on and throw commands come from the folder, so they run only when a
                // folder is among itemDatas.
                var cmdToken = parentItemData.ExcelData.ActionCommand("put_on");
                if (cmdToken != null)
                {
                    var special = SpecialItemUtil.CreateSpecial(cmdToken);
                    if (special != null)
                    {
                        special.ItemNo = newIds.ToArray();
                        special.ItemTarget = SpecialItem.ITEM_TARGET.MAPITEM;
                        special.ExecuteStart();
                    }
                }
            }
            else if (parentItemData != null)
            {
                var cmdToken = parentItemData.ExcelData.ActionCommand("throw");
                if (cmdToken != null)
                {
                    var special = SpecialItemUtil.CreateSpecial(cmdToken);
                    if (special != null)
                    {
                        special.ItemNo = newIds.ToArray();
                        special.ItemTarget = SpecialItem.ITEM_TARGET.MAPITEM;
                        special.ExecuteStart();
                    }
                }
            }
            // broken runs only when at least one content item was actually placed.
            if (parentItemData != null && isBroken && newIds.Count != 0)
            {
                var cmdToken = parentItemData.ExcelData.ActionCommand("broken");
                if (cmdToken != null)
                {
                    var special = SpecialItemUtil.CreateSpecial(cmdToken);
                    if (special != null)
                    {
                        special.ItemNo = newIds.ToArray();
                        special.ItemTarget = SpecialItem.ITEM_TARGET.MAPITEM;
                        special.ExecuteStart();
                    }
                }
            }
            return itemNoStore;
        }

        /// <summary>
        /// Returns the first count numbers from 72 to 254 that are not keys of itemDict, or null
        /// when fewer are free. Example: keys {72, 73, 75} and count 2 give [74, 76]. A count of 0
        /// also yields null, because the size check comes only after a number has been added.
        /// </summary>
        private int[] FindNewItemNo(int count)
        {
            List<int> vaildBuffer = new List<int>();
            int[] checkBuffer = new int[itemDict.Keys.Count];
            itemDict.Keys.CopyTo(checkBuffer, 0);

            for (int i = 72; i < byte.MaxValue; i++)
            {
                if (!checkBuffer.Contains(i))
                {
                    vaildBuffer.Add(i);
                    if (vaildBuffer.Count == count)
                    {
                        return vaildBuffer.ToArray();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Forgets the item by number; a number not present is ignored, and cells pointing at it
        /// are not touched.
        /// </summary>
        public void RemoveItem(RogueLib.MAP.ITEM.DATA itemData)
        {
            if (itemDict.ContainsKey(itemData.itemNo))
            {
                itemDict.Remove(itemData.itemNo);
            }
        }
        /// <summary>
        /// Empties the cell's item slot and returns what it held, 0 if nothing; itemDict keeps the
        /// item.
        /// </summary>
        public int RemoveItemMap(POINT targetPoint)
        {
            byte itemNoStore = mapArray[targetPoint.x, targetPoint.y].itemNo;
            mapArray[targetPoint.x, targetPoint.y].itemNo = 0;
            return itemNoStore;
        }

        /// <summary>
        /// Null or empty input does nothing; numbers not in itemDict are ignored.
        /// </summary>
        public void RemoveItem(RogueLib.MAP.ITEM.DATA[] itemDatas)
        {
            if (itemDatas == null || itemDatas.Length == 0)
            {
                return;
            }
            foreach (RogueLib.MAP.ITEM.DATA itemData in itemDatas)
            {
                if (itemDict.ContainsKey(itemData.itemNo))
                {
                    itemDict.Remove(itemData.itemNo);
                }
            }
        }

        /// <summary>
        /// Returns clones of the item numbered itemNo and of every item whose parentNo is itemNo,
        /// so a folder comes back together with its contents. Returns null when no item has that
        /// number, even if others name it as parent.
        /// </summary>
        public RogueLib.MAP.ITEM.DATA[] FindItem(int itemNo)
        {
            var itemDataList =
                itemDict.Where(d => { return (d.Value.itemNo == itemNo); });
            if (itemDataList.Count() == 0)
            {
                return null;
            }
            List<RogueLib.MAP.ITEM.DATA> buffer = new List<RogueLib.MAP.ITEM.DATA>();

            foreach (var itemData in itemDataList)
            {
                buffer.Add((RogueLib.MAP.ITEM.DATA)itemData.Value.Clone());
            }
            var itemStorageList =
                itemDict.Where(d => { return (d.Value.parentNo == itemNo); });
            if (itemStorageList != null)
            {
                foreach (var itemData in itemStorageList)
                {
                    buffer.Add((RogueLib.MAP.ITEM.DATA)itemData.Value.Clone());
                }
            }
            return buffer.ToArray();
        }

        /// <summary>
        /// True only if every item allows pickup; an empty array counts as true.
        /// </summary>
        public bool IsPickupItem(RogueLib.MAP.ITEM.DATA[] itemDatas)
        {
            return (!System.Linq.Enumerable.Any<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                return !d.IsPickup;
            }));
        }

        /// <summary>
        /// True only if every item can be thrown; an empty array counts as true.
        /// </summary>
        public bool IsThrowItem(RogueLib.MAP.ITEM.DATA[] itemDatas)
        {
            return (!System.Linq.Enumerable.Any<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                return !d.IsThrow;
            }));
        }

        /// <summary>
        /// True only if every item can be used; an empty array counts as true.
        /// </summary>
        public bool IsUseItem(RogueLib.MAP.ITEM.DATA[] itemDatas)
        {
            return (!System.Linq.Enumerable.Any<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                return !d.IsUse;
            }));
        }

        /// <summary>
        /// The folder if the array holds one, otherwise the first entry; an empty array throws.
        /// </summary>
        public RogueLib.MAP.ITEM.DATA ItemFirst(RogueLib.MAP.ITEM.DATA[] itemDatas)
        {
            RogueLib.MAP.ITEM.DATA itemData = System.Linq.Enumerable.FirstOrDefault<RogueLib.MAP.ITEM.DATA>(itemDatas, d =>
            {
                bool bf = true;
                return d.ExcelData.IsFolder == bf;
            });
            if (itemData != null)
            {
                return itemData;
            }
            return itemDatas[0];
        }

        #endregion

        public static MapManager Instance { get { return instance; } }

        /// <summary>
        /// This class is made singleton as Instance.
        /// </summary>
        private void Awake()
        {
            // Allocates a fresh grid and registers this component as the shared instance; a later
            // Awake of another manager replaces it for every static helper.
            System.GC.Collect();
            mapArray = new RogueLib.MAP.FLOOR[MapDefine.MAP_MAX_X, MapDefine.MAP_MAX_Y];
            instance = this;
        }

        /// <summary>
        /// Delayed event commands advance here, once per frame, by unscaled-or-scaled frame time as
        /// Time.deltaTime reports it.
        /// </summary>
        private void Update()
        {
            OnUpdateDelayEvent(Time.deltaTime);
        }

        public Master.DungeonData DungeonData
        {
            get
            {
                return dungeonData;
            }
        }

        public Master.StageData StageData
        {
            get
            {
                return stageData;
            }
        }
        
        public bool StageLoaded { get { return isStageLoaded; } }
        public int LoadedStageId { get { return loadedStageId; } }

        public POINT PlayerStartPosition { get { return startPoint; } }

        public int NextStageId
        {
            get { return nextStageId; }
            set { nextStageId = value; }
        }

        public PathFinder GetPathFinder()
        {
            return this.PathFinder;
        }

        /// <summary>
        /// This and the next two lookups return 0 for an unknown dungeon id.
        /// </summary>
        public int GetFirstStageId(int dungeonId)
        {
            var dungeonDataDict = StageDataManager.Instance.dungeonDataDict;
            if (!dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return dungeonDataDict[dungeonId].StartStageId;
        }

        public int GetNextDungeonId(int dungeonId)
        {
            var dungeonDataDict = StageDataManager.Instance.dungeonDataDict;
            if (!dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return dungeonDataDict[dungeonId].NextDungeonId;
        }

        public int GetStageCount(int dungeonId)
        {
            var dungeonDataDict = StageDataManager.Instance.dungeonDataDict;
            if (!dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return dungeonDataDict[dungeonId].MaxStage;
        }

        #region 生成系

        /// <summary>
        /// Selects stage stageId and its dungeon for the next CreateStage; an unknown stage returns
        /// false and marks nothing loaded.
        /// </summary>
        public bool LoadExcelStage(int stageId)
        {
            loadedStageId = stageId;
            
            var stageDataManager = StageDataManager.Instance;
            if (stageDataManager.GetStageData(stageId) == null)
            {
                isStageLoaded = false;
                return false;
            }
            stageData = stageDataManager.GetStageData(stageId);
            dungeonData = stageDataManager.dungeonDataDict[stageData.DungeonId];
            isStageLoaded = true;
            return true;
        }

        /// <summary>
        /// Generates the current stage. The first ':' segment of DriverName names a generator class
        /// in RogueLib.MAP.Generator, created by reflection; if no such type is found, "MapTypeA"
        /// falls back to MapTypeA and any other name to MapTypeC. Later segments act as flags,
        /// DISABLE_TELEPORT turning teleport off in the game scene. Returns false only when no
        /// acceptable layout came out of five attempts.
        /// </summary>
        public bool CreateStage()
        {
            var stageDataManager = StageDataManager.Instance;
            var driverNames = stageData.DriverName.Split(':'); //オーバーライドするドライバ名取得
            // Type.GetType with a namespace-qualified name but no assembly name looks only in the
            // calling assembly and the core library, so generator classes must be in the same
            // assembly as this code to be found.
            System.Type driverType = System.Type.GetType(String.Format("RogueLib.MAP.Generator.{0}", driverNames[0]));
            MapBase driver;
            if (driverType != null)
            {
                driver = (MapBase)System.Activator.CreateInstance(driverType);
            }
            else if (driverNames[0] == "MapTypeA")
            {
                driver = new MapTypeA();
            }
            else
            {
                driver = new MapTypeC();
            }

            if (DfangUtil.GetSceneName() == "03_Game")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = true;
                if (Array.IndexOf(driverNames, "DISABLE_TELEPORT") != -1)
                {
                    RogueEngine.Instance.Stage.isTeleportReadyFlag = false;
                }
            }
            // Each attempt starts from Reset, so nothing from a rejected layout survives. Drivers
            // whose name contains MapTypeA are accepted unchecked; others need CheckTest1 for the
            // layout and CheckTest2 for chip indexes. On the last attempt a layout that passes
            // CheckTest1 but uses forbidden chips is kept. Example: five CheckTest1 failures take
            // retry to 0 and the method returns false.
            int retry = 5;
            while (retry > 0)
            {
                Reset();
                driver.GenerateMap();
                if (driverNames[0].Contains("MapTypeA"))
                {
                    break;
                }
                bool isOk = CheckTest1();

                bool isOk2 = CheckTest2();
                if (isOk && isOk2)
                {
                    break;
                }
                else if (isOk && !isOk2 && retry == 1)
                {
                    //オチとしてNGマップテーブルを使用していた場合はそのまま採用.
                    break;
                }
                else
                {
                    retry--;
                    Configure.Condition("Dev", () => { Debug.LogWarning("<color=red>retry generate map data</color>"); });
                }
            }
            if (retry == 0)
            {
                //作れませんでした.
                return false;
            }
            // CopyTempData runs only for the accepted attempt. WriteMoveDataEx must follow
            // WriteMoveData, because the full pass assigns the walk masks and would wipe the
            // diagonals the extra pass adds.
            driver.CopyTempData();
            WriteMoveData();
            WriteMoveDataEx();
            
            mapAnimationData = new StageDataManager.AnimationData();
            if (stageDataManager.animDict.ContainsKey(stageData.AnimationName))
            {
                mapAnimationData.animationChipDataDict =
                    stageDataManager.animDict[stageData.AnimationName].AnimationList.ToDictionary(
                        i => i.Key,
                        i => i.Value.ItemsList.ToArray());
            }
            mapEventAnimationData = new StageDataManager.AnimationData();
            if (stageDataManager.animDict.ContainsKey(stageData.AnimationName))
            {
                mapEventAnimationData.animationChipDataDict =
                    stageDataManager.animDict[stageData.AnimationName].EventAnimationList.ToDictionary(
                        i => i.Key,
                        i => i.Value.ItemsList.ToArray());
            }
            mapchipNoData = stageDataManager.GetMapchipNoData(stageData.MapchipName);

            // Spawning happens only in the game scene, goals first because the next stage id and
            // the events both come from them, then player, enemies, items, traps and events. Other
            // scenes only place fixed enemies through PVPEngine.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                setAislePlusTurnBit();

                var generateGoals = new Goals();
                generateGoals.generate();
                
                nextStageId = generateGoals.NextStage(1);
                
                PlayerManager.Instance.Generate();
                
                EnemyManager.Instance.Generate();
                var generateItem = new RogueLib.MAP.Spawn.Items();
                generateItem.generate();
                
                var generateTrap = new Traps();
                generateTrap.generate();
                
                var generateEvents = new RogueLib.MAP.Spawn.Events();
                generateEvents.generate(generateGoals);
            }
            else
            {
                PVPEngine.enemyManager.GenerateFixedEnemy();
            }
            
            StageDataManager.Instance.ResetTmxBuffer();
            return true;
        }
        /// <summary>
        /// Rejects a layout with any FLOOR cell in rows 0 to 3, in columns 0 to 1 of rows 4 to 62,
        /// or from column 38 onward in those rows, and a layout with no start point.
        /// </summary>
        private bool CheckTest1()
        {
            for (var y = 0; y < 4; y++)
            {
                for (var x = 0; x < 38; x++)
                {
                    if (mapArray[x, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                    {
                        return false;
                    }
                }
            }
            for (var y = 4; y <= 62; y++)
            {
                for (var x = 0; x < 2; x++)
                {
                    if (mapArray[x, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                    {
                        return false;
                    }
                }
                for (var x = 38; x < (MapDefine.MAP_MAX_X); x++)
                {
                    if (mapArray[x, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                    {
                        return false;
                    }
                }
            }
            if (startPointList.Count == 0)
            {
                //スタートが複数無いのは正常だと思いますので・・・開始点が0の時はNG
                return false;
            }
            return true;
        }

        //使っちゃダメな値が使われているかの確認をする
        private bool CheckTest2()
        {
            // Rejects a layout whose usedMapchipIndex contains any of these indexes.
            int[] ngId = { 8, 9, 10, 11, 14, 15, 16, 17, 30, 31, 32, 33 };
            foreach (int no in ngId)
            {
                if (usedMapchipIndex.Contains(no))
                {
                    Configure.Condition("Dev", () => { Debug.LogWarning("<color=red>Find NG mapchip NO:" + no + "</color>"); });
                    return false;
                }
            }
            return true;
        }
        #endregion




        #region MapArrayUtil memo
        /// <summary>
        /// This method returns mapArray's data at x,y coordinates.
        /// Example: FLOOR data = GetMapArray(1,1);
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>retrun mapArray[x, y]</returns>
        public RogueLib.MAP.FLOOR GetMapArray(int x, int y)
        {
            return mapArray[x, y];
        }

        /// <summary>
        /// This mebthod set floor data parameter at x,y position in mapArray.
        /// </summary>
        /// <param name="x">Array index x number</param>
        /// <param name="y">Array index y number</param>
        /// <param name="data">set mapArray[x,y] data</param>
        public void SetMapArray(int x, int y, RogueLib.MAP.FLOOR data)
        {
            mapArray[x, y] = data;
        }
        #endregion

        #region MapManagerMethod

        /// <summary>
        /// reset 
        /// </summary>
        public void Reset()
        {
            // Clears every cell and all per-stage collections; CreateStage calls it before each
            // generation attempt. The variable cache and delayed events are dropped too, so a new
            // stage starts with no cached variables and no pending commands. stageData,
            // nextStageId, startPoint and maxRoomNo are left as they were.
            for (var y = 0; y < MapDefine.MAP_MAX_Y; y++)
            {
                for (var x = 0; x < MapDefine.MAP_MAX_X; x++)
                {
                    mapArray[x, y].Reset();
                }
            }
            startForcedPoint.Clear();
            startPointList = new List<POINT>();
            teleportPointList = new List<POINT>();
            goalPointList = new List<POINTINT>();
            spawnGoalRoom = new List<int>();
            enemyPointDictList = new Dictionary<int, List<POINTINT>>();
            trapPointDictList = new Dictionary<int, List<POINTINT>>();
            itemPointDictList = new Dictionary<int, List<POINTINT>>();
            eventPointDictList = new Dictionary<int, List<POINTSTRING>>();
            triggerEventList = new List<TriggerEvent>();
            roomLotsCountDict = new Dictionary<int, LotsCount>();

            InvalidVariableCahce();
            ClearDelayEvent();

            roomDict.Clear();
            itemDict.Clear();
            floorAvailableItems.Clear();
            exObjectList.Clear();

            stageTurnCounter = 0;

            usedMapchipIndex.Clear();
        }

        /// <summary>
        /// process from TurnBaseEngine.TurnStart()
        /// </summary>
        public void turnStart()
        {
            stageTurnCounter++;
        }

        /// <summary>
        /// Rebuilds only the animation and map chip tables from stageData, the same way CreateStage
        /// does, leaving the grid untouched; stageData must already be loaded.
        /// </summary>
        public void generateFromStateLoad()
        {
            var stageDataManager = StageDataManager.Instance;

            mapAnimationData = new StageDataManager.AnimationData();
            if (stageDataManager.animDict.ContainsKey(stageData.AnimationName))
            {
                mapAnimationData.animationChipDataDict = stageDataManager.animDict[stageData.AnimationName].AnimationList.ToDictionary(i => i.Key, i => i.Value.ItemsList.ToArray());
            }
            mapEventAnimationData = new StageDataManager.AnimationData();
            if (stageDataManager.animDict.ContainsKey(stageData.AnimationName))
            {
                mapEventAnimationData.animationChipDataDict = stageDataManager.animDict[stageData.AnimationName].EventAnimationList.ToDictionary(i => i.Key, i => i.Value.ItemsList.ToArray());
            }
            mapchipNoData = stageDataManager.GetMapchipNoData(stageData.MapchipName);
        }

        /// <summary>
        /// Sets isPlusTurnBit on every walkable cell that is outside a room or is a doorway. The
        /// bit is never cleared here, so this depends on Reset having cleared the cells first.
        /// </summary>
        public void setAislePlusTurnBit()
        {
            for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
            {
                for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                {
                    int roomNo = mapArray[x, y].roomNo;
                    byte isWalkBit = mapArray[x, y].isWalkBit;
                    byte isDoorBit = mapArray[x, y].isDoorBit;
                    if (isWalkBit != 0)
                    {
                        if (roomNo == 0 || isDoorBit != 0)
                        {
                            mapArray[x, y].isPlusTurnBit = 1;
                        }
                    }
                }
            }
        }

        #region MapUtilMethod

        /// <summary>
        /// convert walkFlag type, using movable position search
        /// using range, i think it... be using if mapsize big.
        /// </summary>
        /// <param name="_x">position.x</param>
        /// <param name="_y">position.y</param>
        public void WriteMoveData(int _x = 0, int _y = 0)
        {
            // Derives each cell's eight-direction masks from its neighbours' floor types. For
            // walking, a FLOOR neighbour opens the straight direction, and a diagonal opens only
            // if the diagonal cell is FLOOR and both cells beside that corner are FLOOR or
            // ECTOZONE. Flying and both attack masks use the same rule with ECTOZONE neighbours
            // counted like FLOOR. Example: floor at (5,5), at its west and north and at (4,4)
            // gives WEST, NORTH and NORTHWEST; a wall at the north cell removes NORTHWEST.
            int minX = (MapDefine.MAP_CONTENTS_MIN_X);
            int maxX = (MapDefine.MAP_CONTENTS_MAX_X);
            int minY = (MapDefine.MAP_CONTENTS_MIN_Y);
            int maxY = (MapDefine.MAP_CONTENTS_MAX_Y);
            // With both coordinates nonzero only the 3x3 block around (_x, _y) is rewritten, and
            // the centre's masks are zeroed first, because masks are written only to floor cells
            // and a cell that stopped being floor would keep its old ones. A 0 in either
            // coordinate means the whole content area.
            if (_x != 0 && _y != 0)
            {
                minX = _x - 1;
                maxX = _x + 1;
                minY = _y - 1;
                maxY = _y + 1;
                mapArray[_x, _y].walkMoveBit = 0;
                mapArray[_x, _y].directAttackBit = 0;
                mapArray[_x, _y].flyMoveBit = 0;
                mapArray[_x, _y].rangeAttackBit = 0;
            }
            byte walkFlag;
            for (int y = minY; y <= maxY; y++)
            {
                for (int x = minX; x <= maxX; x++)
                {
                    walkFlag = 0;
                    if ((mapArray[x - 1, y].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    { walkFlag |= (byte)DIRECTION.WEST; }
                    if ((mapArray[x + 1, y].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    { walkFlag |= (byte)DIRECTION.EAST; }
                    if ((mapArray[x, y - 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    { walkFlag |= (byte)DIRECTION.NORTH; }
                    if ((mapArray[x, y + 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    { walkFlag |= (byte)DIRECTION.SOUTH; }

                    if ((mapArray[x - 1, y - 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    {
                        if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.NORTHWEST;
                            }
                        }
                    }
                    if ((mapArray[x + 1, y - 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    {
                        if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.NORTHEAST;
                            }
                        }
                    }

                    if ((mapArray[x - 1, y + 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    {
                        if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.SOUTHWEST;
                            }
                        }
                    }
                    if ((mapArray[x + 1, y + 1].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    {
                        if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.SOUTHEAST;
                            }
                        }
                    }
                    // At this point walkFlag holds only FLOOR-based directions, which is the walk
                    // mask; ECTOZONE directions are added next for the flying and attack masks.
                    if ((mapArray[x, y].floorBit) == (byte)FLOOR.TYPE.FLOOR)
                    {
                        mapArray[x, y].walkMoveBit = walkFlag;
                    }
                    if ((mapArray[x - 1, y].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    { walkFlag |= (byte)DIRECTION.WEST; }
                    if ((mapArray[x + 1, y].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    { walkFlag |= (byte)DIRECTION.EAST; }
                    if ((mapArray[x, y - 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    { walkFlag |= (byte)DIRECTION.NORTH; }
                    if ((mapArray[x, y + 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    { walkFlag |= (byte)DIRECTION.SOUTH; }

                    if ((mapArray[x - 1, y - 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    {
                        if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.NORTHWEST;
                            }
                        }
                    }
                    if ((mapArray[x + 1, y - 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    {
                        if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.NORTHEAST;
                            }
                        }
                    }

                    if ((mapArray[x - 1, y + 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    {
                        if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.SOUTHWEST;
                            }
                        }
                    }
                    if ((mapArray[x + 1, y + 1].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    {
                        if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                           mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                walkFlag |= (byte)DIRECTION.SOUTHEAST;
                            }
                        }
                    }
                    if ((mapArray[x, y].floorBit) == (byte)FLOOR.TYPE.FLOOR ||
                        (mapArray[x, y].floorBit) == (byte)FLOOR.TYPE.ECTOZONE)
                    {
                        mapArray[x, y].flyMoveBit = walkFlag;
                        mapArray[x, y].rangeAttackBit = walkFlag;
                        mapArray[x, y].directAttackBit = walkFlag;
                    }
                }
            }
        }

        /// <summary>
        /// Adds diagonal passages around obstacle cells, then strips diagonals at slant-protected
        /// cells. For each ENTRANCE or ENTRANCE|WALL cell with isObstacles set, two orthogonal
        /// neighbours that meet at a corner get the diagonal between them in both directions: walk
        /// bits when both are FLOOR, fly and attack bits when both are FLOOR or ECTOZONE. Must run
        /// after WriteMoveData, which assigns the masks instead of ORing them.
        /// </summary>
        public void WriteMoveDataEx()
        {
            for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
            {
                for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                {
                    if (mapArray[x, y].floorBit == (byte)FLOOR.TYPE.ENTRANCE ||
                       mapArray[x, y].floorBit == ((byte)FLOOR.TYPE.ENTRANCE | (byte)FLOOR.TYPE.WALL))
                    {
                        if (mapArray[x, y].isObstacles != 0)
                        {
                            if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                            {
                                if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x, y - 1].walkMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].walkMoveBit |= (byte)DIRECTION.NORTHEAST;
                                }
                                if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x, y + 1].walkMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].walkMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                }
                            }
                            if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                            {
                                if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x, y - 1].walkMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].walkMoveBit |= (byte)DIRECTION.NORTHWEST;
                                }
                                if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x, y + 1].walkMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].walkMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                }
                            }
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                            {
                                if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x - 1, y].walkMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].walkMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                }
                                if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x + 1, y].walkMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].walkMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                }
                            }
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR)
                            {
                                if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x - 1, y].walkMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].walkMoveBit |= (byte)DIRECTION.NORTHWEST;
                                }
                                if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR)
                                {
                                    mapArray[x + 1, y].walkMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].walkMoveBit |= (byte)DIRECTION.NORTHEAST;
                                }
                            }
                            if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x, y - 1].flyMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].flyMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].directAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].directAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].rangeAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].rangeAttackBit |= (byte)DIRECTION.NORTHEAST;
                                }
                                if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x, y + 1].flyMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].flyMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].directAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].directAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].rangeAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].rangeAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                }
                            }
                            if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x, y - 1].flyMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].flyMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].directAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].directAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].rangeAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].rangeAttackBit |= (byte)DIRECTION.NORTHWEST;
                                }
                                if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x, y + 1].flyMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].flyMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].directAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].directAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].rangeAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].rangeAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                }
                            }
                            if (mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y - 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x - 1, y].flyMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].flyMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].directAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].directAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x - 1, y].rangeAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x, y - 1].rangeAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                }
                                if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x + 1, y].flyMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].flyMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].directAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].directAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x + 1, y].rangeAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x, y - 1].rangeAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                }
                            }
                            if (mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                               mapArray[x, y + 1].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                            {
                                if (mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x - 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x - 1, y].flyMoveBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].flyMoveBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].directAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].directAttackBit |= (byte)DIRECTION.NORTHWEST;
                                    mapArray[x - 1, y].rangeAttackBit |= (byte)DIRECTION.SOUTHEAST;
                                    mapArray[x, y + 1].rangeAttackBit |= (byte)DIRECTION.NORTHWEST;
                                }
                                if (mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.FLOOR ||
                                   mapArray[x + 1, y].floorBit == (byte)FLOOR.TYPE.ECTOZONE)
                                {
                                    mapArray[x + 1, y].flyMoveBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].flyMoveBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].directAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].directAttackBit |= (byte)DIRECTION.NORTHEAST;
                                    mapArray[x + 1, y].rangeAttackBit |= (byte)DIRECTION.SOUTHWEST;
                                    mapArray[x, y + 1].rangeAttackBit |= (byte)DIRECTION.NORTHEAST;
                                }
                            }
                        }
                    }
                }
            }

            // Second pass: each isSlantProtection cell loses a fixed set of walk bits, and each of
            // its four diagonal neighbours loses one walk bit. It runs after the additions above,
            // so protection wins over them.
            for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
            {
                for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                {
                    if (mapArray[x, y].isSlantProtection != 0)
                    {
                        mapArray[x, y].walkMoveBit &= unchecked((byte)~0xa5);
                        mapArray[x - 1, y - 1].walkMoveBit &= unchecked((byte)~0x20);
                        mapArray[x + 1, y - 1].walkMoveBit &= unchecked((byte)~0x80);
                        mapArray[x - 1, y + 1].walkMoveBit &= unchecked((byte)~0x01);
                        mapArray[x + 1, y + 1].walkMoveBit &= unchecked((byte)~0x04);
                    }
                }
            }
        }
        #endregion


        #endregion

        #region PlayerManager MapGenerateMethod

        /// <summary>
        /// Recomputes what is visible from the player in the game scene, or from the camera
        /// elsewhere. Inside a room every drawable cell of the room becomes visible and is marked
        /// on the minimap; in an aisle or doorway only the eight neighbours are. Items on visible
        /// cells are marked shown, and hidden TRAPGOLD enemies get their minimap flag. A zero
        /// position stops right after clearing the view.
        /// </summary>
        public void UpdatePlayer()
        {
            EnemyManager enemyMgr = EnemyManager.Instance;
            for (int y = MapDefine.MAP_CONTENTS_MIN_Y; y <= MapDefine.MAP_CONTENTS_MAX_Y; y++)
            {
                for (int x = MapDefine.MAP_CONTENTS_MIN_X; x <= MapDefine.MAP_CONTENTS_MAX_X; x++)
                {
                    mapArray[x, y].isViewmapBit = 0;
                }
            }

            POINT p;

            if (DfangUtil.GetSceneName() == "03_Game")
            {
                p = new POINT(PlayerManager.Instance.playerClass.position);
                if (p.IsZero)
                { return; }
                mapArray[p.x, p.y].isWalkmapBit = 1;
                mapArray[p.x, p.y].isMinimapBit = 1;
            }
            else
            {
                p = new POINT(PVPEngine.CameraPosition);
                if (p.IsZero)
                { return; }
            }

            // A doorway counts as outside the room here, so standing in it shows only the adjacent
            // cells.
            int nowRoom = mapArray[p.x, p.y].roomNo;
            if (nowRoom != 0 && mapArray[p.x, p.y].isDoorBit == 0)
            {
                foreach (KeyValuePair<int, int> kv in roomDict[nowRoom].maskPattern)
                {
                    int y = kv.Key / 128;
                    int x = kv.Key % 128;
                    if (mapArray[x, y].floorBit == 0 || mapArray[x, y].floorBit == ((byte)FLOOR.TYPE.ENTRANCE | (byte)FLOOR.TYPE.WALL))
                    {
                        continue;
                    }
                    mapArray[x, y].isViewmapBit = 1;
                    mapArray[x, y].isMinimapBit = 1;
                    if (mapArray[x, y].itemNo != 0 && itemDict.ContainsKey(mapArray[x, y].itemNo))
                    {
                        itemDict[mapArray[x, y].itemNo].isShowBit = 1;
                    }
                    if (mapArray[x, y].enemyNo != 0 && DfangUtil.GetSceneName() == "03_Game")
                    {
                        if (!enemyMgr.enemyClasses[mapArray[x, y].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = enemyMgr.enemyClasses[mapArray[x, y].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    int x = p.x + DirectionHelper.vec8[i, 0];
                    int y = p.y + DirectionHelper.vec8[i, 1];
                    if (mapArray[x, y].floorBit == 0 ||
                       mapArray[x, y].floorBit == (byte)FLOOR.TYPE.ENTRANCE ||
                        mapArray[x, y].floorBit == ((byte)FLOOR.TYPE.ENTRANCE | (byte)FLOOR.TYPE.WALL))
                    {
                        continue;
                    }
                    mapArray[x, y].isViewmapBit = 1;
                    mapArray[x, y].isMinimapBit = 1;
                    if (mapArray[x, y].itemNo != 0)
                    {
                        itemDict[mapArray[x, y].itemNo].isShowBit = 1;
                    }
                    if (mapArray[x, y].enemyNo != 0)
                    {
                        if (!enemyMgr.enemyClasses[mapArray[x, y].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = enemyMgr.enemyClasses[mapArray[x, y].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            // With map mask type 0 in the game scene, a rectangle from VIEW_RANGE + 1 cells left
            // and up of the player to VIEW_RANGE + 1 cells right and down is also made visible,
            // clipped to the array. Only view bits are set there, not minimap bits.
            if (DfangUtil.GetSceneName() == "03_Game" && RogueEngine.Instance.GetMapMaskType() == 0)
            {
                int tempx1 = PlayerManager.Instance.playerClass.position.x - (0 - MapDefine.VIEW_RANGE_X) + 1;
                int tempy2 = PlayerManager.Instance.playerClass.position.y - (0 - MapDefine.VIEW_RANGE_Y) + 1;
                int tempy1 = PlayerManager.Instance.playerClass.position.y + (0 - MapDefine.VIEW_RANGE_Y) - 1;
                for (int y = tempy1; y <= tempy2; y++)
                {
                    for (int x = PlayerManager.Instance.playerClass.position.x + (0 - MapDefine.VIEW_RANGE_X) - 1; x <= tempx1; x++)
                    {
                        if (POINTHelper.InMapArray(x, y))
                            mapArray[x, y].isViewmapBit = 1;
                    }
                }
            }
        }

        #endregion

        #region MapUtilMethod

        /// <summary>
        /// A cell is open to the player when no enemy stands on it and it has any walk direction at
        /// all; the direction of approach is not checked.
        /// </summary>
        public bool isMovablePlayer(int x, int y)
        {
            if (mapArray[x, y].enemyNo != 0)
            {
                return false;
            }
            if (mapArray[x, y].walkMoveBit != 0)
            {
                return true;
            }
            return false;
        }

        public bool IsMovableEnemy(EnemyClass target, POINT p)
        {
            return IsMovableEnemy(target.walkflyType, p.x, p.y);
        }
        /// <summary>
        /// walkFly 1 means flying and tests flyMoveBit; any other value tests walkMoveBit. A cell
        /// holding an enemy, or the player of the current scene's manager, is closed.
        /// </summary>
        public bool IsMovableEnemy(int walkFly, int x, int y)
        {
            if (mapArray[x, y].enemyNo != 0)
            {
                return false;
            }
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                if (PlayerManager.Instance.playerClass.position.Equals(x, y))
                {
                    return false;
                }
            }
            else
            {
                if (PVPEngine.playerManager.playerClass.position.Equals(x, y))
                {
                    return false;
                }
            }

            if (walkFly == 1)
            {
                //飛行
                if (mapArray[x, y].flyMoveBit != 0)
                {
                    return true;
                }
            }
            else
            {
                //地上
                if (mapArray[x, y].walkMoveBit != 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Traces a throw from (x, y) in direction and returns the landing cell. The trace stops on
        /// the first cell with an enemy and returns it, steps back one cell from an ENTRANCE-bit or
        /// empty cell, or ends when length runs out, 0 meaning no limit. pointValueOrg keeps the
        /// traced cell before adjustment. An ECTOZONE landing gives (0,0); a cell that cannot take
        /// an item moves to a random ready FLOOR neighbour, or (0,0) if none. Example: length 3
        /// east from (10,10) over floor lands at (13,10).
        /// </summary>
        public void throwPlayer(int x, int y, DIRECTION direction, int length, out POINTINT pointValue, out POINTINT pointValueOrg)
        {
            pointValue = new POINTINT(x, y, 0); //mapArrayのindex
            pointValueOrg = new POINTINT();
            int num = DirectionHelper.ConvDirectionToIndex(direction); //投げる方向の配列を取得
            bool isWait = false;
            while (true) //アイテムを投げる距離はこのループのlengthが切れるか、条件判定でループを抜けるまでループ(壁を抜けた距離、敵に当たった距離)を本来のマップ配列へ突っ込む
            {
                //index(x,y)にプレイヤーが投げた方向の値(北なら(0,-1))を足していく
                pointValue.x += DirectionHelper.vec8[num, 0];
                pointValue.y += DirectionHelper.vec8[num, 1];
                //敵に衝突(敵の位置を返す)
                if (mapArray[pointValue.x, pointValue.y].enemyNo != 0)
                {
                    // Value carries the enemy number; pointValueOrg stays at its default on a hit.
                    pointValue.Value = mapArray[pointValue.x, pointValue.y].enemyNo; //敵の位置を返す
                    return;
                }
                if ((mapArray[pointValue.x, pointValue.y].floorBit &
                    (byte)FLOOR.TYPE.ENTRANCE) > (byte)0)
                {
                    isWait = true;
                    break;
                }

                //何も存在しないならループを抜ける
                if (mapArray[pointValue.x, pointValue.y].floorBit == 0)
                {
                    isWait = true;
                    break;
                }
                //lengthが0以下になったらループを抜ける
                if (length != 0)
                {
                    length--;
                    if (length <= 0)
                    { break; }
                }
            }
            // isWait marks a stop on a blocking cell, and the last step is undone. Example: with a
            // wall at (12,10), a throw east from (10,10) comes to rest at (11,10).
            if (isWait)
            {
                //index(x,y)からプレイヤーが投げた方向の値(北なら(0,-1))を引く
                pointValue.x -= DirectionHelper.vec8[num, 0];
                pointValue.y -= DirectionHelper.vec8[num, 1];
            }
            pointValueOrg.Set(pointValue);
            if ((mapArray[pointValue.x, pointValue.y].floorBit &
                (byte)FLOOR.TYPE.ECTOZONE) > (byte)0)
            {
                pointValue.Set(0, 0);
                return;
            }

            if (IsItemPutDownReady(pointValue.x, pointValue.y))
            {
                return;
            }

            int tempX, tempY; //index初期化
            List<int> array = new List<int>();
            for (var i = 0; i < 8; i++) //8方向検査
            {
                tempX = pointValue.x + DirectionHelper.vec8[i, 0];
                tempY = pointValue.y + DirectionHelper.vec8[i, 1];
                if (((mapArray[tempX, tempY].floorBit &
                     (byte)FLOOR.TYPE.FLOOR) > (byte)0) &&
                     //アイテムが置けるかをチェック
                    IsItemPutDownReady(tempX, tempY))
                {
                    array.Add(i);
                }
            }
            if (array.Count == 0)
            {
                //配列上に何もない場合
                pointValue.Set(0, 0);
                return;
            }
            // One of the acceptable neighbour indexes is picked by RangeInt over the collected
            // list.
            num = array[RogueDataManager.Random.RangeInt(0, array.Count)];

            pointValue.x += DirectionHelper.vec8[num, 0];
            pointValue.y += DirectionHelper.vec8[num, 1];
        }

        /// <summary>
        /// Applies the throw rules to a known target: a blocked toPosition steps one cell back
        /// toward fromPosition on each axis that differs, then the ECTOZONE and free-cell rules
        /// apply. Example: from (5,5) to (8,5) with a wall at (8,5) gives (7,5) if it can take an
        /// item.
        /// </summary>
        public void DropPosition(POINT fromPosition, POINT toPosition, out POINT dropPoint)
        {
            dropPoint = new POINT(toPosition);
            bool isWait = false;
            if ((mapArray[dropPoint.x, dropPoint.y].floorBit &
                (byte)FLOOR.TYPE.ENTRANCE) > (byte)0)
            {
                isWait = true;
            }
            else if (mapArray[dropPoint.x, dropPoint.y].floorBit == 0)
            {
                isWait = true;
            }
            if (isWait)
            {
                if (toPosition.y < fromPosition.y)
                {
                    dropPoint.y++;
                }
                else if (toPosition.y > fromPosition.y)
                {
                    dropPoint.y--;
                }
                if (toPosition.x < fromPosition.x)
                {
                    dropPoint.x++;
                }
                else if (toPosition.x > fromPosition.x)
                {
                    dropPoint.x--;
                }
            }
            if ((mapArray[dropPoint.x, dropPoint.y].floorBit &
                (byte)FLOOR.TYPE.ECTOZONE) > (byte)0)
            {
                dropPoint.Set(0, 0);
                return;
            }

            if (IsItemPutDownReady(dropPoint.x, dropPoint.y))
            {
                return;
            }
            int tempX, tempY;
            List<int> array = new List<int>();
            for (var i = 0; i < 8; i++)
            {
                tempX = dropPoint.x + DirectionHelper.vec8[i, 0];
                tempY = dropPoint.y + DirectionHelper.vec8[i, 1];
                if (((mapArray[tempX, tempY].floorBit &
                     (byte)FLOOR.TYPE.FLOOR) > (byte)0) &&
                    IsItemPutDownReady(tempX, tempY))
                {
                    array.Add(i);
                }
            }
            if (array.Count == 0)
            {
                dropPoint.Set(0, 0);
                return;
            }
            int num = array[RogueDataManager.Random.RangeInt(0, array.Count)];
            dropPoint.x += DirectionHelper.vec8[num, 0];
            dropPoint.y += DirectionHelper.vec8[num, 1];
        }

        /// <summary>
        /// null for an empty cell; a number on the cell that is missing from itemDict makes the
        /// lookup throw.
        /// </summary>
        public RogueLib.MAP.ITEM.DATA getItemData(int x, int y)
        {
            int itemNo = mapArray[x, y].itemNo;
            if (itemNo == 0)
            {
                return null;
            }
            return itemDict[itemNo];
        }

        public void clearItem(int x, int y)
        {
            mapArray[x, y].itemNo = 0;
        }

        /// <summary>
        /// Registers mapItemData and puts it on the cell. A zero itemNo is first replaced with a
        /// free floor number; when none is free nothing is stored and false is returned. A nonzero
        /// itemNo is used as given, and Add throws if it is already taken.
        /// </summary>
        public bool dropItem(int x, int y, RogueLib.MAP.ITEM.DATA mapItemData)
        {
            if (mapItemData.itemNo == 0)
            {
                mapItemData.itemNo = FindNewItemNoForFloor();
            }
            if (mapItemData.itemNo != 0)
            {
                itemDict.Add(mapItemData.itemNo, mapItemData);
                mapArray[x, y].itemNo = (byte)mapItemData.itemNo;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The range here holds only 73, so the result is 73 when no item with a nonzero excelId
        /// uses that number, and 0 otherwise. Unlike FindNewItemNo, entries whose excelId is 0 do
        /// not count as using a number.
        /// </summary>
        public int FindNewItemNoForHaveEnemy()
        {
            List<int> vaildBuffer = new List<int>();
            for (int i = 73; i < 74; i++)
            {
                vaildBuffer.Add(i);
            }
            int idx;
            int[] bufferIdCheck = vaildBuffer.ToArray();
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> kv in itemDict)
            {
                if (kv.Value.excelId != 0)
                {
                    idx = Array.IndexOf(bufferIdCheck, kv.Value.itemNo); //itemDict.Keyと一致するindexを調べる
                    if (idx != -1)
                    {
                        bufferIdCheck[idx] = 0;
                    }
                }
            }
            for (int i = 0; i < vaildBuffer.Count; i++)
            {
                if (bufferIdCheck[i] != 0) //非合致がすなわちNoが一致しないということ
                {
                    return bufferIdCheck[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Same single-number range: a count of 1 gives [73] or an empty array, and any larger
        /// count always gives an empty array.
        /// </summary>
        public int[] FindNewItemNoForHaveEnemys(int count)
        {
            List<int> vaildBuffer = new List<int>();
            List<int> vb = new List<int>();

            for (int i = 73; i < 74; i++)
            {
                vb.Add(i);
            }
            int idx;
            int[] bufferIdCheck = vb.ToArray();
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> kv in itemDict)
            {
                if (kv.Value.excelId != 0)
                {
                    idx = Array.IndexOf(bufferIdCheck, kv.Value.itemNo);
                    if (idx != -1)
                    {
                        bufferIdCheck[idx] = 0;
                    }
                }
            }
            for (int i = 0; i < vb.Count; i++)
            {
                if (bufferIdCheck[i] != 0)
                {
                    vaildBuffer.Add(bufferIdCheck[i]);
                    if (vaildBuffer.Count == count)
                    {
                        return vaildBuffer.ToArray();
                    }
                }
            }
            vaildBuffer.Clear();
            return vaildBuffer.ToArray();
        }

        /// <summary>
        /// Registers the item under its existing itemNo without placing it on a cell; Add throws if
        /// that number is already a key.
        /// </summary>
        public void AddHaveEnemyItem(RogueLib.MAP.ITEM.DATA mapItemData)
        {
            itemDict.Add(mapItemData.itemNo, mapItemData);
        }

        /// <summary>
        /// First number from 74 to 254 not used by an item with a nonzero excelId, or 0 when all
        /// are taken. Example: items 74 and 75 in use give 76.
        /// </summary>
        public int FindNewItemNoForFloor()
        {
            List<int> vaildBuffer = new List<int>();
            for (int i = 74; i < byte.MaxValue; i++)
            {
                vaildBuffer.Add(i);
            }
            int idx;
            int[] bufferIdCheck = vaildBuffer.ToArray();
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> kv in itemDict)
            {
                if (kv.Value.excelId != 0)
                {
                    idx = Array.IndexOf(bufferIdCheck, kv.Value.itemNo); //itemDict.Keyと一致するindexを調べる
                    if (idx != -1)
                    {
                        bufferIdCheck[idx] = 0;
                    }
                }
            }
            for (int i = 0; i < vaildBuffer.Count; i++)
            {
                if (bufferIdCheck[i] != 0) //非合致がすなわちNoが一致しないということ
                {
                    return bufferIdCheck[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Up to count such numbers in ascending order; when fewer are free the result is empty
        /// rather than partial.
        /// </summary>
        public int[] FindNewItemNoForFloors(int count)
        {
            List<int> vaildBuffer = new List<int>();
            List<int> vb = new List<int>();
            for (int i = 74; i < byte.MaxValue; i++)
            {
                vb.Add(i);
            }
            int idx;
            int[] bufferIdCheck = vb.ToArray();
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> kv in itemDict)
            {
                if (kv.Value.excelId != 0)
                {
                    idx = Array.IndexOf(bufferIdCheck, kv.Value.itemNo);
                    if (idx != -1)
                    {
                        bufferIdCheck[idx] = 0;
                    }
                }
            }
            for (int i = 0; i < vb.Count; i++)
            {
                if (bufferIdCheck[i] != 0)
                {
                    vaildBuffer.Add(bufferIdCheck[i]);
                    if (vaildBuffer.Count == count)
                    {
                        return vaildBuffer.ToArray();
                    }
                }
            }
            vaildBuffer.Clear();
            return vaildBuffer.ToArray();
        }
        /// <summary>
        /// Reveals the trap on the cell; caughtTrap below does exactly the same.
        /// </summary>
        public void findTrap(int x, int y)
        {
            mapArray[x, y].isViewTrapBit = 1;
        }

        public void caughtTrap(int x, int y)
        {
            mapArray[x, y].isViewTrapBit = 1;
        }

        /// <summary>
        /// VIEWMAP marks every walkable or room cell on the minimap; VIEWMAPANDTRAP also reveals
        /// every trap; VIEWTRAP reveals traps only; VIEWITEM flags hidden TRAPGOLD enemies for the
        /// minimap; UNVIEWMAP marks walkable and room cells and unmarks all others. Unknown modes
        /// do nothing.
        /// </summary>
        public void SetDrawMapMode(string mode)
        {
            if (mode == "VIEWMAP")
            {
                for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                {
                    for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                    {
                        if (mapArray[x, y].walkMoveBit != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                        else if (mapArray[x, y].roomNo != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWMAPANDTRAP")
            {
                for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                {
                    for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                    {
                        if (mapArray[x, y].trapExcelId != 0 && mapArray[x, y].isViewTrapBit == 0)
                        {
                            mapArray[x, y].isViewTrapBit = 1;
                        }
                        if (mapArray[x, y].walkMoveBit != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                        else if (mapArray[x, y].roomNo != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWTRAP")
            {
                for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                {
                    for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                    {
                        if (mapArray[x, y].trapExcelId != 0 && mapArray[x, y].isViewTrapBit == 0)
                        {
                            mapArray[x, y].isViewTrapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWITEM")
            {
                EnemyManager enemyMgr = EnemyManager.Instance;
                for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                {
                    for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                    {
                        if (mapArray[x, y].enemyNo != 0 && !enemyMgr.enemyClasses[mapArray[x, y].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = enemyMgr.enemyClasses[mapArray[x, y].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            else if (mode == "UNVIEWMAP")
            {
                for (int y = (MapDefine.MAP_CONTENTS_MIN_Y); y <= (MapDefine.MAP_CONTENTS_MAX_Y); y++)
                {
                    for (int x = (MapDefine.MAP_CONTENTS_MIN_X); x <= (MapDefine.MAP_CONTENTS_MAX_X); x++)
                    {
                        if (mapArray[x, y].walkMoveBit != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                        else if (mapArray[x, y].roomNo != 0)
                        {
                            mapArray[x, y].isMinimapBit = 1;
                        }
                        else
                        {
                            mapArray[x, y].isMinimapBit = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks from position in direction and returns the last cell reached, stopping before a
        /// cell with an enemy or when the current cell's walk mask lacks that direction. Relies on
        /// DIRECTION values being the same bits WriteMoveData writes. Example: east from (3,3)
        /// along a corridor ending at (7,3) returns (7,3).
        /// </summary>
        public POINT calcStraightPosition(POINT position, DIRECTION direction)
        {
            POINT tempPosition = new POINT(position.x, position.y);

            int tableIndex = DirectionHelper.ConvDirectionToIndex(direction);
            while (true)
            {
                int tempX = tempPosition.x + DirectionHelper.vec8[tableIndex, 0];
                int tempY = tempPosition.y + DirectionHelper.vec8[tableIndex, 1];
                if (mapArray[tempX, tempY].enemyNo != 0)
                {
                    return tempPosition;
                }
                if ((mapArray[tempPosition.x, tempPosition.y].walkMoveBit &
                    (byte)direction) == (byte)0)
                {
                    return tempPosition;
                }
                tempPosition.x = tempX;
                tempPosition.y = tempY;
            }


        }

        /// <summary>
        /// True when the cell holds the gold item and no enemy stands on it.
        /// </summary>
        public bool IsCheckCleanGold(POINT target)
        {
            Master.Item goldMaster = ExcelDataManager.Instance.GetItemDataforGold();
            int itemNo = mapArray[target.x, target.y].itemNo;
            if (itemNo != 0 && itemDict[itemNo].excelId == goldMaster.Id)
            {
                int enemyNo = mapArray[target.x, target.y].enemyNo;
                if (enemyNo == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A random cell of the room containing (x, y); outside a room, or for a room with no
        /// positions, (x, y) itself.
        /// </summary>
        public POINT randPositionInRoomNo(int x, int y)
        {
            POINT retData = new POINT(x, y);
            if (mapArray[x, y].roomNo == 0)
            {
                return retData;
            }
            if (roomDict[mapArray[x, y].roomNo].position.Count == 0)
            {
                return retData;
            }
            int randData = RogueDataManager.Random.RangeInt(0, roomDict[mapArray[x, y].roomNo].position.Count);
            return roomDict[mapArray[x, y].roomNo].position[randData];
        }
        /// <summary>
        /// True when any cell of the room holds gold with no enemy on it; false outside a room.
        /// </summary>
        public bool isInRoomItemGold(int x, int y)
        {
            if (mapArray[x, y].roomNo == 0)
            {
                return false;
            }
            if (roomDict[mapArray[x, y].roomNo].position.Count == 0)
            {
                return false;
            }
            Master.Item goldMaster = ExcelDataManager.Instance.GetItemDataforGold();
            int count = roomDict[mapArray[x, y].roomNo].position.Count;
            POINT data;
            for (int i = 0; i < count; i++)
            {
                data = roomDict[mapArray[x, y].roomNo].position[i];
                if (mapArray[data.x, data.y].itemNo != 0 && itemDict[mapArray[data.x, data.y].itemNo].excelId == goldMaster.Id)
                {
                    if (mapArray[data.x, data.y].enemyNo != 0)
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }
        public bool IsItemGold(int x, int y)
        {
            Master.Item goldMaster = ExcelDataManager.Instance.GetItemDataforGold();
            if (mapArray[x, y].itemNo != 0 && itemDict[mapArray[x, y].itemNo].excelId == goldMaster.Id)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws teleport points at random until one lies in a different room from oldPosition and
        /// is not a doorway and holds no enemy, item, trap or goal. When oldPosition is outside any
        /// room, points outside rooms are rejected too, since their room number 0 equals the old
        /// one. Falls back to startPoint when every point fails.
        /// </summary>
        public POINT getPlayerTeleportPosition(POINT oldPosition)
        {
            int oldRoom = mapArray[oldPosition.x, oldPosition.y].roomNo;

            List<POINT> teleportPoints = new List<POINT>(teleportPointList);

            while (teleportPoints.Count != 0)
            {
                // The drawn point is removed from the working copy, so each point is tried at most
                // once and the loop ends.
                POINT newRoonPosition = RogueDataManager.Random.Lots(ref teleportPoints, 0);
                teleportPoints.Remove(newRoonPosition);
                //変更前と部屋NOが違うならテレポート
                if (mapArray[newRoonPosition.x, newRoonPosition.y].roomNo == oldRoom)
                {
                    continue;
                }
                //入口なら除外
                if (mapArray[newRoonPosition.x, newRoonPosition.y].isDoorBit != 0)
                {
                    continue;
                }
                //モンスターがいたら除外
                if (mapArray[newRoonPosition.x, newRoonPosition.y].enemyNo != 0)
                {
                    continue;
                }
                //アイテムがあったら除外
                if (mapArray[newRoonPosition.x, newRoonPosition.y].itemNo != 0)
                {
                    continue;
                }
                if (mapArray[newRoonPosition.x, newRoonPosition.y].trapExcelId != 0)
                {
                    continue;
                }
                if (mapArray[newRoonPosition.x, newRoonPosition.y].goalCommand != string.Empty)
                {
                    continue;
                }
                return newRoonPosition;
            }
            //見つけられません.
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError("no player teleport position");
            }
            return startPoint;
        }
        #endregion

        #region common
        /// <summary>
        /// A cell can take an item when it is walkable and holds no item, trap or goal; enemies on
        /// it do not matter.
        /// </summary>
        public bool IsItemPutDownReady(int x, int y)
        {
            if (mapArray[x, y].isWalkBit == 0)
            { return false; }
            //アイテムがないかチェック
            if (mapArray[x, y].itemNo != 0)
            { return false; }
            if (mapArray[x, y].trapExcelId != 0)
            { return false; }
            if (mapArray[x, y].goalCommand != string.Empty)
            { return false; }
            return true;
        }
        #endregion

        /// <summary>
        /// Room number of the cell, or 0 for aisles and doorways.
        /// </summary>
        public int IsInRoom(int x, int y)
        {
            if (mapArray[x, y].roomNo != 0 && mapArray[x, y].isDoorBit == 0)
            {
                return mapArray[x, y].roomNo;
            }
            return 0;
        }

        public int IsInRoom(POINT p)
        {
            return IsInRoom(p.x, p.y);
        }

        public string getWakeSoundName()
        {
            return (string)StageData.StepSoundName;
        }

        /// <summary>
        /// Turns the cell into a pitfall goal whose target is the second value of the stage's
        /// comma-separated NextStageParam, or stage 0 when that is empty. Example: "3,12" gives
        /// stageId 12.
        /// </summary>
        public void SetPitfall(int x, int y)
        {
            int stageId = 0;
            if (stageData.NextStageParam != string.Empty)
            {
                int[] stageParam = Array.ConvertAll<string, int>(stageData.NextStageParam.Split(','), value => { return Int32.Parse(value); });
                stageId = stageParam[1];
            }
            string json = "{\"type\":\"pitfall\",\"stageId\":" + stageId.ToString() + "}";
            mapArray[x, y].goalCommand = json;
        }

        public void SetNextStageId(int stageId)
        {
            Configure.Condition("Dev", () => 
            {
                UnityEngine.Debug.Log("<color=lime>SetNextStageId:" + nextStageId + " -> " + stageId + "</color>");
            });
            nextStageId = stageId;
        }

        /// <summary>
        /// Moves an enemy to a cell outside normal movement and queues the move animation. If the
        /// terrain at the destination does not suit the enemy, the nearest cell free right now is
        /// looked up through PathFinder.FindNearest with argument 10; when none is found the enemy
        /// teleports instead, otherwise an IDLE and a second move from the original target to that
        /// cell are queued. Then the grid, positions, room and target are updated and binding is
        /// cleared.
        /// </summary>
        public void MoveEnemy(EnemyClass e, POINT to)
        {
            e.movingOnlyFlag = true; //例外
            POINT from = e.position;
            DATA command = new DATA(RogueLib.COMMAND.ACTION.MOVEENEMY);
            command.targetNo = e.enemyNo;
            command.FromToDirection(from, to, e.direction);
            Helper.Add(command);

            byte enemyNo = mapArray[from.x, from.y].enemyNo;
            // The enemy is expected on its own cell; UnityEngine.Debug.Break pauses the editor
            // when it is not.
            if (enemyNo == 0)
            { UnityEngine.Debug.Break(); }

            // FloorIsMovable ignores occupants, so only terrain can force the fallback;
            // FloorIsMovableNow then also avoids occupied cells.
            if (FloorIsMovable(e.WalkFlyType)((PathFinder.P)to) == false)
            {
                POINT temp = to;
                to = this.PathFinder.FindNearest(to, 10, false, FloorIsMovableNow(e.WalkFlyType));
                if (to.x == 0 && to.y == 0)
                {
                    e.Teleport(true, false);
                    return;
                }
                Helper.Add(ACTION.IDLE);
                command = new DATA(ACTION.MOVEENEMY);
                command.targetNo = e.enemyNo;
                command.FromToDirection(temp, to, e.direction);
                Helper.Add(command);
            }

            // The number read from the old cell is written to the final cell, which may differ
            // from the requested one.
            mapArray[from.x, from.y].enemyNo = 0;
            mapArray[to.x, to.y].enemyNo = enemyNo;
            e.position.Set(to);
            e.saveNewPosition.Set(to);
            e.inRoomNo = mapArray[to.x, to.y].roomNo;
            e.targetPosition.Clear();
            e.ClearBind(); //ピットにハマっても敵の縛り値クリア
        }

        //埋める
        public void RemoveWall(int x, int y, DIRECTION dir, int range)
        {
            // Digs range cells in direction starting at (x, y) itself: each becomes walkable FLOOR
            // with base chip 1 and no upper layers. Then the outline of the square at distance
            // range is redrawn, the masks in the square are rebuilt, and the player is flagged to
            // reroute. Example: from (10,10) east with range 2, (10,10) and (11,10) are dug and
            // the outline spans 8 to 12 on both axes.
            int tempX, tempY;
            POINT p = new POINT();
            int tableIndex = DirectionHelper.ConvDirectionToIndex(dir);
            tempX = x;
            tempY = y;
            for (int i = 0; i < range; i++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    mapArray[p.x, p.y].floorBit = (byte)FLOOR.TYPE.FLOOR;
                    mapArray[p.x, p.y].isWalkBit = 1;
                    mapArray[p.x, p.y].baseMapChipId = 1;
                    mapArray[p.x, p.y].backMapChipId = 0;
                    mapArray[p.x, p.y].backFrontMapChipId = 0;
                    mapArray[p.x, p.y].frontMapChipId = 0;
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.RemoveMapchipBack(p.x, p.y);
                    MapChipManager.Instance.RemoveMapchipBackFront(p.x, p.y);
                    MapChipManager.Instance.RemoveMapchipFront(p.x, p.y);
                    MiniMapManager.Instance.UpdateFloor(p.x, p.y, mapArray[p.x, p.y].floorBit);
                }
                tempX += DirectionHelper.vec8[tableIndex, 0];
                tempY += DirectionHelper.vec8[tableIndex, 1];
            }
            // Only the square's outline is redrawn: left and right columns, then top and bottom
            // rows, with corners drawn twice.
            tempX = x - range;
            tempY = y - range;
            for (; tempY <= y + range; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }

            tempX = x + range;
            tempY = y - range;
            for (; tempY <= y + range; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {

                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y - range;
            tempX = x - range;
            for (; tempX <= x + range; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y + range;
            tempX = x - range;
            for (; tempX <= x + range; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }

            for (tempY = y - range; tempY <= y + range; tempY++)
            {
                for (tempX = x - range; tempX <= x + range; tempX++)
                {
                    p.Set(tempX, tempY);
                    if (p.InMapPoint())
                    {
                        WriteMoveData(p.x, p.y);
                    }
                }
            }
            WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        /// <summary>
        /// Same as RemoveWall, but a cell on the line is dug only if its floorBit equals ENTRANCE +
        /// WALL; other cells are passed over while the line goes on.
        /// </summary>
        public void RemoveRockWall(int x, int y, DIRECTION dir, int range)
        {
            int tempX, tempY;
            POINT p = new POINT();
            int tableIndex = DirectionHelper.ConvDirectionToIndex(dir);
            tempX = x;
            tempY = y;
            for (int i = 0; i < range; i++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint() && (mapArray[p.x, p.y].floorBit == (byte)FLOOR.TYPE.ENTRANCE + (byte)FLOOR.TYPE.WALL))
                {
                    mapArray[p.x, p.y].floorBit = (byte)FLOOR.TYPE.FLOOR;
                    mapArray[p.x, p.y].isWalkBit = 1;
                    mapArray[p.x, p.y].baseMapChipId = 1;
                    mapArray[p.x, p.y].backMapChipId = 0;
                    mapArray[p.x, p.y].backFrontMapChipId = 0;
                    mapArray[p.x, p.y].frontMapChipId = 0;
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.RemoveMapchipBack(p.x, p.y);
                    MapChipManager.Instance.RemoveMapchipBackFront(p.x, p.y);
                    MapChipManager.Instance.RemoveMapchipFront(p.x, p.y);
                    MiniMapManager.Instance.UpdateFloor(p.x, p.y, mapArray[p.x, p.y].floorBit);
                }
                tempX += DirectionHelper.vec8[tableIndex, 0];
                tempY += DirectionHelper.vec8[tableIndex, 1];
            }
            tempX = x - range;
            tempY = y - range;
            for (; tempY <= y + range; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }

            tempX = x + range;
            tempY = y - range;
            for (; tempY <= y + range; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {

                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y - range;
            tempX = x - range;
            for (; tempX <= x + range; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y + range;
            tempX = x - range;
            for (; tempX <= x + range; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }

            for (tempY = y - range; tempY <= y + range; tempY++)
            {
                for (tempX = x - range; tempX <= x + range; tempX++)
                {
                    p.Set(tempX, tempY);
                    if (p.InMapPoint())
                    {
                        WriteMoveData(p.x, p.y);
                    }
                }
            }
            WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        /// <summary>
        /// Digs the whole square of radius range around (x, y), leaving ECTOZONE cells as they are
        /// unless filledInFlag is set. The outline one cell further out is redrawn and masks are
        /// rebuilt over that larger square, because the new floor changes the wall shapes and
        /// diagonals of cells just outside the dug area.
        /// </summary>
        public void RemoveWall8(int x, int y, int range, bool filledInFlag)
        {
            int tempX, tempY;
            POINT p = new POINT();

            for (tempY = y - range; tempY <= y + range; tempY++)
            {
                for (tempX = x - range; tempX <= x + range; tempX++)
                {
                    p.Set(tempX, tempY);
                    if (p.InMapPoint())
                    {
                        //オフスクールの薄壁に穴をあけるときのみ、通路にしない場合があるので退避。
                        //通路は偶数扱いなので、
                        //通路自体から穴をあけると「元は通路ではなかったが通路として扱われる[ここが最近追加した動作]」不具合が起こる可能性あり。要確認。
                        if (filledInFlag || mapArray[p.x, p.y].floorBit != (byte)FLOOR.TYPE.ECTOZONE)
                        {
                            mapArray[p.x, p.y].floorBit = (byte)FLOOR.TYPE.FLOOR;
                            mapArray[p.x, p.y].isWalkBit = 1;
                            mapArray[p.x, p.y].baseMapChipId = 1;
                            mapArray[p.x, p.y].backMapChipId = 0;
                            mapArray[p.x, p.y].backFrontMapChipId = 0;
                            mapArray[p.x, p.y].frontMapChipId = 0;
                            MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                            MapChipManager.Instance.RemoveMapchipBack(p.x, p.y);
                            MapChipManager.Instance.RemoveMapchipBackFront(p.x, p.y);
                            MapChipManager.Instance.RemoveMapchipFront(p.x, p.y);
                            MiniMapManager.Instance.UpdateFloor(p.x, p.y, mapArray[p.x, p.y].floorBit);
                        }
                    }
                }
            }
            // bug #34152 壁穴を1マス大きく上書き
            tempX = x - range - 1;
            tempY = y - range - 1;
            for (; tempY <= y + range + 1; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }

            tempX = x + range + 1;
            tempY = y - range - 1;
            for (; tempY <= y + range + 1; tempY++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {

                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y - range - 1;
            tempX = x - range - 1;
            for (; tempX <= x + range + 1; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            tempY = y + range + 1;
            tempX = x - range - 1;
            for (; tempX <= x + range + 1; tempX++)
            {
                p.Set(tempX, tempY);
                if (p.InMapPoint())
                {
                    baseWriteMapchipId(p.x, p.y);
                    MapChipManager.Instance.ChangeMapchipBase(p.x, p.y, mapArray[p.x, p.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(p.x, p.y, mapArray[p.x, p.y].backMapChipId);
                }
            }
            // 壁穴の影響を受けたマスの壁移動可能情報を更新する。
            for (tempY = y - range - 1; tempY <= y + range + 1; tempY++)
            {
                for (tempX = x - range - 1; tempX <= x + range + 1; tempX++)
                {
                    p.Set(tempX, tempY);
                    if (p.InMapPoint())
                    {
                        WriteMoveData(p.x, p.y);
                    }
                }
            }
            WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        /// <summary>
        /// If targetPoint is one of the eight cells around nowPoint and the terrain allows an
        /// attack that way (range mask for walkfly 1, direct mask otherwise), adds that direction
        /// to nowDirection and the opposite one to targetDirection. Adding acts as setting the bit,
        /// since the bit is first checked to be clear in nowDirection. A target that is not
        /// adjacent leaves both unchanged.
        /// </summary>
        public void AddDirection(POINT nowPoint, int walkfly, POINT targetPoint, ref byte nowDirection, ref byte targetDirection)
        {
            for (int i = 0; i < 8; i++)
            {
                if ((nowPoint + DirectionHelper.dir8[i]).Equals(targetPoint))
                {
                    DIRECTION direction = DirectionHelper.CalcHeadToward(nowPoint, targetPoint);
                    if (walkfly == 1)
                    {
                        //飛行
                        if ((mapArray[nowPoint.x, nowPoint.y].rangeAttackBit & (byte)direction) != 0 &&
                            (nowDirection & (byte)direction) == 0)
                        {
                            nowDirection += (byte)direction;
                            targetDirection += (byte)DirectionHelper.InvertDirection(direction);
                        }
                    }
                    else
                    {
                        //地上
                        if ((mapArray[nowPoint.x, nowPoint.y].directAttackBit & (byte)direction) != 0 &&
                            (nowDirection & (byte)direction) == 0)
                        {
                            nowDirection += (byte)direction;
                            targetDirection += (byte)DirectionHelper.InvertDirection(direction);
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Chooses chips for a cell after digging. A cell with the FLOOR bit gets a random variant
        /// of base chip 1 and no back chip. Otherwise an 8-bit shape is built from its neighbours
        /// in AreaDiff order, the first ending in the highest bit, with a bit set for FLOOR or
        /// ECTOZONE; ChipTable turns the shape into an index into the stage chip list, which gives
        /// the back chip. Example: only the first neighbour open gives shape 128, only the last
        /// gives 1.
        /// </summary>
        private void baseWriteMapchipId(int x, int y)
        {
            //通路
            if ((mapArray[x, y].floorBit &
                (byte)FLOOR.TYPE.FLOOR) > (byte)0)
            {
                mapArray[x, y].baseMapChipId = baseGetMapChipNo(1,
                    ref StageDataManager.Instance.GetMapchipNoData(stageData.MapchipName).randomChipNoDataDict);
                mapArray[x, y].backMapChipId = 0;
                return;
            }

            bool isFromEntoFloor = mapArray[x, y].floorBit == (byte)FLOOR.TYPE.ENTRANCE ? true : false;
            //隣接部分を見つけてビット演算大爆発
            int bitVector = 0; //(00000000)2
            int tempX, tempY;
            bool f = false;

            //開始8
            for (var i = 0; i < 8; i++)
            {
                bitVector <<= 1; //左に1bitずらす
                tempX = x + MapChipTableData.AreaDiff[i, 0]; // index値
                tempY = y + MapChipTableData.AreaDiff[i, 1];
                //i(0-8)番目の値が1なら隣接する場所は通路
                if ((mapArray[tempX, tempY].floorBit & (byte)FLOOR.TYPE.FLOOR) > (byte)0)
                {
                    //右に1bitデータを入れる
                    bitVector += 0x01;
                }
                else if ((mapArray[tempX, tempY].floorBit & (byte)FLOOR.TYPE.ECTOZONE) > (byte)0)
                {
                    bitVector += 0x01;
                    f = true;
                }
            }
            // A cell next to ECTOZONE keeps its chips unless it is a plain ENTRANCE.
            if (f && !isFromEntoFloor)
            {
                return;
            }
            //ビット演算大爆発終了
            short chipNo = (short)MapChipTableData.ChipTable[bitVector];
            mapArray[x, y].backMapChipId = StageDataManager.Instance.GetMapchipNoData(StageData.MapchipName).mapChipNoDataList[
                chipNo];
        }

        #region MapGenerateSupport

        /// <summary>
        /// This method returns one mapchip number.
        /// (not support range parameter like this "20:1:50")
        /// no match the argument will be return mapChipNo on the method's argument.
        /// </summary>
        /// <param name="mapChipNo">target number</param>
        /// <param name="mapchipDict"></param>
        /// <returns></returns>
        private int baseGetMapChipNo(int mapChipNo, ref Dictionary<int, int[]> mapchipDict)
        {
            // 0 and numbers without an entry are returned unchanged; otherwise one entry of a copy
            // of the list is drawn through Lots.
            if (mapChipNo == 0 || !mapchipDict.ContainsKey(mapChipNo))
            {
                return mapChipNo;
            }
            List<int> temp = new List<int>(mapchipDict[mapChipNo]);
            //temp list, limit to lots 1.
            return RogueDataManager.Random.Lots(ref temp, 1);
        }

        #endregion

        #region MapManagerAdapter
        public void MoveEnemy(EnemyClass e, int x, int y)
        {
            MoveEnemy(e, new POINT(x, y));
        }

        /// <summary>
        /// The enemy on the cell from the current scene's manager, else the player in the game
        /// scene, else null.
        /// </summary>
        public CharacterData GetCharacterAt(POINT p)
        {
            CharacterData target = null;
            byte enemyNo = mapArray[p.x, p.y].enemyNo;
            if (enemyNo != 0)
            {
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    target = EnemyManager.Instance.enemyClasses[enemyNo];
                }
                else
                {
                    target = PVPEngine.enemyManager.enemyClasses[enemyNo];
                }
            }
            else if (DfangUtil.GetSceneName() == "03_Game" && PlayerManager.Instance.playerClass.position == p)
            {
                target = PlayerManager.Instance.playerClass;
            }
            return target;
        }

        public bool FloorIsAnywhere(ref RogueLib.MAP.FLOOR cell)
        {
            return true;
        }
        /// <summary>
        /// Walkable, in an aisle or exactly on a door (isDoorBit 1), and free of enemies.
        /// </summary>
        public bool FloorIsOnewayable(ref RogueLib.MAP.FLOOR cell)
        {
            return FloorIsWalkable(ref cell) && (cell.roomNo == 0 || cell.isDoorBit == 1) && cell.enemyNo == 0;
        }
        public bool FloorIsWalkable(ref RogueLib.MAP.FLOOR cell)
        {
            return cell.walkMoveBit != 0;
        }
        public bool FloorIsFlyable(ref RogueLib.MAP.FLOOR cell)
        {
            return cell.flyMoveBit != 0;
        }
        public bool FloorIsWalkableNow(ref RogueLib.MAP.FLOOR cell)
        {
            return FloorIsWalkable(ref cell) && cell.enemyNo == 0;
        }
        public bool FloorIsFlyableNow(ref RogueLib.MAP.FLOOR cell)
        {
            return FloorIsFlyable(ref cell) && cell.enemyNo == 0;
        }
        public bool FloorIsTeleportable(ref RogueLib.MAP.FLOOR cell)
        {
            return cell.isTeleportBit != 0;
        }
        public bool FloorIsAisle(ref RogueLib.MAP.FLOOR cell)
        {
            return cell.roomNo == 0 || cell.isDoorBit != 0;
        }
        public bool FloorIsRoom(ref RogueLib.MAP.FLOOR cell)
        {
            return cell.roomNo != 0;
        }

        /// <summary>
        /// Bounds of the whole array, not of the content area.
        /// </summary>
        private bool inner(PathFinder.P p)
        {
            return 0 <= p.x && 0 <= p.y && p.x < MapDefine.MAP_MAX_X && p.y < MapDefine.MAP_MAX_Y;
        }
        private bool onPlayer(PathFinder.P p)
        {
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                return p == new PathFinder.P(PlayerManager.Instance.playerClass.position);
            }
            else
            {
                return p == new PathFinder.P(PVPEngine.playerManager.playerClass.position);
            }
        }
        public bool FloorIsAnywhere(PathFinder.P p)
        {
            return inner(p);
        }
        public bool FloorIsOnewayable(PathFinder.P p)
        {
            return inner(p) && FloorIsOnewayable(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsWalkable(PathFinder.P p)
        {
            return inner(p) && FloorIsWalkable(ref mapArray[p.x, p.y]);
        }
        /// <summary>
        /// The Now variants also close cells that hold an enemy or the current scene's player.
        /// </summary>
        public bool FloorIsWalkableNow(PathFinder.P p)
        {
            return inner(p) && !onPlayer(p) && FloorIsWalkableNow(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsFlyable(PathFinder.P p)
        {
            return inner(p) && FloorIsFlyable(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsFlyableNow(PathFinder.P p)
        {
            return inner(p) && !onPlayer(p) && FloorIsFlyableNow(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsTeleportable(PathFinder.P p)
        {
            return inner(p) && FloorIsTeleportable(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsAisle(PathFinder.P p)
        {
            return inner(p) && FloorIsAisle(ref mapArray[p.x, p.y]);
        }
        public bool FloorIsRoom(PathFinder.P p)
        {
            return inner(p) && FloorIsRoom(ref mapArray[p.x, p.y]);
        }
        /// <summary>
        /// Picks the flying or walking terrain test; FloorIsMovableNow below also excludes occupied
        /// cells.
        /// </summary>
        public System.Predicate<PathFinder.P> FloorIsMovable(WALKFLY flag)
        {
            return flag == WALKFLY.FLY ? new System.Predicate<PathFinder.P>(FloorIsFlyable) : new System.Predicate<PathFinder.P>(FloorIsWalkable);
        }
        public System.Predicate<PathFinder.P> FloorIsMovableNow(WALKFLY flag)
        {
            return flag == WALKFLY.FLY ? new System.Predicate<PathFinder.P>(FloorIsFlyableNow) : new System.Predicate<PathFinder.P>(FloorIsWalkableNow);
        }

        /// <summary>
        /// Builds a step cost for PathFinder: 1 when predicate accepts the destination, 9999
        /// otherwise. Unless slantAnywhere, a diagonal step also costs 9999 when the source cell's
        /// flyMoveBit lacks that direction; this diagonal check reads the fly mask whichever
        /// predicate is passed. Example: a step from (4,4) to (5,5) passes only if flyMoveBit at
        /// (4,4) has the matching bit.
        /// </summary>
        public PathFinder.Stepable MakeWalkableFunc(System.Predicate<PathFinder.P> predicate, bool slantAnywhere = false)
        {
            return (from, to) =>
            {
                if (!slantAnywhere && (from.x != to.x) && (from.y != to.y))
                {
                    if ((mapArray[from.x, from.y].flyMoveBit & (byte)(to - from).ToDir()) == 0)
                    {
                        return 9999;
                    }
                }
                return (predicate(to)) ? 1 : 9999;
            };
        }
        public PathFinder.Stepable StepOnewayable()
        {
            return MakeWalkableFunc(FloorIsOnewayable);
        }
        public PathFinder.Stepable StepWalkable()
        {
            return MakeWalkableFunc(FloorIsWalkable);
        }
        public PathFinder.Stepable StepFlyable()
        {
            return MakeWalkableFunc(FloorIsFlyable);
        }
        public PathFinder.Stepable StepWalkableNow()
        {
            return MakeWalkableFunc(FloorIsWalkableNow);
        }
        public PathFinder.Stepable StepFlyableNow()
        {
            return MakeWalkableFunc(FloorIsFlyableNow);
        }
        /// <summary>
        /// Throw paths skip the diagonal corner check and only need flyable destinations.
        /// </summary>
        public PathFinder.Stepable StepThrowable()
        {
            return MakeWalkableFunc(FloorIsFlyable, true);
        }
        public PathFinder.Stepable StepThrowableNow()
        {
            return MakeWalkableFunc(FloorIsFlyableNow, true);
        }
        #endregion
    }
}
