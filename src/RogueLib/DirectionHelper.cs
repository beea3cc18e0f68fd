using System.Collections.Generic;
using UnityEngine;

namespace RogueLib
{
    /// <summary>
    /// 方向の表と変換。マップ座標では北がy-1、東がx+1。
    /// 8方向の添字は0..3が縦横(北、東、南、西)、4..7が斜め(北東、南東、南西、北西)。
    /// </summary>
    public static class DirectionHelper
    {
        /// <summary>添字ごとの方向</summary>
        public static readonly DIRECTION[] dir8 = new DIRECTION[] {
            DIRECTION.NORTH, DIRECTION.EAST, DIRECTION.SOUTH, DIRECTION.WEST,
            DIRECTION.NORTHEAST, DIRECTION.SOUTHEAST, DIRECTION.SOUTHWEST, DIRECTION.NORTHWEST,
        };

        /// <summary>dir8と同じ並びの移動量 [添字, 0:x 1:y]</summary>
        public static readonly int[,] vec8 = new int[,] {
            { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 },
            { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 },
        };

        /// <summary>縦横4方向の移動量(北、東、南、西)</summary>
        public static readonly int[,] vec4 = new int[,] {
            { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 },
        };

        /// <summary>時計回りの並び。DIRECTIONExtension.ToNumberの値で引く</summary>
        static readonly DIRECTION[] clockwise = new DIRECTION[] {
            DIRECTION.NORTH, DIRECTION.NORTHEAST, DIRECTION.EAST, DIRECTION.SOUTHEAST,
            DIRECTION.SOUTH, DIRECTION.SOUTHWEST, DIRECTION.WEST, DIRECTION.NORTHWEST,
        };

        /// <summary>
        /// Turn offsets in 45-degree steps. 0 is front, +1/-1 are right-front/left-front, +2/-2 are
        /// right/left, and 4 is behind. For example, facing NORTH gives N, NE, NW, E, W, S. Static
        /// initializers run in textual order, so dir8, vec8, clockwise and these arrays must stay
        /// declared above the tables built from them.
        /// </summary>
        static readonly int[] front6Turns = new int[] { 0, 1, -1, 2, -2, 4 };
        /// <summary>
        /// All eight turns, alternating right then left and ending behind. Facing EAST gives E, SE,
        /// NE, S, N, SW, NW, W.
        /// </summary>
        static readonly int[] near8Turns = new int[] { 0, 1, -1, 2, -2, 3, -3, 4 };

        /// <summary>向き(dir8の添字)ごとの6方向: 正面、右前、左前、右、左、背面の順</summary>
        public static readonly DIRECTION[,] front6dir8 = MakeFront6Dir8();

        /// <summary>front6dir8と同じ並びの移動量 [向き, i, 0:x 1:y]</summary>
        public static readonly int[,,] front6vec8 = MakeFront6Vec8();

        /// <summary>向き(dir8の添字)ごとの近い順の8方向: 正面から左右へ交互に広げ、最後に背面</summary>
        public static readonly DIRECTION[,] nearSearch8 = MakeNearSearch8();

