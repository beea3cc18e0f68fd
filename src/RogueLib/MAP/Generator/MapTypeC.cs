/*
 * Builds one dungeon floor from room templates and writes it into the MapManager singleton.
 * CreateFloor runs a random walk over a small grid of cells, fills each cell with a template whose
 * doors cover its links, places the templates as rectangles, joins them with hallways and records
 * start, goal, enemy, item, trap and event points. GenerateMap retries CreateFloor until it
 * succeeds and then calls WriteMap, which draws tiles from the roomDataList, roomRectList and
 * hallwayList that attempt left behind. Directions are indexed 0 north, 1 south, 2 east, 3 west,
 * with door bits 1, 2, 4, 8 in RoomData.Direction.
 */
namespace RogueLib.MAP.Generator
{
    using Master;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// mapTempArray, keepBaseMapChipId, FillBase, baseGetMapChipNo, WriteMapchipId and
    /// DriverParamRoomSplitter are inherited from MapBase, while the tile grid written to is
    /// rmm.mapArray.
    /// </summary>
    internal class MapTypeC : MapBase
    {
        /// <summary>
        /// Both singletons are fetched afresh at the start of every CreateFloor attempt; WriteMap
        /// reuses them, so it is only valid after CreateFloor has run.
        /// </summary>
        private MapManager rmm;
        private StageDataManager sdm;
        /// <summary>
        /// One template per connection slot, indexed like connectionRoomList in CreateFloor; when a
        /// boss room is configured it occupies the last index, maxRoomNo - 1.
        /// </summary>
        private List<RoomData> roomDataList;
        private int roomCountMax;
        /// <summary>
        /// Placed rectangle of each slot, same index as roomDataList; positions are relative while
        /// rooms are being placed and are shifted into map coordinates later in CreateFloor.
        /// </summary>
        private List<CRECT> roomRectList;
        /// <summary>
        /// Every accepted hallway, from the walk's own links and from the extra-hallway pass;
        /// WriteMap carves each one and marks both end points as doors.
        /// </summary>
        private List<HALLWAY> hallwayList;
        /// <summary>
        /// Opposite direction by index: north 0 and south 1 swap, east 2 and west 3 swap, so a link
        /// set from room A to room B on side d is mirrored on B's side reverseDirection[d].
        /// </summary>
        private int[] reverseDirection = new int[] { 1, 0, 3, 2 };
        /// <summary>
        /// Grid step per direction index; north decreases y (linkY[0] = -1) and east increases x
        /// (linkX[2] = 1).
        /// </summary>
        private int[] linkX = new int[] { 0, 0, 1, -1 };
        private int[] linkY = new int[] { -1, 1, 0, 0 };
        /// <summary>
        /// Inclusive grid bounds for the walk: x stays in -1..1 and y in -2..2, a 3-wide by 5-tall
        /// grid that the floorRoom array of the extra-hallway pass mirrors with column = x + 1 and
        /// row = y + 2.
        /// </summary>
        private int[] minmaxX = new int[] { -1, 1 };
        private int[] minmaxY = new int[] { -2, 2 };
        /// <summary>
        /// Occupancy grid for the extra-hallway pass, indexed [x, y] over 42 columns and 68 rows,
        /// matching the centring arithmetic in CreateFloor; 1 marks room cells, 2 marks hallway
        /// cells and 0 is free.
        /// </summary>
        private int[,] floorMap = new int[42, 68];

        /// <summary>
        /// Picks a random template from lotsList whose door bits cover every linked side of a slot.
        /// Returns null when the list is empty or nothing qualifies, which CreateFloor treats as a
        /// failed attempt for the random pool and as a fallback signal for the fixed pool.
        /// </summary>
        private RoomData LotsRoom(ref List<RoomData> lotsList, int[] directionArray, bool removeFlag = false)
        {
            if (lotsList.Count == 0)
            {
                return null;
            }
            // Each side with a link (not -1) adds its bit: north 1, south 2, east 4, west 8. A
            // slot linked north and east gets mask 5.
            byte direction = 0;
            if (directionArray[0] != -1)
            {
                direction = (byte) (direction | 1);
            }
            if (directionArray[1] != -1)
            {
                direction = (byte) (direction | 2);
            }
            if (directionArray[2] != -1)
            {
                direction = (byte) (direction | 4);
            }
            if (directionArray[3] != -1)
            {
                direction = (byte) (direction | 8);
            }
            // Superset test: a template qualifies when it has at least the required doors. With
            // mask 5, Direction 7 (north, south, east) passes since 7 & 5 == 5, but Direction 4
            // fails since 4 & 5 == 4.
            List<RoomData> list = lotsList.FindAll(new Predicate<RoomData>((RoomData dt) => ((dt.Direction & direction) == direction)));
            if (list.Count == 0)
            {
                return null;
            }
            // The index is drawn with list.Count as the bound, the same way every other random
            // list pick in this class is made.
            int index = RogueDataManager.Random.RangeInt(0, list.Count);
            if (removeFlag)
            {
                RoomData item = list[index];
                list.Remove(item);
                return item;
            }
            return list[index];
        }

        /// <summary>
        /// Exchanges two values and reports success; WriteMap uses it to order a hallway segment's
        /// end coordinates ascending before filling cells between them.
        /// </summary>
        private bool SwapValue<T>(ref T a, ref T b)
        {
            try
            {
                T temp = a;
                a = b;
                b = temp;
                return true;
            }
            catch
            {
            }
            return false;
        }

        public MapTypeC()
        {
        }

        /// <summary>
        /// Calls CreateFloor until an attempt succeeds, then WriteMap. retryCount is compared
        /// before it is incremented, so the exception fires on the 102nd failed attempt, when the
        /// old value 101 first exceeds 100.
        /// </summary>
        public override bool GenerateMap()
        {
            int retryCount = 0;
            while (true)
            {
                if (this.CreateFloor())
                {
                    this.WriteMap();
                    return true;
                }
                if (retryCount++ > 100)
                {
                    throw new Exception("100回再作成してもだめでした！");
                }
            }
        }

