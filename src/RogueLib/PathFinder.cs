using System;
using System.Collections.Generic;
using RogueLib.Algorithm.AStar;

namespace RogueLib
{
    /// <summary>
    /// 経路探索。A*(GridDataの格子)と、マス判定の関数で調べる直線・周囲・塗りつぶし・最寄り・一本道。
    /// 1歩のコストが9999以上のマスは通れない。
    /// </summary>
    public class PathFinder
    {
        /// <summary>通れないコスト</summary>
        public const int BLOCKED = 9999;

        /// <summary>fromからtoへの1歩のコスト。BLOCKED以上は通れない</summary>
        public delegate int Stepable(P from, P to);

        /// <summary>探索に使う座標</summary>
        public struct P
        {
            public int x;
            public int y;

            public P(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public P(POINT p)
            {
                this.x = p.x;
                this.y = p.y;
            }

            public static implicit operator P(POINT p)
            {
                return new P(p);
            }

            public static bool operator ==(P a, P b)
            {
                return a.x == b.x && a.y == b.y;
            }

            public static bool operator !=(P a, P b)
            {
                return !(a == b);
            }

            /// <summary>差のベクトル</summary>
            public static POINT operator -(P a, P b)
            {
                return new POINT(a.x - b.x, a.y - b.y);
            }

            public override bool Equals(object obj)
            {
                return obj is P && this == (P)obj;
            }

            public override int GetHashCode()
            {
                // Same packing as CPOINT: (1,2) gives 0x10002.
                return (x << 16) ^ (y & 0xFFFF);
            }

            public POINT ToPOINT()
            {
                return new POINT(x, y);
            }
        }

        /// <summary>A*の待ち行列の並び: 開始からのコストS + 残りの見込みH の小さい順</summary>
        class CompareTotal : IComparer<PathFinderNode>
        {
            public int Compare(PathFinderNode a, PathFinderNode b)
            {
                // Ties on S+H are not broken here; their order is up to the queue.
                return (a.S + a.H).CompareTo(b.S + b.H);
            }
        }

        /// <summary>向きを変える1歩に足すコスト。同じコストの経路なら直進の多い方を選ぶ程度の小ささ</summary>
        const float CHANGE_DIRECTION_PENALTY = 0.001f;

        /// <summary>
        /// A*で start から goal への経路を探す。見込みは縦横の差の大きい方(斜めも1歩)。
        /// </summary>
        /// <param name="gridData">マスごとの出られる方向(0は入れないマス)と入るコスト</param>
        /// <param name="punishChangeDirection">曲がる歩をわずかに重くして直進を好む</param>
        /// <param name="searchLimit">調べ終えるマスの数の上限。超えたら見つからない扱い</param>
        /// <returns>start(添字0)からgoalまでのノード。見つからなければnull</returns>
        public List<PathFinderNode> FindPath(ref GridData[,] gridData, POINT start, POINT goal, bool punishChangeDirection, int searchLimit)
        {
            // Chebyshev distance: with diagonal steps, (0,0) to (3,5) needs at least 5 steps, and
            // this gives 5.
            return Find(gridData, start, goal, punishChangeDirection, searchLimit,
                (x, y) => Math.Max(Math.Abs(goal.x - x), Math.Abs(goal.y - y)));
        }

        /// <summary>
        /// FindPathと同じだが、見込みに goal までの直線距離を使う。
        /// </summary>
        public List<PathFinderNode> FindPathForStraightlineDistance(ref GridData[,] gridData, POINT start, POINT goal, bool punishChangeDirection, int searchLimit)
        {
            // Off the axes this is larger than the Chebyshev estimate. (3,3) gives about 4.24
            // where 3 diagonal steps suffice, so the search is pulled harder toward goal.
            return Find(gridData, start, goal, punishChangeDirection, searchLimit,
                (x, y) => (float)Math.Sqrt((goal.x - x) * (goal.x - x) + (goal.y - y) * (goal.y - y)));
        }