        static DIRECTION[,] MakeFront6Dir8()
        {
            var table = new DIRECTION[8, 6];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    // i is the facing as a dir8 index; j is the slot in front6Turns order.
                    table[i, j] = dir8[i].Rotate(front6Turns[j]);
                }
            }
            return table;
        }

        static int[,,] MakeFront6Vec8()
        {
            var table = new int[8, 6, 2];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    // The rotated direction is turned back into a dir8 index because vec8 follows
                    // dir8 order, not the clockwise order used by Rotate.
                    int k = ConvDirectionToIndex(dir8[i].Rotate(front6Turns[j]));
                    table[i, j, 0] = vec8[k, 0];
                    table[i, j, 1] = vec8[k, 1];
                }
            }
            return table;
        }

        static DIRECTION[,] MakeNearSearch8()
        {
            var table = new DIRECTION[8, 8];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    table[i, j] = dir8[i].Rotate(near8Turns[j]);
                }
            }
            return table;
        }

        /// <summary>時計回りの番号(北0、北東1、…、北西7)の方向。範囲外は周回する</summary>
        internal static DIRECTION FromNumber(int number)
        {
            // The double modulo keeps negative numbers in range: -1 gives 7 (NORTHWEST), and 9
            // gives 1 (NORTHEAST).
            return clockwise[((number % 8) + 8) % 8];
        }

        /// <summary>時計回りの番号。NONEは-1</summary>
        internal static int ToNumber(DIRECTION direction)
        {
            // IndexOf gives -1 for NONE or for any value not in the table. Rotate relies on that
            // -1.
            return System.Array.IndexOf(clockwise, direction);
        }

        /// <summary>dir8の添字。NONEは-1</summary>
        public static int ConvDirectionToIndex(DIRECTION direction)
        {
            return System.Array.IndexOf(dir8, direction);
        }

        /// <summary>その方向へ伸ばす直線の添字。NONEはnull</summary>
        public static int[] ConvDirectionToIndexStraight(DIRECTION direction)
        {
            int index = ConvDirectionToIndex(direction);
            if (index < 0)
            {
                return null;
            }
            return new int[] { index };
        }

        /// <summary>逆向き。NONEはNONE</summary>
        public static DIRECTION InvertDirection(DIRECTION direction)
        {
            if (direction == DIRECTION.NONE)
            {
                return DIRECTION.NONE;
            }
            // Four 45-degree steps make 180 degrees.
            return direction.Rotate(4);
        }

        /// <summary>移動量の符号から決まる方向。移動量0はNONE</summary>
        static DIRECTION FromSign(int dx, int dy)
        {
            // Sign reduces any distance to -1..1, so (5,-2) gives NORTHEAST, the same as (1,-1).
            dx = System.Math.Sign(dx);
            dy = System.Math.Sign(dy);
            for (int i = 0; i < 8; i++)
            {
                if (vec8[i, 0] == dx && vec8[i, 1] == dy)
                {
                    return dir8[i];
                }
            }
            return DIRECTION.NONE;
        }

        /// <summary>fromから見たtoの方向(縦横の差の符号で決める)。同じ位置はNONE</summary>
        public static DIRECTION CalcHeadToward(POINT from, POINT to)
        {
            return FromSign(to.x - from.x, to.y - from.y);
        }

        /// <summary>
        /// 離れた位置への方向。差の角度を45度ずつの8区分に分ける。同じ位置はNONE。
        /// 例: (3,1)離れていれば東。
        /// </summary>
        public static DIRECTION CalcDirectionLong(POINT from, POINT to)
        {
            int dx = to.x - from.x;
            int dy = to.y - from.y;
            if (dx == 0 && dy == 0)
            {
                return DIRECTION.NONE;
            }
            // 北を0として時計回りの角度
            double angle = System.Math.Atan2(dx, -dy) * 180.0 / System.Math.PI;
            // Adding 22.5 centres each 45-degree sector on its direction. Atan2 ranges from -180
            // to 180, so number ranges from -4 to 4 and FromNumber wraps the negatives. Example
            // (3,1): the angle is about 108.4, (108.4+22.5)/45 is about 2.9, which floors to 2,
            // giving EAST.
            int number = (int)System.Math.Floor((angle + 22.5) / 45.0);
            return FromNumber(number);
        }

        /// <summary>隣接マスへの方向。隣接していなければNONE</summary>
        public static DIRECTION CalcAdjoinDirection(POINT from, POINT to)
        {
            return CalcAdjoinDirection(to.x - from.x, to.y - from.y);
        }

        /// <summary>移動量(各-1..1)の方向。それ以外や0,0はNONE</summary>
        public static DIRECTION CalcAdjoinDirection(int dx, int dy)
        {
            // This range check must come before FromSign; otherwise a two-tile step such as (2,0)
            // would come back as EAST.
            if (dx < -1 || dx > 1 || dy < -1 || dy > 1)
            {
                return DIRECTION.NONE;
            }
            return FromSign(dx, dy);
        }

        /// <summary>(x,y)からdirectionへ1マス進んだ座標</summary>
        public static POINT CalcAddDirection(int x, int y, DIRECTION direction)
        {
            // NONE moves by (0,0), so the same tile is returned.
            POINT p = direction.ToPos();
            return new POINT(x + p.x, y + p.y);
        }

        /// <summary>
        /// fromとtoが縦横斜めの直線上にあればその距離(隣接は1)、なければ0。
        /// </summary>
        public static int CalcRayLine(POINT from, POINT to)
        {
            int dx = System.Math.Abs(to.x - from.x);
            int dy = System.Math.Abs(to.y - from.y);
            if (dx == 0 && dy == 0)
            {
                return 0;
            }
            // Only straight lines and exact diagonals count. (3,3) gives 3, while (3,2) gives 0,
            // as does the same tile.
            if (dx == 0 || dy == 0 || dx == dy)
            {
                return System.Math.Max(dx, dy);
            }
            return 0;
        }

        /// <summary>画面上の座標の差からの方向(上が北)。差が無ければNONE</summary>
        public static DIRECTION calcDirectionVector(Vector3 from, Vector3 to)
        {
            float dx = to.x - from.x;
            float dy = to.y - from.y;
            // The 0.001 dead zone keeps tiny float differences from producing a direction.
            int sx = dx > 0.001f ? 1 : (dx < -0.001f ? -1 : 0);
            // The sign is flipped because screen y grows upward, while north on the map is y-1.
            int sy = dy > 0.001f ? -1 : (dy < -0.001f ? 1 : 0);
            return FromSign(sx, sy);
        }

        /// <summary>
        /// プレイヤーから敵が見えるか: 同じ部屋にいるか、隣接しているとき。
        /// </summary>
        public static bool CheckVisibility(PlayerClass player, EnemyClass enemy)
        {
            // Chebyshev distance 1 or less covers all eight neighbours and the same tile, before
            // rooms are checked.
            if (System.Math.Max(System.Math.Abs(player.position.x - enemy.position.x), System.Math.Abs(player.position.y - enemy.position.y)) <= 1)
            {
                return true;
            }
            var map = MapManager.Instance.mapArray;
            int roomNo = map[player.position.x, player.position.y].roomNo;
            // roomNo 0 never counts as a shared room, so away from adjacency a player on a room-0
            // tile sees no enemy.
            return roomNo != 0 && roomNo == map[enemy.position.x, enemy.position.y].roomNo;
        }

        /// <summary>
        /// 向いている方向の視界(正面側の半分、縦横ともVIEW_RANGE以内)にtargetがあるか。
        /// 真横は視界に入り、背後は入らない。
        /// </summary>
        public static bool CheckVisibilityArea(POINT position, DIRECTION direction, POINT target)
        {
            int dx = target.x - position.x;
            int dy = target.y - position.y;
            // The box limit is applied before the facing test, so a target in front but beyond
            // VIEW_RANGE is not seen.
            if (System.Math.Abs(dx) > RogueLib.STATE.MapDefine.VIEW_RANGE_X || System.Math.Abs(dy) > RogueLib.STATE.MapDefine.VIEW_RANGE_Y)
            {
                return false;
            }
            POINT v = direction.ToPos();
            // This is the dot product with the facing step. A result of 0 (directly to the side)
            // is accepted. Facing NORTHEAST (1,-1), a target at (1,1) gives 0 and is visible.
            return dx * v.x + dy * v.y >= 0;
        }

        /// <summary>テンキー配置の数字(8北、2南、4西、6東、7北西、9北東、1南西、3南東)の方向。それ以外の文字は無視する</summary>
        static DIRECTION From10Key(char c)
        {
            switch (c)
            {
                case '8': return DIRECTION.NORTH;
                case '2': return DIRECTION.SOUTH;
                case '4': return DIRECTION.WEST;
                case '6': return DIRECTION.EAST;
                case '7': return DIRECTION.NORTHWEST;
                case '9': return DIRECTION.NORTHEAST;
                case '1': return DIRECTION.SOUTHWEST;
                case '3': return DIRECTION.SOUTHEAST;
            }
            return DIRECTION.NONE;
        }

        /// <summary>テンキー文字列(例 "2468")の方向の並び。重複は一つにまとめる</summary>
        public static DIRECTION[] Conv10KeyStringToDirections(string keys)
        {
            var list = new List<DIRECTION>();
            // Null keys give an empty array.
            if (keys != null)
            {
                foreach (char c in keys)
                {
                    DIRECTION d = From10Key(c);
                    // The first occurrence wins, so the order of first appearance is kept: "2482"
                    // gives S, W, N.
                    if (d != DIRECTION.NONE && !list.Contains(d))
                    {
                        list.Add(d);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>テンキー文字列の方向をビットで合わせたもの</summary>
        public static byte Conv10KeyStringToBit(this string keys)
        {
            byte bit = 0;
            foreach (DIRECTION d in Conv10KeyStringToDirections(keys))
            {
                // The cast keeps only the low eight bits of each DIRECTION value. Duplicates were
                // already removed.
                bit |= (byte)d;
            }
            return bit;
        }
    }

    /// <summary>
    /// DIRECTIONの拡張
    /// </summary>
    public static class DIRECTIONExtension
    {
        /// <summary>45度ずつ時計回りにn回まわした方向(負は反時計回り)。NONEはNONE</summary>
        public static DIRECTION Rotate(this DIRECTION direction, int n)
        {
            int number = DirectionHelper.ToNumber(direction);
            if (number < 0)
            {
                return DIRECTION.NONE;
            }
            // FromNumber wraps, so any n, including large or negative values, gives a valid
            // direction.
            return DirectionHelper.FromNumber(number + n);
        }

        /// <summary>時計回りの番号(北0、北東1、東2、…、北西7)。NONEは-1</summary>
        public static int ToNumber(this DIRECTION direction)
        {
            return DirectionHelper.ToNumber(direction);
        }

        /// <summary>1マス分の移動量。NONEは(0,0)</summary>
        public static POINT ToPos(this DIRECTION direction)
        {
            int index = DirectionHelper.ConvDirectionToIndex(direction);
            if (index < 0)
            {
                return new POINT(0, 0);
            }
            return new POINT(DirectionHelper.vec8[index, 0], DirectionHelper.vec8[index, 1]);
        }

        /// <summary>移動量の符号から決まる方向。(0,0)はNONE</summary>
        public static DIRECTION ToDir(this POINT vector)
        {
            // Taking the sign first lets a vector of any length give a direction;
            // CalcAdjoinDirection alone would return NONE for steps longer than 1.
            return DirectionHelper.CalcAdjoinDirection(System.Math.Sign(vector.x), System.Math.Sign(vector.y));
        }

        /// <summary>8方向から一つを乱数で選ぶ</summary>
        public static DIRECTION Random()
        {
            // The pick is made by dir8 index, so NONE never comes back.
            return DirectionHelper.dir8[RogueDataManager.Random.RangeInt(0, 8)];
        }
    }
}