        /// <summary>
        /// One full layout attempt. Returns false only when no random-pool template fits a slot;
        /// layouts that exhaust the walk's boss retries or break the size limits restart the layout
        /// loop inside instead of returning. On success the chosen templates, their rectangles and
        /// hallways are left in the fields for WriteMap, and the per-room point lists are appended
        /// to rmm.
        /// </summary>
        private bool CreateFloor()
        {
            int posX;
            int posY;
            this.rmm = MapManager.Instance;
            this.sdm = StageDataManager.Instance;
            StageData stageData = this.rmm.StageData;
            // DriverParam is a JSON object; roomCount, extraHallway and bossRoomGroupId are read
            // from it below.
            JObject driverParam = JsonConvert.DeserializeObject<JObject>(stageData.DriverParam);
            try
            {
                // roomCount is either a single number or a range "a-b". For "4-6" the draw is
                // RangeInt(4, 7), passing b + 1 as the bound.
                string[] strArray = driverParam["roomCount"].ToString().Split(new char[] { '-' });
                if (strArray.Length > 1)
                {
                    this.rmm.maxRoomNo = RogueDataManager.Random.RangeInt(int.Parse(strArray[0]), int.Parse(strArray[1]) + 1);
                }
                else
                {
                    this.rmm.maxRoomNo = int.Parse(strArray[0]);
                }
            }
            catch
            {
                // A missing or malformed roomCount is only logged; rmm.maxRoomNo then keeps
                // whatever value it already held.
                Debug.LogError("stageのdriverParamが異常(roomCount):" + stageData.DriverParam);
            }
            // Extra hallways are on unless extraHallway is present and parses to 0.
            bool extraHallwayFlag = true;
            if (driverParam["extraHallway"] != null && (int.Parse(driverParam["extraHallway"].ToString()) == 0))
            {
                extraHallwayFlag = false;
            }
            RoomData bossRoomData = null;
            DIRECTION bossDirection = DIRECTION.NONE;
            // With a boss group configured and non-empty, one template of that group is drawn, and
            // one of its doors is chosen as the side the walk's final link must enter through.
            if (driverParam["bossRoomGroupId"] != null)
            {
                int roomGroupId = int.Parse(driverParam["bossRoomGroupId"].ToString().Trim());
                List<RoomData> bossRoomList = this.sdm.roomDataList.FindAll(new Predicate<RoomData>((RoomData dt) => (dt.GroupId == roomGroupId)));
                if (bossRoomList.Count != 0)
                {
                    int bossIndex = RogueDataManager.Random.RangeInt(0, bossRoomList.Count);
                    bossRoomData = bossRoomList[bossIndex];
                    List<DIRECTION> directionList = new List<DIRECTION>();
                    // Each door bit is mapped to the opposite direction because bossDirection is
                    // the step taken from the previous room: a boss door on the north (bit 1) is
                    // reached by stepping SOUTH, which the switch below turns into linkDirection
                    // 1.
                    if ((bossRoomData.Direction & 1) != 0)
                    {
                        directionList.Add(DIRECTION.SOUTH);
                    }
                    if ((bossRoomData.Direction & 2) != 0)
                    {
                        directionList.Add(DIRECTION.NORTH);
                    }
                    if ((bossRoomData.Direction & 4) != 0)
                    {
                        directionList.Add(DIRECTION.WEST);
                    }
                    if ((bossRoomData.Direction & 8) != 0)
                    {
                        directionList.Add(DIRECTION.EAST);
                    }
                    bossDirection = RogueDataManager.Random.Lots<DIRECTION>(ref directionList, 0);
                    // Reserves one extra slot for the boss, so the walk creates the configured
                    // number of ordinary rooms plus the boss at index maxRoomNo - 1.
                    this.rmm.maxRoomNo++;
                }
            }
            // Each pass of this loop is a fresh layout; continue rebuilds from an empty connection
            // list when the walk gives up on the boss link or the placed floor is too large.
            while (true)
            {
                // Slot i gets roomNo i; sides left at -1 are unlinked. direction records links
                // between rooms, hallwayDirection only those that will get a hallway drawn, which
                // at this stage are the walk's own steps.
                List<CCONNECTION> connectionRoomList = new List<CCONNECTION>(this.rmm.maxRoomNo);
                for (int i = 0; i < this.rmm.maxRoomNo; i++)
                {
                    CCONNECTION newConnection = new CCONNECTION {
                        roomNo = i
                    };
                    connectionRoomList.Add(newConnection);
                }
                // Walker state: roomNo is the room the walker stands in, roomCount the number of
                // rooms created so far (room 0 already exists at grid cell (0,0)), and retry
                // limits failed boss links per layout.
                int roomNo = 0;
                int roomCount = 1;
                posX = 0;
                posY = 0;
                int retry = 10;
                bool restart = false;
                List<int> directionLotsList = new List<int>(4);
                // Each iteration either creates room roomCount next to the walker or, if the
                // chosen side is already linked, moves the walker into that neighbour without
                // creating anything.
                while (roomCount < this.rmm.maxRoomNo)
                {
                    directionLotsList.Clear();
                    // At the left edge only east is offered, at the right edge only west,
                    // elsewhere both.
                    if (posX == this.minmaxX[0])
                    {
                        directionLotsList.Add(2);
                    }
                    else if (posX == this.minmaxX[1])
                    {
                        directionLotsList.Add(3);
                    }
                    else
                    {
                        directionLotsList.Add(2);
                        directionLotsList.Add(3);
                    }
                    // Vertical steps are entered twice, so in the middle column and away from the
                    // top and bottom rows the pick has four vertical entries against two
                    // horizontal ones, a 2 in 3 chance of moving north or south.
                    if (posY == this.minmaxY[0])
                    {
                        directionLotsList.Add(1);
                        directionLotsList.Add(1);
                    }
                    else if (posY == this.minmaxY[1])
                    {
                        directionLotsList.Add(0);
                        directionLotsList.Add(0);
                    }
                    else
                    {
                        directionLotsList.Add(0);
                        directionLotsList.Add(0);
                        directionLotsList.Add(1);
                        directionLotsList.Add(1);
                    }
                    if (directionLotsList.Count == 0)
                    {
                        if (--retry < 0)
                        {
                            restart = true;
                            break;
                        }
                        posX = 0;
                        posY = 0;
                        roomNo = 0;
                        continue;
                    }
                    bool isBossLink = false;
                    int linkDirection = directionLotsList[RogueDataManager.Random.RangeInt(0, directionLotsList.Count)];
                    // A free side means the neighbouring cell is empty, because every ordinary
                    // room is linked to all occupied neighbours by the scan below when it is
                    // created; that lets the walk add rooms without comparing positions.
                    if (connectionRoomList[roomNo].direction[linkDirection] == -1)
                    {
                        // When only the boss slot remains, the randomly picked direction is
                        // replaced by the boss entrance direction, but only after the random pick
                        // has landed on a free side.
                        if ((roomCount == (this.rmm.maxRoomNo - 1)) && (bossDirection != DIRECTION.NONE))
                        {
                            isBossLink = true;
                            switch (bossDirection)
                            {
                                case DIRECTION.NORTH:
                                    linkDirection = 0;
                                    break;

                                case DIRECTION.SOUTH:
                                    linkDirection = 1;
                                    break;

                                case DIRECTION.EAST:
                                    linkDirection = 2;
                                    break;

                                case DIRECTION.WEST:
                                    linkDirection = 3;
                                    break;
                            }
                            // If the forced side is already taken, the walker returns to room 0
                            // and tries again, keeping the links made so far; on the eleventh such
                            // failure retry drops below zero and the whole layout is rebuilt.
                            if (connectionRoomList[roomNo].direction[linkDirection] != -1)
                            {
                                if (--retry < 0)
                                {
                                    restart = true;
                                    break;
                                }
                                posX = 0;
                                posY = 0;
                                roomNo = 0;
                                continue;
                            }
                        }
                        // Links both rooms in both arrays, so this step becomes a hallway; the new
                        // room's side reverseDirection[linkDirection] points back at the walker's
                        // room.
                        connectionRoomList[roomNo].direction[linkDirection] = roomCount;
                        connectionRoomList[roomNo].hallwayDirection[linkDirection] = roomCount;
                        connectionRoomList[roomCount].direction[this.reverseDirection[linkDirection]] = roomNo;
                        connectionRoomList[roomCount].hallwayDirection[this.reverseDirection[linkDirection]] = roomNo;
                        // The walker moves onto the new room, which stores its grid position so
                        // later lookups can find the room by cell.
                        posX += this.linkX[linkDirection];
                        posY += this.linkY[linkDirection];
                        connectionRoomList[roomCount].position.x = posX;
                        connectionRoomList[roomCount].position.y = posY;
                        roomNo = roomCount;
                        // For ordinary rooms, each of the four neighbouring cells is probed and
                        // any room already there is linked in direction only, not
                        // hallwayDirection; these links make a slot's door requirement include
                        // every neighbour and become candidates for extra hallways. The boss room
                        // skips this, so the walk links it only to the room it was entered from.
                        if (!isBossLink)
                        {
                            // posX and posY are shifted in place (north, south, east, then west)
                            // because the Find lambdas capture them; the final step restores the
                            // new room's own position.
                            posY--;
                            if (connectionRoomList[roomNo].direction[0] == -1)
                            {
                                CCONNECTION connection = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => (((dt.position.x == posX) && (dt.position.y == posY)))));
                                if (connection != null)
                                {
                                    connectionRoomList[roomNo].direction[0] = connection.roomNo;
                                    connectionRoomList[connection.roomNo].direction[1] = roomNo;
                                }
                            }
                            posY += 2;
                            if (connectionRoomList[roomNo].direction[1] == -1)
                            {
                                CCONNECTION connection2 = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => (((dt.position.x == posX) && (dt.position.y == posY)))));
                                if (connection2 != null)
                                {
                                    connectionRoomList[roomNo].direction[1] = connection2.roomNo;
                                    connectionRoomList[connection2.roomNo].direction[0] = roomNo;
                                }
                            }
                            posY--;
                            posX++;
                            if (connectionRoomList[roomNo].direction[2] == -1)
                            {
                                CCONNECTION connection3 = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => (((dt.position.x == posX) && (dt.position.y == posY)))));
                                if (connection3 != null)
                                {
                                    connectionRoomList[roomNo].direction[2] = connection3.roomNo;
                                    connectionRoomList[connection3.roomNo].direction[3] = roomNo;
                                }
                            }
                            posX -= 2;
                            if (connectionRoomList[roomNo].direction[3] == -1)
                            {
                                CCONNECTION connection4 = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => (((dt.position.x == posX) && (dt.position.y == posY)))));
                                if (connection4 != null)
                                {
                                    connectionRoomList[roomNo].direction[3] = connection4.roomNo;
                                    connectionRoomList[connection4.roomNo].direction[2] = roomNo;
                                }
                            }
                            posX++;
                        }
                        roomCount++;
                        continue;
                    }
                    // The chosen side is already linked, so the walker moves into that room; this
                    // can follow links added by the neighbour scan as well as the walk's own
                    // steps.
                    roomNo = connectionRoomList[roomNo].direction[linkDirection];
                    posX = connectionRoomList[roomNo].position.x;
                    posY = connectionRoomList[roomNo].position.y;
                }
                if (restart)
                {
                    continue;
                }
                // Group ids for fixed rooms and for the random pool; every template in the listed
                // random groups goes into one shared pool.
                List<int> fixRoomList = this.DriverParamRoomSplitter(stageData.FixedRoomGroupId);
                List<int> rndRoomGroupIdList = this.DriverParamRoomSplitter(stageData.RandomRoomGroupId);
                List<RoomData> randomRoomList = new List<RoomData>();
                for (int groupIndex = 0; groupIndex < rndRoomGroupIdList.Count; groupIndex++)
                {
                    int itemId = rndRoomGroupIdList[groupIndex];
                    randomRoomList.AddRange(this.sdm.roomDataList.FindAll(new Predicate<RoomData>((RoomData dt) => (dt.GroupId == itemId))));
                }
                // Fills one template per slot in slot order. A slot's requirement is its direction
                // array, so a template must have a door on every side that faces a linked
                // neighbour.
                this.roomDataList = new List<RoomData>(this.rmm.maxRoomNo);
                for (int connectionIndex = 0; connectionIndex < this.rmm.maxRoomNo; connectionIndex++)
                {
                    // The boss slot has exactly one link at this point, on the side chosen from
                    // the boss template's own doors, so it takes the drawn template without a
                    // LotsRoom check.
                    if ((connectionIndex == (this.rmm.maxRoomNo - 1)) && (bossDirection != DIRECTION.NONE))
                    {
                        this.roomDataList.Add(bossRoomData);
                    }
                    else
                    {
                        // While fixed groups remain, each slot draws one and removes it whether or
                        // not it fits; if no template of that group fits the slot's links, the
                        // slot falls back to the random pool.
                        if (fixRoomList.Count > 0)
                        {
                            int fixGroupId = RogueDataManager.Random.Lots<int>(ref fixRoomList, 0);
                            List<RoomData> lotsList = this.sdm.roomDataList.FindAll(new Predicate<RoomData>((RoomData dt) => (dt.GroupId == fixGroupId)));
                            fixRoomList.Remove(fixGroupId);
                            RoomData fixedRoom = this.LotsRoom(ref lotsList, connectionRoomList[connectionIndex].direction, true);
                            if (fixedRoom != null)
                            {
                                this.roomDataList.Add(fixedRoom);
                                continue;
                            }
                        }
                        // Random-pool picks are not removed, so the same template can fill several
                        // slots.
                        RoomData randomRoom = this.LotsRoom(ref randomRoomList, connectionRoomList[connectionIndex].direction, false);
                        if (randomRoom == null)
                        {
                            Configure.Condition("Dev",
                                delegate
                                {
                                    Debug.Log("生成する方法が無い :" + stageData.DungeonId +" " + stageData.RandomRoomGroupId);
                                }
                            );
                            // No template in the random pool fits this slot's links; the attempt
                            // fails and GenerateMap starts a new one.
                            return false;
                        }
                        this.roomDataList.Add(randomRoom);
                    }
                }
                // Adds further links between rooms whose templates have spare doors: straight
                // links go into direction, L-shaped links to a diagonal neighbour go into
                // exdirection. Hallways for them are only built later, after the rooms are placed.
                if (extraHallwayFlag)
                {
                    // Grid of slot numbers by walk position, with column = x + 1 and row = y + 2;
                    // -1 marks an empty cell. A boss room that was stepped outside x -1..1 or y
                    // -2..2 is not in this grid.
                    int[,] floorRoom = new int[3, 5];
                    for (int row = 0; row < 5; row++)
                    {
                        for (int column = 0; column < 3; column++)
                        {
                            int x = column - 1;
                            int y = row - 2;
                            CCONNECTION gridConnection = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => dt.isPosition(new CPOINT(x, y))));
                            if (gridConnection != null)
                            {
                                floorRoom[column, row] = gridConnection.roomNo;
                            }
                            else
                            {
                                floorRoom[column, row] = -1;
                            }
                        }
                    }
                    // Rows 0 to 3 only, since every check looks at row + 1 or further down; row 4
                    // has nothing below it.
                    for (int row = 0; row < 4; row++)
                    {
                        for (int column = 0; column < 3; column++)
                        {
                            if (floorRoom[column, row] != -1)
                            {
                                int gridRoomNo = floorRoom[column, row];
                                // Door bits of the template in this cell; a side is used only when
                                // its door bit is set and isAnyDirection returns false for it.
                                int roomDirection = roomDataList[gridRoomNo].Direction;
                                CCONNECTION gridConnection = connectionRoomList.Find(new Predicate<CCONNECTION>((CCONNECTION dt) => (dt.isRoom(gridRoomNo))));
                                // East: link to the next cell if its template has a west door that
                                // isAnyDirection reports free; otherwise, from the left column
                                // only, try the cell two columns over, giving a link that spans
                                // the middle column.
                                if (!gridConnection.isAnyDirection(2) && ((roomDirection & 4) != 0))
                                {
                                    if ((column < 2) && ((floorRoom[column + 1, row] != -1) && (!connectionRoomList[floorRoom[column + 1, row]].isAnyDirection(3) && ((roomDataList[floorRoom[column + 1, row]].Direction & 8) != 0))))
                                    {
                                        gridConnection.direction[2] = floorRoom[column + 1, row];
                                        connectionRoomList[floorRoom[column + 1, row]].direction[3] = floorRoom[column, row];
                                    }
                                    else if (((column < 1) && (floorRoom[column + 2, row] != -1)) && (!connectionRoomList[floorRoom[column + 2, row]].isAnyDirection(3) && ((roomDataList[floorRoom[column + 2, row]].Direction & 8) != 0)))
                                    {
                                        gridConnection.direction[2] = floorRoom[column + 2, row];
                                        connectionRoomList[floorRoom[column + 2, row]].direction[3] = floorRoom[column, row];
                                    }
                                }
                                // South: the cell directly below, then, when row < 3, the cell two
                                // rows below, each needing a north door on the other template.
                                if (!gridConnection.isAnyDirection(1) && ((roomDirection & 2) != 0))
                                {
                                    if (((floorRoom[column, row + 1] != -1) && (!connectionRoomList[floorRoom[column, row + 1]].isAnyDirection(0) && ((roomDataList[floorRoom[column, row + 1]].Direction & 1) != 0))))
                                    {
                                        gridConnection.direction[1] = floorRoom[column, row + 1];
                                        connectionRoomList[floorRoom[column, row + 1]].direction[0] = floorRoom[column, row];
                                    }
                                    if (((row < 3) && (floorRoom[column, row + 2] != -1)) && (!connectionRoomList[floorRoom[column, row + 2]].isAnyDirection(0) && ((roomDataList[floorRoom[column, row + 2]].Direction & 1) != 0)))
                                    {
                                        gridConnection.direction[1] = floorRoom[column, row + 2];
                                        connectionRoomList[floorRoom[column, row + 2]].direction[0] = floorRoom[column, row];
                                    }
                                }
                                // Diagonal neighbour down and to the left. If the cell to the left
                                // is empty, this room's west door can meet the diagonal room's
                                // north door; if the cell below is empty, this room's south door
                                // can meet its east door.
                                if ((column > 0) && (floorRoom[column - 1, row + 1] != -1))
                                {
                                    if ((floorRoom[column - 1, row] == -1) && (!gridConnection.isAnyDirection(3) && ((roomDirection & 8) != 0)) && (!connectionRoomList[floorRoom[column - 1, row + 1]].isAnyDirection(0) && ((roomDataList[floorRoom[column - 1, row + 1]].Direction & 1) != 0)))
                                    {
                                        gridConnection.exdirection[3] = floorRoom[column - 1, row + 1];
                                        connectionRoomList[floorRoom[column - 1, row + 1]].exdirection[0] = floorRoom[column, row];
                                    }
                                    if ((floorRoom[column, row + 1] == -1) && (!gridConnection.isAnyDirection(1) && ((roomDirection & 2) != 0)) && (!connectionRoomList[floorRoom[column - 1, row + 1]].isAnyDirection(2) && ((roomDataList[floorRoom[column - 1, row + 1]].Direction & 4) != 0)))
                                    {
                                        gridConnection.exdirection[1] = floorRoom[column - 1, row + 1];
                                        connectionRoomList[floorRoom[column - 1, row + 1]].exdirection[2] = floorRoom[column, row];
                                    }
                                }
                                // Mirror case for the diagonal down and to the right: east door to
                                // its north door when the right cell is empty, south door to its
                                // west door when the cell below is empty.
                                if ((column < 2) && (floorRoom[column + 1, row + 1] != -1))
                                {
                                    if ((floorRoom[column + 1, row] == -1) && (!gridConnection.isAnyDirection(2) && ((roomDirection & 4) != 0)) && (!connectionRoomList[floorRoom[column + 1, row + 1]].isAnyDirection(0) && ((roomDataList[floorRoom[column + 1, row + 1]].Direction & 1) != 0)))
                                    {
                                        gridConnection.exdirection[2] = floorRoom[column + 1, row + 1];
                                        connectionRoomList[floorRoom[column + 1, row + 1]].exdirection[0] = floorRoom[column, row];
                                    }
                                    if ((floorRoom[column, row + 1] == -1) && (!gridConnection.isAnyDirection(1) && ((roomDirection & 2) != 0)) && (!connectionRoomList[floorRoom[column + 1, row + 1]].isAnyDirection(3) && ((roomDataList[floorRoom[column + 1, row + 1]].Direction & 8) != 0)))
                                    {
                                        gridConnection.exdirection[1] = floorRoom[column + 1, row + 1];
                                        connectionRoomList[floorRoom[column + 1, row + 1]].exdirection[3] = floorRoom[column, row];
                                    }
                                }
                            }
                        }
                    }
                }
                // Fresh rectangles and placed flags for every slot; refFloorMapping fills them by
                // walking hallwayDirection from slot 0, which reaches every slot because each room
                // the walk created got a hallwayDirection link to an existing room.
                this.roomRectList = new List<CRECT>(this.rmm.maxRoomNo);
                bool[] roomMappingFlagArray = new bool[this.rmm.maxRoomNo];
                for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                {
                    this.roomRectList.Add(new CRECT());
                    roomMappingFlagArray[rectIndex] = false;
                }
                this.refFloorMapping(ref this.roomDataList, ref connectionRoomList, ref this.roomRectList, ref roomMappingFlagArray, 0, 0, -1);
                // Finds the smallest x and y over all placed rectangles so the layout can be
                // shifted away from negative coordinates.
                CPOINT offset = new CPOINT(int.MaxValue, int.MaxValue);
                for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                {
                    offset.x = Math.Min(offset.x, this.roomRectList[rectIndex].x);
                    offset.y = Math.Min(offset.y, this.roomRectList[rectIndex].y);
                }
                // offset.x = 3 - min x and offset.y = 5 - min y; a minimum x of -10 gives offset.x
                // = 2 + 10 + 1 = 13.
                offset.x = ((2 - offset.x) + 1);
                offset.y = ((4 - offset.y) + 1);
                for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                {
                    this.roomRectList[rectIndex].moveDifference(offset);
                }
                // Hallways along hallwayDirection only, the walk's own links. Each pair is built
                // once; refCreateHallway skips a pair already in hallwayList.
                this.hallwayList = new List<HALLWAY>();
                for (int hallwayRoomNo = 0; hallwayRoomNo < this.rmm.maxRoomNo; hallwayRoomNo++)
                {
                    this.refCreateHallway(ref this.roomDataList, ref connectionRoomList, ref this.roomRectList, ref this.hallwayList, hallwayRoomNo);
                }
                // A hallway whose span from point[1] to point[pointCount - 2] crosses any room
                // rectangle is given a slider and moved until its middle segment, point[3] to
                // point[4], crosses no room.
                for (int hallwayIndex = 0; hallwayIndex < this.hallwayList.Count; hallwayIndex++)
                {
                    bool isCollision = false;
                    for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                    {
                        if (this.roomRectList[rectIndex].isCollision(this.hallwayList[hallwayIndex].point[1], this.hallwayList[hallwayIndex].point[this.hallwayList[hallwayIndex].pointCount - 2]))
                        {
                            isCollision = true;
                            break;
                        }
                    }
                    if (isCollision)
                    {
                        this.hallwayList[hallwayIndex].createSlider();
                        int slide = -1;
                        do
                        {
                            isCollision = false;
                            this.hallwayList[hallwayIndex].moveSlider(slide);
                            for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                            {
                                if (this.roomRectList[rectIndex].isCollision(this.hallwayList[hallwayIndex].point[3], this.hallwayList[hallwayIndex].point[4]))
                                {
                                    isCollision = true;
                                    if (slide > 0)
                                    {
                                        // The argument to moveSlider alternates sign and grows:
                                        // -1, 2, -3, 4, -5 and so on, one step per failed check.
                                        slide = -(slide + 1);
                                    }
                                    else
                                    {
                                        slide = -slide + 1;
                                    }
                                    break;
                                }
                            }
                        }
                        while (isCollision);
                    }
                }
                // Bounds of all rooms; the checks below treat floorRect.w and floorRect.h as far
                // edges, so w - x and h - y are the extents.
                CRECT floorRect = new CRECT();
                for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                {
                    floorRect.CheckSize(this.roomRectList[rectIndex].x, this.roomRectList[rectIndex].y, this.roomRectList[rectIndex].w, this.roomRectList[rectIndex].h);
                }
                // A floor 35 or more wide, or 57 or more tall, is thrown away and a new layout is
                // walked; only room rectangles count here.
                if ((floorRect.w - floorRect.x) >= 35)
                {
                    continue;
                }
                if ((floorRect.h - floorRect.y) >= 57)
                {
                    continue;
                }
                // Centres the floor in the 42 by 68 map. With x = 3 and w = 33 (extent 30), moveX
                // = (42 - 33 + 3) / 2 - 3 = 3, so the left edge moves to 6. Rooms and hallways get
                // the same shift.
                int moveX = ((42 - floorRect.w) + floorRect.x) / 2;
                int moveY = ((68 - floorRect.h) + floorRect.y) / 2;
                moveX -= floorRect.x;
                moveY -= floorRect.y;
                for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                {
                    this.roomRectList[rectIndex].moveDifference(moveX, moveY);
                }
                for (int hallwayIndex = 0; hallwayIndex < this.hallwayList.Count; hallwayIndex++)
                {
                    this.hallwayList[hallwayIndex].moveDifference(moveX, moveY);
                }
                // floorMap is filled from the final positions: 1 over each room rectangle
                // including its dx and dy edges, 2 along each existing hallway.
                if (extraHallwayFlag)
                {
                    for (int rectIndex = 0; rectIndex < this.rmm.maxRoomNo; rectIndex++)
                    {
                        for (int mapY = this.roomRectList[rectIndex].y; mapY <= this.roomRectList[rectIndex].dy; mapY++)
                        {
                            for (int mapX = this.roomRectList[rectIndex].x; mapX <= this.roomRectList[rectIndex].dx; mapX++)
                            {
                                this.floorMap[mapX, mapY] = 1;
                            }
                        }
                    }
                    // Only segments from point[1] to point[pointCount - 2] are marked, leaving out
                    // the first and last point, the same span isHitHallwayAndWrite tests and
                    // writes.
                    for (int hallwayIndex = 0; hallwayIndex < this.hallwayList.Count; hallwayIndex++)
                    {
                        for (int pointIndex = 1; pointIndex < (this.hallwayList[hallwayIndex].pointCount - 2); pointIndex++)
                        {
                            int x = this.hallwayList[hallwayIndex].point[pointIndex].x;
                            int y = this.hallwayList[hallwayIndex].point[pointIndex].y;
                            int nextX = this.hallwayList[hallwayIndex].point[pointIndex + 1].x;
                            int nextY = this.hallwayList[hallwayIndex].point[pointIndex + 1].y;
                            if (x == nextX)
                            {
                                if (y < nextY)
                                {
                                    for (int mapY = y; mapY <= nextY; mapY++)
                                    {
                                        this.floorMap[x, mapY] = 2;
                                    }
                                }
                                else
                                {
                                    for (int mapY = nextY; mapY <= y; mapY++)
                                    {
                                        this.floorMap[x, mapY] = 2;
                                    }
                                }
                            }
                            else if (x < nextX)
                            {
                                for (int mapX = x; mapX <= nextX; mapX++)
                                {
                                    this.floorMap[mapX, y] = 2;
                                }
                            }
                            else
                            {
                                for (int mapX = nextX; mapX <= x; mapX++)
                                {
                                    this.floorMap[mapX, y] = 2;
                                }
                            }
                        }
                    }
                    // A direction link with no hallway (from the neighbour scan or the extra pass)
                    // becomes a straight extra hallway; an exdirection link becomes an L-shaped
                    // one. Both ends of a pair reach this loop, and the lookup inside each method
                    // skips a pair that already has a hallway.
                    for (int linkRoomNo = 0; linkRoomNo < this.rmm.maxRoomNo; linkRoomNo++)
                    {
                        for (int direction = 0; direction < 4; direction++)
                        {
                            if ((connectionRoomList[linkRoomNo].direction[direction] != -1) && (connectionRoomList[linkRoomNo].hallwayDirection[direction] == -1))
                            {
                                this.refCreateHallwayEx1(ref this.floorMap, ref this.roomDataList, ref connectionRoomList, ref this.roomRectList, ref this.hallwayList, linkRoomNo, direction);
                            }
                            if (connectionRoomList[linkRoomNo].exdirection[direction] != -1)
                            {
                                this.refCreateHallwayEx2(ref this.floorMap, ref this.roomDataList, ref connectionRoomList, ref this.roomRectList, ref this.hallwayList, linkRoomNo, direction);
                            }
                        }
                    }
                }
                // Template slots are now split into rooms for MapManager: ParseRoom may find
                // several areas in one template, and each area gets its own number counting up
                // from 1, reusing roomNo as the counter.
                roomNo = 0;
                for (int roomIndex = 0; roomIndex < this.rmm.maxRoomNo; roomIndex++)
                {
                    this.sdm.DecodeTmx(this.roomDataList[roomIndex].TmxFileName);
                    StageDataManager.TmxData tmxData = this.sdm.tmxDataDict[this.roomDataList[roomIndex].TmxFileName];
                    List<List<POINT>> roomAreaList = this.ParseRoom(tmxData);
                    // Areas are numbered in the order ParseRoom found them, scanning rows top to
                    // bottom.
                    foreach (List<POINT> roomArea in roomAreaList)
                    {
                        roomNo++;
                        if (!this.rmm.roomDict.ContainsKey(roomNo))
                        {
                            this.rmm.roomDict.Add(roomNo, new RogueLib.MAP.ROOM.DATA());
                        }
                        this.rmm.roomDict[roomNo].eventCommand = this.roomDataList[roomIndex].EventCommand;
                        // eventCommand is rewritten on every pass, while lots counts are only set
                        // the first time a room number appears.
                        if (!this.rmm.roomLotsCountDict.ContainsKey(roomNo))
                        {
                            MapManager.LotsCount lotsCount;
                            lotsCount = new MapManager.LotsCount();
                            lotsCount.enemy = this.roomDataList[roomIndex].EnemyLotsCount;
                            lotsCount.item = this.roomDataList[roomIndex].ItemLotsCount;
                            lotsCount.trap = this.roomDataList[roomIndex].TrapLotsCount;
                            this.rmm.roomLotsCountDict.Add(roomNo, lotsCount);
                        }
                        // chipIndex advances over every chip in row-major order, inside the area
                        // or not, so it stays aligned with the template's chip list; chip (chipX,
                        // chipY) lands at map cell (rect.x + chipX, rect.y + chipY).
                        int chipIndex = 0;
                        for (int chipY = 0; chipY < this.roomDataList[roomIndex].Height; chipY++)
                        {
                            for (int chipX = 0; chipX < this.roomDataList[roomIndex].Width; chipX++)
                            {
                                if (roomArea.Contains(new POINT(chipX, chipY)))
                                {
                                    // The low four bits of startgoal are a start marker: 1 adds a
                                    // start and teleport point, 2 also makes it the forced start.
                                    if ((tmxData.mapChipDataList[chipIndex].startgoal & 15) == 1)
                                    {
                                        this.rmm.startPointList.Add(new POINT(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY));
                                        this.rmm.teleportPointList.Add(new POINT(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY));
                                    }
                                    if ((tmxData.mapChipDataList[chipIndex].startgoal & 15) == 2)
                                    {
                                        this.rmm.startForcedPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        this.rmm.startPointList.Add(new POINT(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY));
                                        this.rmm.teleportPointList.Add(new POINT(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY));
                                    }
                                    // The high four bits hold a goal value, shifted down:
                                    // startgoal 0x30 gives a goal with Value 3.
                                    if ((tmxData.mapChipDataList[chipIndex].startgoal & 240) != 0)
                                    {
                                        POINTINT goalPoint;
                                        goalPoint = new POINTINT();
                                        goalPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        goalPoint.Value = (tmxData.mapChipDataList[chipIndex].startgoal & 240) >> 4;
                                        this.rmm.goalPointList.Add(goalPoint);
                                    }
                                    // control bit 1 clears isTeleportBit on that cell.
                                    if ((tmxData.mapChipDataList[chipIndex].control & 1) != 0)
                                    {
                                        this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].isTeleportBit = 0;
                                    }
                                    // The high nibble of control selects the enemy facing: 0x10
                                    // west, 0x20 east, 0x30 north, 0x40 south, 80 (decimal, equal
                                    // to 0x50) north-west, 0x60 north-east, 0x70 south-west, 0x80
                                    // south-east; other values leave it unchanged.
                                    if ((tmxData.mapChipDataList[chipIndex].control & 240) != 0)
                                    {
                                        byte enemyDirectionBit = (byte) (tmxData.mapChipDataList[chipIndex].control & 240);
                                        if (enemyDirectionBit == 0x10)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.WEST;
                                        }
                                        else if (enemyDirectionBit == 0x20)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.EAST;
                                        }
                                        else if (enemyDirectionBit == 0x30)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.NORTH;
                                        }
                                        else if (enemyDirectionBit == 0x40)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.SOUTH;
                                        }
                                        else if (enemyDirectionBit == 80)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.NORTHWEST;
                                        }
                                        else if (enemyDirectionBit == 0x60)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.NORTHEAST;
                                        }
                                        else if (enemyDirectionBit == 0x70)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.SOUTHWEST;
                                        }
                                        else if (enemyDirectionBit == 0x80)
                                        {
                                            this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].enemyDirection = DIRECTION.SOUTHEAST;
                                        }
                                    }
                                    // damageCommand is copied for every chip in the area.
                                    this.rmm.mapArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].damageCommand = tmxData.mapChipDataList[chipIndex].damageCommand;
                                    // specialtype exactly 3 sets monsterHouse 2; any other odd
                                    // value sets 1; even values leave it as it was.
                                    if (tmxData.mapChipDataList[chipIndex].specialtype == 3)
                                    {
                                        this.mapTempArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].monsterHouse = 2;
                                    }
                                    else if ((tmxData.mapChipDataList[chipIndex].specialtype & 1) != 0)
                                    {
                                        this.mapTempArray[this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY].monsterHouse = 1;
                                    }
                                    // Enemy, trap and item markers are grouped by room number in
                                    // rmm dictionaries, each list created on first use.
                                    if (tmxData.mapChipDataList[chipIndex].enemyType != 0)
                                    {
                                        POINTINT enemyPoint = new POINTINT();
                                        enemyPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        enemyPoint.Value = tmxData.mapChipDataList[chipIndex].enemyType;
                                        if (!this.rmm.enemyPointDictList.ContainsKey(roomNo))
                                        {
                                            this.rmm.enemyPointDictList.Add(roomNo, new List<POINTINT>());
                                        }
                                        this.rmm.enemyPointDictList[roomNo].Add(enemyPoint);
                                    }
                                    if (tmxData.mapChipDataList[chipIndex].trapType != 0)
                                    {
                                        POINTINT trapPoint = new POINTINT();
                                        trapPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        trapPoint.Value = tmxData.mapChipDataList[chipIndex].trapType;
                                        if (!this.rmm.trapPointDictList.ContainsKey(roomNo))
                                        {
                                            this.rmm.trapPointDictList.Add(roomNo, new List<POINTINT>());
                                        }
                                        this.rmm.trapPointDictList[roomNo].Add(trapPoint);
                                    }
                                    if (tmxData.mapChipDataList[chipIndex].itemType != 0)
                                    {
                                        POINTINT itemPoint = new POINTINT();
                                        itemPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        itemPoint.Value = tmxData.mapChipDataList[chipIndex].itemType;
                                        if (!this.rmm.itemPointDictList.ContainsKey(roomNo))
                                        {
                                            this.rmm.itemPointDictList.Add(roomNo, new List<POINTINT>());
                                        }
                                        this.rmm.itemPointDictList[roomNo].Add(itemPoint);
                                    }
                                    if (tmxData.mapChipDataList[chipIndex].eventCommand != string.Empty)
                                    {
                                        POINTSTRING eventPoint = new POINTSTRING();
                                        eventPoint.Set(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY);
                                        eventPoint.Value = tmxData.mapChipDataList[chipIndex].eventCommand;
                                        if (!this.rmm.eventPointDictList.ContainsKey(roomNo))
                                        {
                                            this.rmm.eventPointDictList.Add(roomNo, new List<POINTSTRING>());
                                        }
                                        this.rmm.eventPointDictList[roomNo].Add(eventPoint);
                                    }
                                    // A chip counts as part of the room when it has a roomId, or
                                    // when its floortype is neither 1 nor 3, the two floortypes
                                    // WriteMap always gives floorBit 0x10.
                                    if ((tmxData.mapChipDataList[chipIndex].roomId != 0) || ((tmxData.mapChipDataList[chipIndex].floortype != 1) && (tmxData.mapChipDataList[chipIndex].floortype != 3)))
                                    {
                                        this.rmm.roomDict[roomNo].position.Add(new POINT(this.roomRectList[roomIndex].x + chipX, this.roomRectList[roomIndex].y + chipY));
                                    }
                                }
                                chipIndex++;
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Splits a template into areas: chips with attribute bit 1 are grown by one tile, then
        /// 4-connected groups are collected as lists of template coordinates.
        /// </summary>
        private List<List<POINT>> ParseRoom(StageDataManager.TmxData tmxData)
        {
            // A one-cell border on every side stays zero, which stops the flood fill in
            // refPickupRoom before it can index outside the array.
            int[,] roomNoArray = new int[tmxData.width + 2, tmxData.height + 2];
            int index = 0;
            for (int chipY = 0; chipY < tmxData.height; chipY++)
            {
                for (int chipX = 0; chipX < tmxData.width; chipX++)
                {
                    if ((tmxData.mapChipDataList[index].attribute & 1) != 0)
                    {
                        roomNoArray[chipX + 1, chipY + 1] = 1;
                    }
                    index++;
                }
            }
            // A zero cell becomes 2 when any of its eight neighbours is 1; using 2 keeps cells
            // grown in this pass from growing further. Two marked areas two tiles apart therefore
            // merge, while a gap of three leaves the middle tile at zero.
            for (int y = 1; y < (tmxData.height - 1); y++)
            {
                for (int x = 1; x < (tmxData.width - 1); x++)
                {
                    if (roomNoArray[x, y] == 0)
                    {
                        for (int aroundY = y - 1; aroundY <= (y + 1); aroundY++)
                        {
                            for (int aroundX = x - 1; aroundX <= (x + 1); aroundX++)
                            {
                                if (roomNoArray[aroundX, aroundY] == 1)
                                {
                                    roomNoArray[x, y] = 2;
                                    // Setting both loop counters to 99 ends the neighbour search
                                    // after the first hit.
                                    aroundX = 99;
                                    aroundY = 99;
                                }
                            }
                        }
                    }
                }
            }
            // Grown cells become ordinary area cells before the groups are collected.
            for (int y = 1; y < (tmxData.height - 1); y++)
            {
                for (int x = 1; x < (tmxData.width - 1); x++)
                {
                    if (roomNoArray[x, y] == 2)
                    {
                        roomNoArray[x, y] = 1;
                    }
                }
            }
            List<List<POINT>> list = new List<List<POINT>>();
            // Each remaining area cell starts a new group; the fill zeroes cells as it takes them,
            // so no cell lands in two groups.
            for (int y = 1; y < (tmxData.height - 1); y++)
            {
                for (int x = 1; x < (tmxData.width - 1); x++)
                {
                    if (roomNoArray[x, y] == 1)
                    {
                        List<POINT> roomList = new List<POINT>();
                        this.refPickupRoom(ref roomList, ref roomNoArray, x, y);
                        list.Add(roomList);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Recursive 4-way flood fill: takes a nonzero cell, zeroes it, records it minus the
        /// one-cell padding, and recurses west, north, east, south.
        /// </summary>
        private void refPickupRoom(ref List<POINT> roomList, ref int[,] roomNoArray, int x, int y)
        {
            if (roomNoArray[x, y] != 0)
            {
                roomNoArray[x, y] = 0;
                roomList.Add(new POINT(x - 1, y - 1));
                this.refPickupRoom(ref roomList, ref roomNoArray, x - 1, y);
                this.refPickupRoom(ref roomList, ref roomNoArray, x, y - 1);
                this.refPickupRoom(ref roomList, ref roomNoArray, x + 1, y);
                this.refPickupRoom(ref roomList, ref roomNoArray, x, y + 1);
            }
        }

        /// <summary>
        /// Draws the floor into rmm.mapArray from the last successful CreateFloor: each template's
        /// chips at its rectangle, room numbers from rmm.roomDict, then every hallway, and finally
        /// WriteMapchipId.
        /// </summary>
        private void WriteMap()
        {
            StageData stageData = this.rmm.StageData;
            StageDataManager.MapchipNoData mapchipNoData = this.sdm.GetMapchipNoData(stageData.MapchipName);
            // Runs before any template or hallway chip is written.
            this.FillBase(stageData.PrimaryBaseName);
            for (int roomNo = 0; roomNo < this.rmm.maxRoomNo; roomNo++)
            {
                this.sdm.DecodeTmx(this.roomDataList[roomNo].TmxFileName);
                StageDataManager.TmxData tmxData = this.sdm.tmxDataDict[this.roomDataList[roomNo].TmxFileName];
                int chipIndex = 0;
                for (int i = 0; i < tmxData.height; i++)
                {
                    for (int j = 0; j < tmxData.width; j++)
                    {
                        // A chip is floor when it has a base chip and its floortype is neither 1
                        // nor 3: floortype 2 gets floorBit 2, anything else becomes walkable with
                        // floorBit 1, and a door when its attribute has any direction bit (0xF0).
                        if ((tmxData.mapChipDataList[chipIndex].mapchipBase != 0) && ((tmxData.mapChipDataList[chipIndex].floortype != 1) && (tmxData.mapChipDataList[chipIndex].floortype != 3)))
                        {
                            if (tmxData.mapChipDataList[chipIndex].floortype == 2)
                            {
                                this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].floorBit = 2;
                            }
                            else
                            {
                                this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].floorBit = 1;
                                this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].isWalkBit = 1;
                                if ((tmxData.mapChipDataList[chipIndex].attribute & 240) != 0)
                                {
                                    this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].isDoorBit = 1;
                                }
                            }
                        }
                        else
                        {
                            // Every other chip gets floorBit 0x10; floortype 3 also marks the cell
                            // as an obstacle in mapTempArray.
                            this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].floorBit = 0x10;
                            if (tmxData.mapChipDataList[chipIndex].floortype == 3)
                            {
                                this.mapTempArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].isObstacles = true;
                            }
                        }
                        if (tmxData.mapChipDataList[chipIndex].mapchipBase != 0)
                        {
                            // On multi-base stages, floortype 1 chips with base 6 take the chip
                            // kept in keepBaseMapChipId for that cell instead of a new pick.
                            if (stageData.isMultiBaseName && (tmxData.mapChipDataList[chipIndex].floortype == 1) && (tmxData.mapChipDataList[chipIndex].mapchipBase == 6))
                            {
                                this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].baseMapChipId = this.keepBaseMapChipId[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i];
                            }
                            else
                            {
                                this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].baseMapChipId = this.baseGetMapChipNo(tmxData.mapChipDataList[chipIndex].mapchipBase, ref mapchipNoData.randomChipNoDataDict);
                            }
                        }
                        // Back, back-front and front layers are copied as they are when nonzero,
                        // whatever the floortype.
                        if (tmxData.mapChipDataList[chipIndex].mapchipBack != 0)
                        {
                            this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].backMapChipId = tmxData.mapChipDataList[chipIndex].mapchipBack;
                        }
                        if (tmxData.mapChipDataList[chipIndex].mapchipBackFront != 0)
                        {
                            this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].backFrontMapChipId = tmxData.mapChipDataList[chipIndex].mapchipBackFront;
                        }
                        if (tmxData.mapChipDataList[chipIndex].mapchipFront != 0)
                        {
                            this.rmm.mapArray[this.roomRectList[roomNo].x + j, this.roomRectList[roomNo].y + i].frontMapChipId = tmxData.mapChipDataList[chipIndex].mapchipFront;
                        }
                        chipIndex++;
                    }
                }
            }
            // Room numbers are stamped from roomDict keys 1 to Count, which CreateFloor numbered
            // consecutively from 1, so each area's cells carry its number as a byte.
            for (int k = 1; k <= this.rmm.roomDict.Count; k++)
            {
                for (int positionIndex = 0; positionIndex < this.rmm.roomDict[k].position.Count; positionIndex++)
                {
                    this.rmm.mapArray[this.rmm.roomDict[k].position[positionIndex].x, this.rmm.roomDict[k].position[positionIndex].y].roomNo = (byte) k;
                }
            }
            // From here maxRoomNo counts areas, not template slots; the template loop above still
            // needed the slot count, so this must stay after it.
            this.rmm.maxRoomNo = this.rmm.roomDict.Count;
            // Both end points of each hallway become doors, then each segment between consecutive
            // points is carved as walkable floor.
            for (int hallwayIndex = 0; hallwayIndex < this.hallwayList.Count; hallwayIndex++)
            {
                this.rmm.mapArray[this.hallwayList[hallwayIndex].point[0].x, this.hallwayList[hallwayIndex].point[0].y].isDoorBit = 1;
                this.rmm.mapArray[this.hallwayList[hallwayIndex].point[this.hallwayList[hallwayIndex].pointCount - 1].x, this.hallwayList[hallwayIndex].point[this.hallwayList[hallwayIndex].pointCount - 1].y].isDoorBit = 1;
                for (int m = 0; m < (this.hallwayList[hallwayIndex].pointCount - 1); m++)
                {
                    int x = this.hallwayList[hallwayIndex].point[m].x;
                    int y = this.hallwayList[hallwayIndex].point[m].y;
                    int nextX = this.hallwayList[hallwayIndex].point[m + 1].x;
                    int nextY = this.hallwayList[hallwayIndex].point[m + 1].y;
                    // Vertical segment: ends are ordered so the loop runs in increasing y, each
                    // cell becomes floor with base chip 1 and no back chip, and its left and right
                    // neighbours become wall (0x10) only if they were still 0, so room tiles are
                    // never overwritten. Carved cells get isMapChipFix true, their side cells
                    // false.
                    if (x == nextX)
                    {
                        if (y > nextY)
                        {
                            this.SwapValue<int>(ref y, ref nextY);
                        }
                        for (int n = y; n <= nextY; n++)
                        {
                            this.mapTempArray[x, n].isMapChipFix = true;
                            this.rmm.mapArray[x, n].floorBit = 1;
                            this.rmm.mapArray[x, n].isWalkBit = 1;
                            this.rmm.mapArray[x, n].baseMapChipId = this.baseGetMapChipNo(1, ref mapchipNoData.randomChipNoDataDict);
                            this.rmm.mapArray[x, n].backMapChipId = 0;
                            this.mapTempArray[x - 1, n].isMapChipFix = false;
                            this.mapTempArray[x + 1, n].isMapChipFix = false;
                            if (this.rmm.mapArray[x - 1, n].floorBit == 0)
                            {
                                this.rmm.mapArray[x - 1, n].floorBit = 0x10;
                            }
                            if (this.rmm.mapArray[x + 1, n].floorBit == 0)
                            {
                                this.rmm.mapArray[x + 1, n].floorBit = 0x10;
                            }
                        }
                        // The three cells beyond each end of the segment get the same treatment;
                        // only cells still at floorBit 0 become wall.
                        this.mapTempArray[x - 1, y - 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x - 1, y - 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x - 1, y - 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x, y - 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x, y - 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x, y - 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x + 1, y - 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x + 1, y - 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x + 1, y - 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x - 1, nextY + 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x - 1, nextY + 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x - 1, nextY + 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x, nextY + 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x, nextY + 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x, nextY + 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x + 1, nextY + 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x + 1, nextY + 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x + 1, nextY + 1].floorBit = 0x10;
                        }
                    }
                    else
                    {
                        // Horizontal segment: the same carving along x, with walls above and below
                        // and caps of three cells at both ends.
                        if (x > nextX)
                        {
                            this.SwapValue<int>(ref x, ref nextX);
                        }
                        for (int n = x; n <= nextX; n++)
                        {
                            this.mapTempArray[n, y].isMapChipFix = true;
                            this.rmm.mapArray[n, y].floorBit = 1;
                            this.rmm.mapArray[n, y].isWalkBit = 1;
                            this.rmm.mapArray[n, y].baseMapChipId = this.baseGetMapChipNo(1, ref mapchipNoData.randomChipNoDataDict);
                            this.rmm.mapArray[n, y].backMapChipId = 0;
                            this.mapTempArray[n, y - 1].isMapChipFix = false;
                            this.mapTempArray[n, y + 1].isMapChipFix = false;
                            if (this.rmm.mapArray[n, y - 1].floorBit == 0)
                            {
                                this.rmm.mapArray[n, y - 1].floorBit = 0x10;
                            }
                            if (this.rmm.mapArray[n, y + 1].floorBit == 0)
                            {
                                this.rmm.mapArray[n, y + 1].floorBit = 0x10;
                            }
                        }
                        this.mapTempArray[x - 1, y - 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x - 1, y - 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x - 1, y - 1].floorBit = 0x10;
                        }
                        this.mapTempArray[x - 1, y].isMapChipFix = false;
                        if (this.rmm.mapArray[x - 1, y].floorBit == 0)
                        {
                            this.rmm.mapArray[x - 1, y].floorBit = 0x10;
                        }
                        this.mapTempArray[x - 1, y + 1].isMapChipFix = false;
                        if (this.rmm.mapArray[x - 1, y + 1].floorBit == 0)
                        {
                            this.rmm.mapArray[x - 1, y + 1].floorBit = 0x10;
                        }
                        this.mapTempArray[nextX + 1, y - 1].isMapChipFix = false;
                        if (this.rmm.mapArray[nextX + 1, y - 1].floorBit == 0)
                        {
                            this.rmm.mapArray[nextX + 1, y - 1].floorBit = 0x10;
                        }
                        this.mapTempArray[nextX + 1, y].isMapChipFix = false;
                        if (this.rmm.mapArray[nextX + 1, y].floorBit == 0)
                        {
                            this.rmm.mapArray[nextX + 1, y].floorBit = 0x10;
                        }
                        this.mapTempArray[nextX + 1, y + 1].isMapChipFix = false;
                        if (this.rmm.mapArray[nextX + 1, y + 1].floorBit == 0)
                        {
                            this.rmm.mapArray[nextX + 1, y + 1].floorBit = 0x10;
                        }
                    }
                }
            }
            this.WriteMapchipId();
        }

        /// <summary>
        /// Creates a straight hallway for each hallwayDirection link of roomNo. Doors are drawn at
        /// random from tiles whose attribute has the matching direction bit, and the exit points
        /// sit one tile outside the facing walls.
        /// </summary>
        private void refCreateHallway(ref List<RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo)
        {
            for (int direction = 0; direction < 4; direction++)
            {
                int toLinkRoomId = connectionRoomList[roomNo].hallwayDirection[direction];
                if (toLinkRoomId != -1)
                {
                    // A hallway is stored once per unordered pair; when the other room of a pair
                    // is processed later, this lookup finds it and nothing is added.
                    HALLWAY item = hallwayList.Find(new Predicate<HALLWAY>((HALLWAY dt) => ((((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId))))));
                    if (item == null)
                    {
                        item = new HALLWAY();
                        item.roomId[0] = roomNo;
                        item.roomId[1] = toLinkRoomId;
                        List<CPOINT> fromDoorList = this.getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                        List<CPOINT> toDoorList = this.getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], this.reverseDirection[direction]);
                        CPOINT fromDoor = fromDoorList[RogueDataManager.Random.RangeInt(0, fromDoorList.Count)];
                        CPOINT toDoor = toDoorList[RogueDataManager.Random.RangeInt(0, toDoorList.Count)];
                        CPOINT fromExit = new CPOINT(fromDoor);
                        CPOINT toExit = new CPOINT(toDoor);
                        // Exit points keep the door's other coordinate. For a north link (0) from
                        // a room at y = 10 to one at y = 2 with Height 5, fromExit.y = 9 and
                        // toExit.y = 7, the first rows outside each room.
                        switch (direction)
                        {
                            case 0:
                                fromExit.y = roomRectList[roomNo].y - 1;
                                toExit.y = roomRectList[toLinkRoomId].y + roomDataList[toLinkRoomId].Height;
                                break;

                            case 1:
                                fromExit.y = roomRectList[roomNo].y + roomDataList[roomNo].Height;
                                toExit.y = roomRectList[toLinkRoomId].y - 1;
                                break;

                            case 2:
                                fromExit.x = roomRectList[roomNo].x + roomDataList[roomNo].Width;
                                toExit.x = roomRectList[toLinkRoomId].x - 1;
                                break;

                            case 3:
                                fromExit.x = roomRectList[roomNo].x - 1;
                                toExit.x = roomRectList[toLinkRoomId].x + roomDataList[toLinkRoomId].Width;
                                break;
                        }
                        item.createLine(roomNo, fromDoor, toLinkRoomId, toDoor, direction, fromExit, toExit);
                        hallwayList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same door and exit choice as refCreateHallway, for a direction link that has no hallway.
        /// The line is kept only if its middle run crosses nothing in floorMap and the
        /// Probability(80) roll passes; it then sets hallwayDirection on both rooms so the pair is
        /// not tried again from the other side.
        /// </summary>
        private void refCreateHallwayEx1(ref int[,] floorMap, ref List<RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo, int direction)
        {
            int toLinkRoomId = connectionRoomList[roomNo].direction[direction];
            HALLWAY item = hallwayList.Find(new Predicate<HALLWAY>((HALLWAY dt) => ((((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId))))));
            if (item == null)
            {
                item = new HALLWAY();
                item.roomId[0] = roomNo;
                item.roomId[1] = toLinkRoomId;
                List<CPOINT> fromDoorList = this.getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                List<CPOINT> toDoorList = this.getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], this.reverseDirection[direction]);
                CPOINT fromDoor = fromDoorList[RogueDataManager.Random.RangeInt(0, fromDoorList.Count)];
                CPOINT toDoor = toDoorList[RogueDataManager.Random.RangeInt(0, toDoorList.Count)];
                CPOINT fromExit = new CPOINT(fromDoor);
                CPOINT toExit = new CPOINT(toDoor);
                switch (direction)
                {
                    case 0:
                        fromExit.y = roomRectList[roomNo].y - 1;
                        toExit.y = roomRectList[toLinkRoomId].y + roomDataList[toLinkRoomId].Height;
                        break;

                    case 1:
                        fromExit.y = roomRectList[roomNo].y + roomDataList[roomNo].Height;
                        toExit.y = roomRectList[toLinkRoomId].y - 1;
                        break;

                    case 2:
                        fromExit.x = roomRectList[roomNo].x + roomDataList[roomNo].Width;
                        toExit.x = roomRectList[toLinkRoomId].x - 1;
                        break;

                    case 3:
                        fromExit.x = roomRectList[roomNo].x - 1;
                        toExit.x = roomRectList[toLinkRoomId].x + roomDataList[toLinkRoomId].Width;
                        break;
                }
                item.createLine(roomNo, fromDoor, toLinkRoomId, toDoor, direction, fromExit, toExit);
                // isHitHallwayAndWrite marks the cells in floorMap as soon as the path is clear,
                // before the roll, so a rolled-away hallway still blocks later extra hallways.
                bool isHit = this.isHitHallwayAndWrite(ref floorMap, ref item);
                if (!isHit && RogueDataManager.Random.Probability(80))
                {
                    hallwayList.Add(item);
                    connectionRoomList[roomNo].hallwayDirection[direction] = toLinkRoomId;
                    connectionRoomList[toLinkRoomId].hallwayDirection[this.reverseDirection[direction]] = roomNo;
                }
            }
        }

        /// <summary>
        /// Builds an L-shaped hallway for an exdirection link between diagonal neighbours.
        /// </summary>
        private void refCreateHallwayEx2(ref int[,] floorMap, ref List<RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo, int direction)
        {
            int toLinkRoomId = connectionRoomList[roomNo].exdirection[direction];
            HALLWAY item = hallwayList.Find(new Predicate<HALLWAY>((HALLWAY dt) => ((((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId))))));
            if (item == null)
            {
                item = new HALLWAY();
                item.roomId[0] = roomNo;
                item.roomId[1] = toLinkRoomId;
                // The target's side is the exdirection slot of the target that points back at
                // roomNo; if none does, nothing is built.
                int toDirection = -1;
                if (connectionRoomList[toLinkRoomId].exdirection[0] == roomNo)
                {
                    toDirection = 0;
                }
                else if (connectionRoomList[toLinkRoomId].exdirection[1] == roomNo)
                {
                    toDirection = 1;
                }
                else if (connectionRoomList[toLinkRoomId].exdirection[2] == roomNo)
                {
                    toDirection = 2;
                }
                else
                {
                    if (connectionRoomList[toLinkRoomId].exdirection[3] != roomNo)
                    {
                        return;
                    }
                    toDirection = 3;
                }
                List<CPOINT> fromDoorList = this.getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                List<CPOINT> toDoorList = this.getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], toDirection);
                CPOINT fromDoor = fromDoorList[RogueDataManager.Random.RangeInt(0, fromDoorList.Count)];
                CPOINT toDoor = toDoorList[RogueDataManager.Random.RangeInt(0, toDoorList.Count)];
                // createLtype takes both door directions, for example a west door (3) meeting the
                // diagonal room's north door (0).
                item.createLtype(roomNo, fromDoor, toLinkRoomId, toDoor, direction, toDirection);
                bool isHit = this.isHitHallwayAndWrite(ref floorMap, ref item);
                // Kept when floorMap is clear and the Probability(60) roll passes; the link is
                // then recorded in hallwayDirection on both sides, using toDirection for the
                // target.
                if (!isHit && RogueDataManager.Random.Probability(60))
                {
                    hallwayList.Add(item);
                    connectionRoomList[roomNo].hallwayDirection[direction] = toLinkRoomId;
                    connectionRoomList[toLinkRoomId].hallwayDirection[toDirection] = roomNo;
                }
            }
        }

        /// <summary>
        /// Returns true at the first occupied floorMap cell on the hallway's middle run, point[1]
        /// to point[pointCount - 2], writing nothing; only when the whole run is free are its cells
        /// marked 2, so a rejected path leaves no partial marks.
        /// </summary>
        private bool isHitHallwayAndWrite(ref int[,] floorMap, ref HALLWAY hallway)
        {
            for (int i = 1; i < (hallway.pointCount - 2); i++)
            {
                int x = hallway.point[i].x;
                int y = hallway.point[i].y;
                int nextX = hallway.point[i + 1].x;
                int nextY = hallway.point[i + 1].y;
                if (x == nextX)
                {
                    if (y < nextY)
                    {
                        for (int mapY = y; mapY <= nextY; mapY++)
                        {
                            if (floorMap[x, mapY] != 0)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int mapY = nextY; mapY <= y; mapY++)
                        {
                            if (floorMap[x, mapY] != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (x < nextX)
                {
                    for (int mapX = x; mapX <= nextX; mapX++)
                    {
                        if (floorMap[mapX, y] != 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    for (int mapX = nextX; mapX <= x; mapX++)
                    {
                        if (floorMap[mapX, y] != 0)
                        {
                            return true;
                        }
                    }
                }
            }
            // Second pass over the same segments, now writing 2 into every cell.
            for (int j = 1; j < (hallway.pointCount - 2); j++)
            {
                int x = hallway.point[j].x;
                int y = hallway.point[j].y;
                int nextX = hallway.point[j + 1].x;
                int nextY = hallway.point[j + 1].y;
                if (x == nextX)
                {
                    if (y < nextY)
                    {
                        for (int mapY = y; mapY <= nextY; mapY++)
                        {
                            floorMap[x, mapY] = 2;
                        }
                    }
                    else
                    {
                        for (int mapY = nextY; mapY <= y; mapY++)
                        {
                            floorMap[x, mapY] = 2;
                        }
                    }
                }
                else if (x < nextX)
                {
                    for (int mapX = x; mapX <= nextX; mapX++)
                    {
                        floorMap[mapX, y] = 2;
                    }
                }
                else
                {
                    for (int mapX = nextX; mapX <= x; mapX++)
                    {
                        floorMap[mapX, y] = 2;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the map cells of a template's doors on one side. The door bit is 0x10 &lt;&lt;
        /// direction: 0x10 north, 0x20 south, 0x40 east, 0x80 west; only chips with a nonzero
        /// floortype count. Coordinates are offset by the room's rectangle, so the room must
        /// already be placed.
        /// </summary>
        private List<CPOINT> getDoorList(RoomData roomData, CRECT roomRect, int direction)
        {
            List<CPOINT> list = new List<CPOINT>();
            byte directionBit = (byte) (0x10 << direction);
            this.sdm.DecodeTmx(roomData.TmxFileName);
            StageDataManager.TmxData tmxData = this.sdm.tmxDataDict[roomData.TmxFileName];
            int index = 0;
            // Chips are read row-major with one entry per cell of Width by Height, as everywhere
            // else in this class.
            for (int i = 0; i < roomData.Height; i++)
            {
                for (int j = 0; j < roomData.Width; j++)
                {
                    if ((tmxData.mapChipDataList[index].floortype != 0) && ((tmxData.mapChipDataList[index].attribute & directionBit) != 0))
                    {
                        list.Add(new CPOINT(roomRect.x + j, roomRect.y + i));
                    }
                    index++;
                }
            }
            // An empty result is logged with the template name, the direction index and its bit.
            if (list.Count == 0)
            {
                Configure.Condition("Dev",
                    delegate
                    {
                        Debug.Log("warning direction:" + roomData.TmxFileName + " dir:" + direction + " (" + directionBit + ")");
                    }
                );
            }
            return list;
        }

        /// <summary>
        /// Depth-first placement of rooms along hallwayDirection links. Room 0 is fixed first; each
        /// child starts a set distance beyond its parent's side and is moved until it overlaps no
        /// rectangle in roomRectList, then its own links are followed in order north, south, east,
        /// west. The flags keep each room from being placed twice.
        /// </summary>
        private void refFloorMapping(ref List<RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref bool[] roomMappingFlagArray, int roomNo, int parentRoomNo, int direction)
        {
            // connectionRoomList[roomNo].roomNo equals the slot index, so this reads the size of
            // this slot's template.
            int width = roomDataList[connectionRoomList[roomNo].roomNo].Width;
            int height = roomDataList[connectionRoomList[roomNo].roomNo].Height;
            // Room 0 gets x = width / 2 and y = height / 2, so a 10 by 7 template starts at (5,
            // 3); CreateFloor shifts the whole layout afterwards.
            if (roomNo == 0)
            {
                roomRectList[roomNo].setRect(width / 2, height / 2, width, height);
                roomMappingFlagArray[roomNo] = true;
            }
            else
            {
                CRECT crect = new CRECT();
                switch (direction)
                {
                    case 0:
                        {
                            // A northern child is centred on the parent's north side point and
                            // starts height + 3 above it.
                            crect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height);
                            bool isCollision;
                            bool[] sideFlagArray = new bool[2];
                            // On a collision the rectangle slides sideways away from the blocker,
                            // one tile per check. Once it has been blocked from both sides it is
                            // reset to its start, pushed one tile north, and from then on each
                            // collision only pushes it further north.
                            do
                            {
                                isCollision = false;
                                for (int i = 0; i < roomRectList.Count; i++)
                                {
                                    if (roomRectList[i].isCollision(crect))
                                    {
                                        if (sideFlagArray[0] && sideFlagArray[1])
                                        {
                                            crect.moveVertical(-1);
                                        }
                                        else if (roomRectList[i].cx < crect.cx)
                                        {
                                            sideFlagArray[0] = true;
                                            if (!sideFlagArray[1])
                                            {
                                                crect.moveHorizontal(1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height).moveVertical(-1);
                                            }
                                        }
                                        else
                                        {
                                            sideFlagArray[1] = true;
                                            if (!sideFlagArray[0])
                                            {
                                                crect.moveHorizontal(-1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height).moveVertical(-1);
                                            }
                                        }
                                        isCollision = true;
                                        break;
                                    }
                                }
                            }
                            while (isCollision);
                            roomRectList[roomNo].setRect(crect.x, crect.y, width, height);
                            roomMappingFlagArray[roomNo] = true;
                            break;
                        }
                    case 1:
                        {
                            // A southern child starts 4 below the parent's south side point,
                            // centred on it, and is pushed south once it is boxed in sideways.
                            crect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, 4);
                            bool isCollision;
                            bool[] sideFlagArray = new bool[2];
                            do
                            {
                                isCollision = false;
                                for (int j = 0; j < roomRectList.Count; j++)
                                {
                                    if (roomRectList[j].isCollision(crect))
                                    {
                                        if (sideFlagArray[0] && sideFlagArray[1])
                                        {
                                            crect.moveVertical(1);
                                        }
                                        else if (roomRectList[j].cx < crect.cx)
                                        {
                                            sideFlagArray[0] = true;
                                            if (!sideFlagArray[1])
                                            {
                                                crect.moveHorizontal(1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, 4).moveVertical(1);
                                            }
                                        }
                                        else
                                        {
                                            sideFlagArray[1] = true;
                                            if (!sideFlagArray[0])
                                            {
                                                crect.moveHorizontal(-1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, 4).moveVertical(1);
                                            }
                                        }
                                        isCollision = true;
                                        break;
                                    }
                                }
                            }
                            while (isCollision);
                            roomRectList[roomNo].setRect(crect.x, crect.y, width, height);
                            roomMappingFlagArray[roomNo] = true;
                            break;
                        }
                    case 2:
                        {
                            // An eastern child starts 4 right of the east side point, centred
                            // vertically, slides up or down away from blockers, and is pushed east
                            // once boxed in.
                            crect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(4, -height / 2);
                            bool isCollision;
                            bool[] sideFlagArray = new bool[2];
                            do
                            {
                                isCollision = false;
                                for (int k = 0; k < roomRectList.Count; k++)
                                {
                                    if (roomRectList[k].isCollision(crect))
                                    {
                                        if (sideFlagArray[0] && sideFlagArray[1])
                                        {
                                            crect.moveHorizontal(1);
                                        }
                                        else if (roomRectList[k].cy < crect.cy)
                                        {
                                            sideFlagArray[0] = true;
                                            if (!sideFlagArray[1])
                                            {
                                                crect.moveVertical(1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(4, -height / 2).moveHorizontal(1);
                                            }
                                        }
                                        else
                                        {
                                            sideFlagArray[1] = true;
                                            if (!sideFlagArray[0])
                                            {
                                                crect.moveVertical(-1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(4, -height / 2).moveHorizontal(1);
                                            }
                                        }
                                        isCollision = true;
                                        break;
                                    }
                                }
                            }
                            while (isCollision);
                            roomRectList[roomNo].setRect(crect.x, crect.y, width, height);
                            roomMappingFlagArray[roomNo] = true;
                            break;
                        }
                    default:
                        {
                            // A western child starts width + 3 left of the west side point and is
                            // pushed west once boxed in.
                            crect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2);
                            bool isCollision;
                            bool[] sideFlagArray = new bool[2];
                            do
                            {
                                isCollision = false;
                                for (int l = 0; l < roomRectList.Count; l++)
                                {
                                    if (roomRectList[l].isCollision(crect))
                                    {
                                        if (sideFlagArray[0] && sideFlagArray[1])
                                        {
                                            crect.moveHorizontal(-1);
                                        }
                                        else if (roomRectList[l].cy < crect.cy)
                                        {
                                            sideFlagArray[0] = true;
                                            if (!sideFlagArray[1])
                                            {
                                                crect.moveVertical(1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2).moveHorizontal(-1);
                                            }
                                        }
                                        else
                                        {
                                            sideFlagArray[1] = true;
                                            if (!sideFlagArray[0])
                                            {
                                                crect.moveVertical(-1);
                                            }
                                            else
                                            {
                                                crect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2).moveHorizontal(-1);
                                            }
                                        }
                                        isCollision = true;
                                        break;
                                    }
                                }
                            }
                            while (isCollision);
                            roomRectList[roomNo].setRect(crect.x, crect.y, width, height);
                            roomMappingFlagArray[roomNo] = true;
                            break;
                        }
                }
            }
            // Children are visited only through hallwayDirection, so neighbour-scan links in
            // direction never decide where a room is placed.
            if ((connectionRoomList[roomNo].hallwayDirection[0] != -1) && !roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[0]])
            {
                this.refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[0], roomNo, 0);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[1] != -1) && !roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[1]])
            {
                this.refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[1], roomNo, 1);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[2] != -1) && !roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[2]])
            {
                this.refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[2], roomNo, 2);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[3] != -1) && !roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[3]])
            {
                this.refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[3], roomNo, 3);
            }
        }
    }
}