        List<PathFinderNode> Find(GridData[,] grid, POINT start, POINT goal, bool punishChangeDirection, int searchLimit, Func<int, int, float> heuristic)
        {
            int width = grid.GetLength(0);
            int height = grid.GetLength(1);
            // An out-of-grid start or goal gives null before any array is read.
            if (!Inside(start.x, start.y, width, height) || !Inside(goal.x, goal.y, width, height))
            {
                return null;
            }

            // best holds the lowest S found per cell; MaxValue means not reached yet.
            var best = new float[width, height];
            var closed = new bool[width, height];
            var parent = new PathFinderNode[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    best[x, y] = float.MaxValue;
                }
            }

            var open = new PriorityQueue<PathFinderNode>(new CompareTotal());
            var first = new PathFinderNode {
                X = start.x, Y = start.y, C = grid[start.x, start.y].cost,
                S = 0, H = heuristic(start.x, start.y), PX = start.x, PY = start.y
            };
            // Entering start is not paid: S starts at 0 even though C holds its cost. PX,PY equal
            // to its own cell marks the root for the turn check and for BuildPath.
            best[start.x, start.y] = 0;
            open.Push(first);

            int closedCount = 0;
            while (open.Count > 0)
            {
                PathFinderNode node = open.Pop();
                // The queue can hold older copies of a cell pushed before a cheaper S was found.
                // Those copies and cells already closed are skipped.
                if (closed[node.X, node.Y] || node.S > best[node.X, node.Y])
                {
                    continue;
                }
                closed[node.X, node.Y] = true;
                // The node itself is stored, so BuildPath can walk back through parent[PX,PY].
                parent[node.X, node.Y] = node;

                if (node.X == goal.x && node.Y == goal.y)
                {
                    // The goal is checked before the limit. With start == goal, a one-node path
                    // comes back even when searchLimit is 0.
                    return BuildPath(parent, node, start);
                }
                if (++closedCount > searchLimit)
                {
                    return null;
                }

                // A step needs the exit bit on the cell being left. The cell entered must have a
                // non-zero direction, and its cost is what the step pays.
                byte exits = grid[node.X, node.Y].direction;
                for (int i = 0; i < 8; i++)
                {
                    if ((exits & (byte)DirectionHelper.dir8[i]) == 0)
                    {
                        continue;
                    }
                    int nx = node.X + DirectionHelper.vec8[i, 0];
                    int ny = node.Y + DirectionHelper.vec8[i, 1];
                    if (!Inside(nx, ny, width, height) || closed[nx, ny])
                    {
                        continue;
                    }
                    GridData cell = grid[nx, ny];
                    // A null cell is treated as a wall.
                    if (cell == null || cell.direction == 0)
                    {
                        continue;
                    }
                    float s = node.S + cell.cost;
                    // This compares the step into node with the next step; the root has no
                    // incoming step. (1,0)→(2,0) then →(3,1) compares (1,0) with (1,1), so 0.001
                    // is added.
                    if (punishChangeDirection && (node.X != node.PX || node.Y != node.PY)
                        && (node.X - node.PX != nx - node.X || node.Y - node.PY != ny - node.Y))
                    {
                        s += CHANGE_DIRECTION_PENALTY;
                    }
                    // Only a strictly lower S replaces the entry, so an equal-cost route keeps the
                    // earlier parent.
                    if (s >= best[nx, ny])
                    {
                        continue;
                    }
                    best[nx, ny] = s;
                    open.Push(new PathFinderNode {
                        X = nx, Y = ny, C = cell.cost, S = s, H = heuristic(nx, ny), PX = node.X, PY = node.Y
                    });
                }
            }
            return null;
        }

