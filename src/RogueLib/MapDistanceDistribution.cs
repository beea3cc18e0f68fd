/*
 * Builds a grid of step counts outward from a start cell. The start cell gets 1 and each further
 * step adds 1, so 0 means a cell was not reached. Each variant differs in which moves it allows:
 * walk bits, fly bits, both, the start cell's room, a step limit, or straight rays. The recursive
 * fills use depth-first relaxation: a cell is rewritten and expanded again whenever a shorter path
 * reaches it, so the final values are minimal step counts. Call Reset before each generation, then
 * read the grid with GetValue or NearSort.
 */
namespace RogueLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MapDistanceDistribution : IDisposable
    {
        /// <summary>
        /// Map taken from MapManager.Instance at each Reset. All fills read move bits and room
        /// numbers from it.
        /// </summary>
        private MapManager MapInstance;

        /// <summary>
        /// Largest value written by the recursive fills. The start value 1 and the ray values never
        /// update it.
        /// </summary>
        private int valueMax;

        // メンバ変数
        public int[,] valueArray = new int[42, 68];

        public MapDistanceDistribution()
        {
            this.Reset();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears only x 1..40 and y 1..66, so the outer ring keeps whatever SetValue wrote there.
        /// A reset is required between generations because a nonzero cell is only replaced by a
        /// smaller value, so stale values would block a new fill.
        /// </summary>
        public void Reset()
        {
            this.MapInstance = MapManager.Instance;

            this.valueMax = 0;
            for (var y = 1; y < 67; y++)
            {
                for (var x = 1; x < 41; x++)
                {
                    this.valueArray[x, y] = 0;
                }
            }
        }

        public void SetValue(int x, int y, int v)
        {
            this.valueArray[x, y] = v;
        }

        /// <summary>
        /// With a direction, reads the neighbour one step away along vec8 instead of the cell
        /// itself. There is no bounds check, so the neighbour must lie inside the 42x68 grid.
        /// </summary>
        public int GetValue(int x, int y, DIRECTION direction = DIRECTION.NONE)
        {
            if (direction == DIRECTION.NONE)
            {
                return this.valueArray[x, y];
            }

            var directionIndex = DirectionHelper.ConvDirectionToIndex(direction);
            var tx = x + DirectionHelper.vec8[directionIndex, 0];
            var ty = y + DirectionHelper.vec8[directionIndex, 1];

            return this.valueArray[tx, ty];
        }

        /// <summary>
        /// 円状に距離分布を生成します
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public void GenerateRadially(int x, int y)
        {
            // The start cell is 1 rather than 0 so that it counts as reached and is never
            // overwritten: any neighbour would offer 3, which is not smaller.
            this.valueArray[x, y] = 1;

            this.RecursionMakeArrayRadially(x, y, 1);
        }

        public void GenerateInRoomDistanceForWalk(int x, int y, int distance)
        {
            this.valueArray[x, y] = 1;

            var roomNo = this.MapInstance.mapArray[x, y].roomNo;
            // The limit is shifted by one because values start at 1. For distance 2, dist is 3, so
            // cells one and two steps away (values 2 and 3) are filled, and three steps (value 4)
            // is refused outside the room.
            var dist = distance + 1;
            this.RecursionMakeArrayInRoomDistanceForWalk(x, y, 1, roomNo, dist);
        }

        public void GenerateInRoomDistanceForFly(int x, int y, int distance)
        {
            // Unlike the walk variant, flying never leaves the start room, and the step limit
            // holds inside it too.
            this.valueArray[x, y] = 1;
            var roomNo = this.MapInstance.mapArray[x, y].roomNo;
            var dist = distance + 1;
            this.RecursionMakeArrayInRoomDistanceForFly(x, y, 1, roomNo, dist);
        }


        /// <summary>
        /// 部屋の中から8方向へ直線状に距離を設定します
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="distance">最大距離</param>
        public void GenerateInRoomDistanceForRay(int x, int y, int distance)
        {
            // The start cell is marked even when it lies outside any room and the method returns
            // at once.
            this.valueArray[x, y] = 1;
            var roomNo = this.MapInstance.mapArray[x, y].roomNo;
            if (roomNo == 0)
            {
                return;
            }

            for (var i = 0; i < 8; i++)
            {
                var tx = x;
                var ty = y;
                // The first cell of each ray gets 2, so a ray cell's value matches the step count
                // used by the fill methods.
                var tdist = 2;
                for (var j = 0; j < distance; j++)
                {
                    tx += DirectionHelper.vec8[i, 0];
                    ty += DirectionHelper.vec8[i, 1];
                    // Rays ignore move bits and room numbers and overwrite existing values; only
                    // the map edge stops them.
                    if (POINTHelper.InMapArray(tx, ty) == false)
                    {
                        // Forcing j to the limit ends this direction's loop at the first cell
                        // outside the map.
                        j = distance;
                        continue;
                    }

                    this.valueArray[tx, ty] = tdist;
                    tdist++;
                }
            }
        }

        public void GenerateDistance(int x, int y, int distance)
        {
            this.valueArray[x, y] = 1;
            // The limit applies everywhere regardless of rooms, following walk bits only.
            var dist = distance + 1;
            this.RecursionMakeArrayDistance(x, y, 1, dist);
        }

        public void GenerateDistanceFloor(int x, int y, int distance)
        {
            this.valueArray[x, y] = 1;
            var dist = distance + 1;
            this.RecursionMakeArrayDistanceFloor(x, y, 1, dist);
        }

        public List<POINT> NearSort()
        {
            // Flattens the grid row by row with key y*42+x.
            var pointAndValueDict = new Dictionary<int, int>(42 * 68);

            var index = 0;
            for (var y = 0; y < 68; y++)
            {
                for (var x = 0; x < 42; x++, index++)
                {
                    pointAndValueDict.Add(index, this.valueArray[x, y]);
                }
            }

            var ret = new List<POINT>();

            // Keeps only reached cells, ordered from the smallest value, so the start cell comes
            // first.
            var pvs =
                from d in pointAndValueDict
                where d.Value > 0
                orderby d.Value
                select d;

            foreach (var p in pvs)
            {
                // Recovers the coordinates from the key. For example, key 131 gives x = 131 % 42 =
                // 5 and y = 131 / 42 = 3.
                ret.Add(new POINT(p.Key % 42, p.Key / 42));
            }

            return ret;
        }

        private void RecursionMakeArrayRadially(int sx, int sy, int sval)
        {
            // 座標sx,syで値がvalの時に呼ばれる。
            var tval = sval + 1;
            for (var d = 0; d < 8; d++)
            {
                var dx = DirectionHelper.vec8[d, 0];
                var dy = DirectionHelper.vec8[d, 1];
                var tx = sx + dx;
                var ty = sy + dy;
                // The move bit is taken from the source cell for direction d. It is the only gate
                // on the step, so a set bit must lead to a cell inside the array.
                if ((this.MapInstance.mapArray[sx, sy].walkMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                // This is the relaxation rule. A cell holding 5 reached now with 4 is rewritten
                // and expanded again, while an offer of 5 or more is dropped. Dropping those
                // offers is what stops the recursion.
                if (this.valueArray[tx, ty] != 0 && tval >= this.valueArray[tx, ty])
                {
                    continue;
                }

                this.valueArray[tx, ty] = tval;
                if (this.valueMax < tval)
                {
                    this.valueMax = tval;
                }

                this.RecursionMakeArrayRadially(tx, ty, tval);
            }
        }

        private void RecursionMakeArrayInRoomDistanceForWalk(int sx, int sy, int sval, int roomNo, int dist)
        {
            // 座標sx,syで値がvalの時に呼ばれる。
            var tval = sval + 1;
            for (var d = 0; d < 8; d++)
            {
                var tx = sx + DirectionHelper.vec8[d, 0];
                var ty = sy + DirectionHelper.vec8[d, 1];

                if ((this.MapInstance.mapArray[sx, sy].walkMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                // 部屋の外では最大距離を超えて進まない
                if ((roomNo == 0 || this.MapInstance.mapArray[tx, ty].roomNo != roomNo) && tval > dist)
                {
                    // Inside the start room the fill is unlimited. A step onto a cell of another
                    // room, or any step when the start has room 0, is refused once tval exceeds
                    // dist.
                    continue;
                }

                if (this.valueArray[tx, ty] != 0 && tval >= this.valueArray[tx, ty])
                {
                    continue;
                }

                this.valueArray[tx, ty] = tval;
                if (this.valueMax < tval)
                {
                    this.valueMax = tval;
                }

                this.RecursionMakeArrayInRoomDistanceForWalk(tx, ty, tval, roomNo, dist);
            }
        }

        private void RecursionMakeArrayInRoomDistanceForFly(int sx, int sy, int sval, int roomNo, int dist)
        {
            // 座標sx,syで値がvalの時に呼ばれる。
            var tval = sval + 1;
            for (var d = 0; d < 8; d++)
            {
                var tx = sx + DirectionHelper.vec8[d, 0];
                var ty = sy + DirectionHelper.vec8[d, 1];

                if ((this.MapInstance.mapArray[sx, sy].flyMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                // 部屋番号が一致しない場合は進まない
                if (roomNo == 0 || this.MapInstance.mapArray[tx, ty].roomNo != roomNo || tval > dist)
                {
                    // A start outside any room (room 0) expands nowhere, leaving only the start
                    // cell at 1.
                    continue;
                }

                if (this.valueArray[tx, ty] != 0 && tval >= this.valueArray[tx, ty])
                {
                    continue;
                }

                this.valueArray[tx, ty] = tval;
                if (this.valueMax < tval)
                {
                    this.valueMax = tval;
                }

                this.RecursionMakeArrayInRoomDistanceForFly(tx, ty, tval, roomNo, dist);
            }
        }

        private void RecursionMakeArrayDistance(int sx, int sy, int sval, int dist)
        {
            // 座標sx,syで値がvalの時に呼ばれる。
            var tval = sval + 1;
            for (var d = 0; d < 8; d++)
            {
                var tx = sx + DirectionHelper.vec8[d, 0];
                var ty = sy + DirectionHelper.vec8[d, 1];

                if ((this.MapInstance.mapArray[sx, sy].walkMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                // Steps beyond the limit are refused, but other directions are still tried at this
                // depth.
                if (tval > dist)
                {
                    continue;
                }

                if (this.valueArray[tx, ty] != 0 && tval >= this.valueArray[tx, ty])
                {
                    continue;
                }

                this.valueArray[tx, ty] = tval;
                if (this.valueMax < tval)
                {
                    this.valueMax = tval;
                }

                this.RecursionMakeArrayDistance(tx, ty, tval, dist);
            }
        }


        private void RecursionMakeArrayDistanceFloor(int sx, int sy, int sval, int dist)
        {
            // 座標sx,syで値がvalの時に呼ばれる。
            var tval = sval + 1;
            for (var d = 0; d < 8; d++)
            {
                var tx = sx + DirectionHelper.vec8[d, 0];
                var ty = sy + DirectionHelper.vec8[d, 1];
                if ((this.MapInstance.mapArray[sx, sy].walkMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                // A step must be allowed for both walking and flying, so only moves open to both
                // are followed.
                if ((this.MapInstance.mapArray[sx, sy].flyMoveBit & (byte)DirectionHelper.dir8[d]) == 0)
                {
                    continue;
                }

                if (tval > dist)
                {
                    continue;
                }

                if (this.valueArray[tx, ty] != 0 && tval >= this.valueArray[tx, ty])
                {
                    continue;
                }

                this.valueArray[tx, ty] = tval;
                if (this.valueMax < tval)
                {
                    this.valueMax = tval;
                }

                this.RecursionMakeArrayDistanceFloor(tx, ty, tval, dist);
            }
        }
    }
}