        /// <summary>
        /// fromからtoへの歩のコストの和が最小の道(stepableのコスト、合計maxCostまで)。fromは含まずtoで終わる。
        /// 見つからなければnull
        /// </summary>
        public List<POINT> FindPath(POINT from, POINT to, int maxCost, Stepable stepable)
        {
            P start = new P(from);
            P goal = new P(to);
            // This is a cost-ordered search with no estimate. cost holds the best total known so
            // far for each cell.
            var cost = new Dictionary<P, int> { { start, 0 } };
            var prev = new Dictionary<P, P>();
            // Entries are (cost, x, y), smallest cost first and ties by x then y. An entry can be
            // removed only with its exact cost.
            var open = new SortedSet<(int, int, int)> { (0, start.x, start.y) };
            while (open.Count > 0)
            {
                var top = open.Min;
                open.Remove(top);
                P cur = new P(top.Item2, top.Item3);
                // from == to returns an empty list, because the walk back adds nothing.
                if (cur == goal)
                {
                    var path = new List<POINT>();
                    // start itself is never added, so the list begins one step after from.
                    for (P p = goal; p != start; p = prev[p])
                    {
                        path.Add(p.ToPOINT());
                    }
                    path.Reverse();
                    return path;
                }
                foreach (DIRECTION d in DirectionHelper.dir8)
                {
                    P next = Step(cur, d);
                    if (!InMap(next))
                    {
                        continue;
                    }
                    int step = stepable(cur, next);
                    // InMap is checked first, so stepable is never asked about a cell outside the
                    // map.
                    if (step >= BLOCKED)
                    {
                        continue;
                    }
                    int c = top.Item1 + step;
                    int old;
                    // A route over maxCost is cut off. A known cost equal or lower wins, so ties
                    // keep the first route.
                    if (c > maxCost || (cost.TryGetValue(next, out old) && old <= c))
                    {
                        continue;
                    }
                    // The queued entry for next sits under its old cost, which TryGetValue above
                    // filled in, and must go before the new one is added.
                    if (cost.ContainsKey(next))
                    {
                        open.Remove((old, next.x, next.y));
                    }
                    cost[next] = c;
                    prev[next] = cur;
                    open.Add((c, next.x, next.y));
                }
            }
            return null;
        }

        static List<PathFinderNode> BuildPath(PathFinderNode[,] parent, PathFinderNode goal, POINT start)
        {
            var path = new List<PathFinderNode>();
            PathFinderNode node = goal;
            path.Add(node);
            // Walks back until the start coordinates. The result has start at index 0 and goal
            // last.
            while (node.X != start.x || node.Y != start.y)
            {
                node = parent[node.PX, node.PY];
                path.Add(node);
            }
            path.Reverse();
            return path;
        }

        static bool Inside(int x, int y, int width, int height)
        {
            return 0 <= x && 0 <= y && x < width && y < height;
        }

        static bool InMap(P p)
        {
            return POINTHelper.InMapArray(p.x, p.y);
        }

        static P Step(P p, DIRECTION dir)
        {
            POINT v = dir.ToPos();
            return new P(p.x + v.x, p.y + v.y);
        }

        /// <summary>
        /// fromからdirの方向へ最大range歩の直線。fromは含まない。
        /// 通れない歩(コストBLOCKED以上)で止まり、includeBlockedならそのマスも最後に入れる。
        /// </summary>
        public List<POINT> FindStraight(POINT from, DIRECTION dir, int range, bool includeBlocked, Stepable stepable)
        {
            var list = new List<POINT>();
            if (dir == DIRECTION.NONE)
            {
                return list;
            }
            P cur = new P(from);
            // range 0 or less gives an empty list. Leaving the map ends the line and adds nothing.
            for (int i = 0; i < range; i++)
            {
                P next = Step(cur, dir);
                if (!InMap(next))
                {
                    break;
                }
                if (stepable(cur, next) >= BLOCKED)
                {
                    if (includeBlocked)
                    {
                        list.Add(next.ToPOINT());
                    }
                    break;
                }
                list.Add(next.ToPOINT());
                cur = next;
            }
            return list;
        }

        /// <summary>
        /// centerから縦横斜めrangeマス以内でpredicateを満たすマス。近い輪から順、輪の中は行ごと。
        /// includeCenterならcenter自身も調べる。
        /// </summary>
        public List<POINT> FindAround(POINT center, int range, bool includeCenter, Predicate<P> predicate)
        {
            var list = new List<POINT>();
            // r = 0 is the center alone; a range below the first r gives an empty list.
            for (int r = includeCenter ? 0 : 1; r <= range; r++)
            {
                foreach (P p in Ring(center, r))
                {
                    if (InMap(p) && predicate(p))
                    {
                        list.Add(p.ToPOINT());
                    }
                }
            }
            return list;
        }

        /// <summary>centerからの距離(縦横の差の大きい方)がちょうどrのマス。行ごとの順</summary>
        static IEnumerable<P> Ring(POINT center, int r)
        {
            for (int y = center.y - r; y <= center.y + r; y++)
            {
                for (int x = center.x - r; x <= center.x + r; x++)
                {
                    // Only the border of the square: r = 1 gives 8 cells, and r = 2 gives 25 − 9 =
                    // 16.
                    if (Math.Max(Math.Abs(x - center.x), Math.Abs(y - center.y)) == r)
                    {
                        yield return new P(x, y);
                    }
                }
            }
        }

        /// <summary>
        /// fromから通れる歩でつながるマスを塗りつぶす。includeFromならfrom自身も入れる。
        /// </summary>
        public List<POINT> FindFill(POINT from, bool includeFrom, Stepable stepable)
        {
            var list = new List<POINT>();
            // Breadth-first, so cells fewer steps away come first. from is in visited from the
            // start, so it is never added again. There is no limit other than the map.
            var visited = new HashSet<P>();
            var queue = new Queue<P>();
            P start = new P(from);
            visited.Add(start);
            queue.Enqueue(start);
            if (includeFrom)
            {
                list.Add(start.ToPOINT());
            }
            while (queue.Count > 0)
            {
                P cur = queue.Dequeue();
                foreach (DIRECTION d in DirectionHelper.dir8)
                {
                    P next = Step(cur, d);
                    // A cell is marked only when a step into it succeeds. A cell blocked from one
                    // neighbour can still be reached from another, and each cell is added once.
                    if (!InMap(next) || visited.Contains(next))
                    {
                        continue;
                    }
                    if (stepable(cur, next) >= BLOCKED)
                    {
                        continue;
                    }
                    visited.Add(next);
                    queue.Enqueue(next);
                    list.Add(next.ToPOINT());
                }
            }
            return list;
        }

        /// <summary>
        /// fromに近い輪から順にrangeマス以内でpredicateを満たす最初のマス。無ければ(0,0)。
        /// includeFromならfrom自身から調べる。
        /// </summary>
        public POINT FindNearest(POINT from, int range, bool includeFrom, Predicate<P> predicate)
        {
            for (int r = includeFrom ? 0 : 1; r <= range; r++)
            {
                foreach (P p in Ring(from, r))
                {
                    if (InMap(p) && predicate(p))
                    {
                        return p.ToPOINT();
                    }
                }
            }
            // (0,0) means nothing was found. It lies outside MapDefine's contents range (x 2..38,
            // y 4..62).
            return new POINT(0, 0);
        }

        /// <summary>
        /// 通路をfromからdirへ一本道の続く限りたどる(MapManagerの一本道判定)。fromは含まない。
        /// 分かれ道の手前、行き止まり、ドア(部屋の入口)で止まる。最初の一歩が無理なら空。
        /// </summary>
        public List<POINT> FindOneWay2(POINT from, DIRECTION dir)
        {
            var list = new List<POINT>();
            MapManager map = MapManager.Instance;
            Stepable step = map.StepOnewayable();
            P prev = new P(from);
            P cur = Step(prev, dir);
            // The first step must stay in the map and be passable, or the result is empty.
            if (dir == DIRECTION.NONE || !InMap(cur) || step(prev, cur) >= BLOCKED)
            {
                return list;
            }
            // from and the first cell are both visited, so the walk never turns back.
            var visited = new HashSet<P> { prev, cur };
            list.Add(cur.ToPOINT());
            // A door cell is added before the check, so when one is reached it is the last entry.
            while (map.mapArray[cur.x, cur.y].isDoorBit == 0)
            {
                P only = cur;
                int count = 0;
                foreach (DIRECTION d in DirectionHelper.dir8)
                {
                    P next = Step(cur, d);
                    if (!InMap(next) || visited.Contains(next) || step(cur, next) >= BLOCKED)
                    {
                        continue;
                    }
                    // 一つ前のマスから直接行けるマスは道の脇なので先には数えない
                    if (Math.Max(Math.Abs(next.x - prev.x), Math.Abs(next.y - prev.y)) == 1 && step(prev, next) < BLOCKED)
                    {
                        continue;
                    }
                    only = next;
                    count++;
                }
                // No onward cell is a dead end; two or more are a fork. Either way, nothing more
                // is added.
                if (count != 1)
                {
                    break;
                }
                prev = cur;
                cur = only;
                visited.Add(cur);
                list.Add(cur.ToPOINT());
            }
            return list;
        }
    }
}
