/*
 * Turns a scope JSON block into concrete target tiles. The constructor reads the target type,
 * limit, order, loop count and protect type, and builds the chained Next special. FindTargets, run
 * before each execution, picks the shape from the scope key, walks the path finder to fill Path,
 * keeps tiles holding characters of the wanted side, filters by attributes, sorts by priority or
 * order, caps the count, and marks which straight lines hit something. Path, Targets and
 * IsHitStraightPathTargets are replaced on every call and read by Special.Execute.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;


namespace RogueLib {
    /// <summary>
    /// The keys given here register a Special subclass. Special.Create looks it up by key, and
    /// SpecialID returns the first key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SpecialIDAttribute : RegisterAttribute {
        public SpecialIDAttribute(params string[] keys) : base(keys) { }
    }

    /// <summary>
    /// スキルなどの効果範囲
    /// </summary>
    public class SpecialScope {
        [SLua.CustomLuaClass]
        public enum TargetType {
            PLAYER,
            ENEMY,
            BOTH,
            FLOOR,
            PVP_ENEMY,
            PVP_PLAYER
        }

        /// <summary>
        /// FindTargets has a case for every value except FLOOR, NONE and INVERSE, which reach its
        /// default branch and throw.
        /// </summary>
        [SLua.CustomLuaClass]
        public enum ScopeType {
            SELF,
            PLAYER,
            DIRECT_ATTACK,
            STRAIGHT,
            THREEWAY,
            FIVEWAY,
            EIGHTWAY,
            AROUND,
            ROOM,
            FLOOR,
            BEAM,
            CROSS,
            NONE,
            INVERSE,
        }

        /// <summary>
        /// Starts at -1 and is set to 1 only when the PvP caster belongs to party 2, otherwise back
        /// to -1.
        /// </summary>
        public int TeamDir = -1;

        /// <summary>
        /// Set only when the path finder is a MapManager. The target filters that read map tiles
        /// are skipped while it is null.
        /// </summary>
        private MapManager map;

        public SpecialScope.TargetType targetType { get; private set; }
        public ScopeType Scope { get; private set; }
        public int Range { get; private set; }
        public JToken param;
        public string ProtectType = "";
        public string Order;
        public DIRECTION Dir { get; private set; }
        public POINT From { get; private set; }
        public List<POINT> Path { get; private set; }
        public List<POINT2> StraightPaths { get; private set; }
        public List<bool> IsHitStraightPathTargets { get; private set; }
        public List<POINT> Targets { get; private set; }
        /// <summary>
        /// The number of targets kept after sorting by Order, 1 by default.
        /// </summary>
        public int Limit = 1;
        public Special Next { get; private set; }

        /// <summary>
        /// The JSON loop value minus 1: no key gives -1, loop 1 gives 0, and loop 3 gives two extra
        /// passes in Special.Execute.
        /// </summary>
        public int loop { get; set;} = 0;
        public int UsedEnemyNo { get; set; } = 0;

        public IScopePathFinder pathFinder;

        public SpecialScope(IScopePathFinder _map, JToken _param, TargetType _targetType, MonsterFang targetfang = null, AttackType skillType = AttackType.SKILL) {
            pathFinder = _map;
            if (_map is MapManager)
            {
                this.map = (MapManager)_map;
            }
            
            this.param = _param;

            StraightPaths = new List<POINT2>();
            IsHitStraightPathTargets = new List<bool>();

            // A target key in the JSON overrides the caller's target type, matched
            // case-insensitively. An unknown name makes Enum.Parse throw.
            if (_param["target"] != null)
            {
                this.targetType = (TargetType)Enum.Parse(typeof(TargetType), (string)_param["target"], true);
            }
            else
            {
                this.targetType = _targetType;
            }
            
            if(param["next"] != null) {
                // The chained special is built at construction from the next block, receiving this
                // scope's resolved target type, fang and skill type.
                this.Next = SpecialUtil.CreateSpecialFromSkillJson(param["next"], map, this.targetType, targetfang, skillType);
            }
            ProtectType = param.GetOrDefault<string>("protect_type", String.Empty);
            Limit = _param.GetOrDefault<int>("limit", 1);
            Order = _param.GetOrDefault<string>("order", null);
            loop = _param.GetOrDefault<int>("loop", 0) - 1;
        }
        /// <summary>
        /// 座標とその延長線に仮想攻撃を撃ちます。
        /// </summary>
        public List<POINT> FindTargets(POINT from, DIRECTION dir, byte mask = 0xff) {
            // Maps the hash of each tile on a straight line to that line's index in StraightPaths,
            // so that hit targets can later mark their line.
            var straightTargetCounter = new Dictionary<int, int>();

            // In a solo duel outside the 03_Game scene, a zero origin is replaced by the position
            // and facing of the first living member of party 1, when there is one.
            if (DfangUtil.GetSceneName() != "03_Game" && RenriRia.CS.Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay && from.IsZero) {
                var myPlayer = PVPEngine.characters.FindAliveInParty(1);
                if (myPlayer.Count > 0) {
                    from = new POINT(myPlayer[0].enemyClass.position);
                    dir = myPlayer[0].enemyClass.direction;
                }
            }

            this.From = (POINT)from.Clone();
            this.Dir = dir;
            // The scope name is upper-cased before parsing, so the JSON may use any case. A
            // missing or unknown scope throws.
            this.Scope = (ScopeType)Enum.Parse(typeof(ScopeType), ((string)param["scope"]).ToUpper());
            this.Range = param["range"] != null ? (int)param["range"] : 0;
            bool center = param["center"] != null && (bool)param["center"];
            // A true pierce switches line walking from StepThrowableNow to StepThrowable.
            var stepable = pathFinder.StepThrowableNow();
            if (param["pierce"] != null && (bool)param["pierce"]) {
                stepable = pathFinder.StepThrowable();
            }

            switch (Scope) {
                case ScopeType.SELF:
                    this.Path = new List<POINT>(new[] { from });
                    break;
                case ScopeType.PLAYER:
                    this.Path = new List<POINT>(new[] { PlayerManager.Instance.playerClass.position });
                    break;
                case ScopeType.DIRECT_ATTACK:
                    // The mask is tested against the direction's byte value. The default 0xff lets
                    // every direction through, while a mask that blocks the facing gives an empty
                    // path.
                    if ((mask & (byte)dir) == 0) {
                        Path = new List<POINT>();
                        break;
                    }
                    // A direct attack walks with StepFlyable and records a line only when the walk
                    // returned tiles.
                    var pointsD = pathFinder.GetPathFinder().FindStraight(from, dir, Range, false, pathFinder.StepFlyable());
                    Path = pointsD;
                    if (pointsD.Count > 0) {
                        foreach (var p in pointsD) {
                            straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                        }
                        StraightPaths.Add(new POINT2(from, pointsD[pointsD.Count - 1]));
                    }
                    break;
                case ScopeType.STRAIGHT:
                    if ((mask & (byte)dir) == 0) {
                        Path = new List<POINT>();
                        break;
                    }
                    var pointsS = pathFinder.GetPathFinder().FindStraight(from, dir, Range, true, stepable);
                    Path = pointsS;
                    foreach (var p in pointsS) {
                        straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                    }
                    StraightPaths.Add(new POINT2(from, pointsS[pointsS.Count - 1]));
                    break;
                case ScopeType.THREEWAY:
                    Path = new List<POINT>();
                    // Three lines, rotated by 0, -1 and 1 steps from the facing. Each direction
                    // allowed by the mask adds its tiles and one StraightPaths entry.
                    foreach (int i in new[] { 0, -1, 1 }) {
                        var d = dir.Rotate(i);
                        if ((mask & (byte)d) == 0) {
                            continue;
                        }
                        var pointsT = pathFinder.GetPathFinder().FindStraight(from, d, Range, true, stepable);
                        Path = Path.Concat(pointsT).ToList();
                        foreach (var p in pointsT) {
                            straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                        }
                        StraightPaths.Add(new POINT2(from, pointsT[pointsT.Count - 1]));
                    }
                    break;
                case ScopeType.FIVEWAY:
                    Path = new List<POINT>();
                    // Five lines, rotated by -2 through 2 steps, with the same mask and line
                    // bookkeeping as the three-way case.
                    for (int i = -2; i <= 2; ++i) {
                        var d = dir.Rotate(i);
                        if ((mask & (byte)d) == 0) {
                            continue;
                        }
                        var pointsFive = pathFinder.GetPathFinder().FindStraight(from, d, Range, true, stepable);
                        Path = Path.Concat(pointsFive).ToList();
                        foreach (var p in pointsFive) {
                            straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                        }
                        StraightPaths.Add(new POINT2(from, pointsFive[pointsFive.Count - 1]));
                    }
                    break;
                case ScopeType.EIGHTWAY:
                    Path = new List<POINT>();
                    // Eight lines, one per rotation from 0 to 7.
                    for (int i = 0; i <= 7; ++i) {
                        var d = dir.Rotate(i);
                        if ((mask & (byte)d) == 0) {
                            continue;
                        }
                        var pointsE = pathFinder.GetPathFinder().FindStraight(from, d, Range, true, stepable);
                        Path = Path.Concat(pointsE).ToList();
                        foreach (var p in pointsE) {
                            straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                        }
                        StraightPaths.Add(new POINT2(from, pointsE[pointsE.Count - 1]));
                    }
                    break;
                case ScopeType.AROUND:
                    // Area around the origin within Range, with center deciding on the origin
                    // tile, limited to tiles where FloorIsFlyable holds.
                    Path = pathFinder.GetPathFinder().FindAround(from, Range, center, pathFinder.FloorIsFlyable);
                    break;
                case ScopeType.ROOM:
                    // On an aisle tile only the radius-1 ring is used. In a room, a fill that
                    // costs 1 on room tiles and 9999 elsewhere is cut to tiles within roomRange in
                    // the larger axis: from (10,10), the tile (13,8) is at distance 3. A Range of
                    // 0 becomes 99.
                    if (pathFinder.FloorIsAisle(from))
                    {
                        Path = pathFinder.GetPathFinder().FindAround(from, 1, center, pathFinder.FloorIsAnywhere);
                    }
                    else
                    {
                        var roomRange = Range == 0 ? 99 : Range;
                        var nears = pathFinder.GetPathFinder().FindFill(from, center, (a, p) => (pathFinder.FloorIsRoom(p) ? 1 : 9999));
                        var near_ = nears.Where(p => {
                            var d = from - p;
                            return Math.Max(Math.Abs(d.x), Math.Abs(d.y)) <= roomRange;
                        });

                        Path = near_.ToList();
                    }
                    break;
                case ScopeType.BEAM:
                    Path = new List<POINT>();
                    // Three parallel lines in the facing direction: the main one and two starting
                    // at from minus the facing offset plus the offset of the facing rotated by +1
                    // or -1. This case ignores the mask and adds no StraightPaths entry.
                    Path = Path.Concat(pathFinder.GetPathFinder().FindStraight(from, dir, Range, true, stepable)).ToList();
                    Path = Path.Concat(pathFinder.GetPathFinder().FindStraight(
                        from - dir.ToPos() + dir.Rotate(1).ToPos(),
                        dir, Range, true, stepable)).ToList();
                    Path = Path.Concat(pathFinder.GetPathFinder().FindStraight(
                        from - dir.ToPos() + dir.Rotate(-1).ToPos(),
                        dir, Range, true, stepable)).ToList();
                    break;
                case ScopeType.CROSS:
                    Path = new List<POINT>();
                    // Four lines at rotations 0, 2, 4 and 6 from the facing, with the same mask
                    // and line bookkeeping.
                    foreach (int i in new[] { 0, 2, 4, 6 }) {
                        var d = dir.Rotate(i);
                        if ((mask & (byte)d) == 0) {
                            continue;
                        }
                        var pointsC = pathFinder.GetPathFinder().FindStraight(from, d, Range, true, stepable);
                        Path = Path.Concat(pointsC).ToList();
                        foreach (var p in pointsC) {
                            straightTargetCounter.Add(p.GetHashCode(), StraightPaths.Count);
                        }
                        StraightPaths.Add(new POINT2(from, pointsC[pointsC.Count - 1]));
                    }
                    break;
                default:
                    throw new Exception("invalid scope " + Scope);
            }
            IsHitStraightPathTargets.Clear();
            // SELF and PLAYER take the path as targets without any side filtering. The attribute
            // filters below still apply.
            if (Scope == ScopeType.SELF || Scope == ScopeType.PLAYER) {
                this.Targets = Path;
            }
            else {
                this.Targets = new List<POINT>();
                if (targetType == TargetType.PLAYER || targetType == TargetType.BOTH) {
                    // The player is added only in the 03_Game scene with a map, and only when
                    // standing on a path tile.
                    if (this.map != null && DfangUtil.GetSceneName() == "03_Game")
                    {
                        this.Targets = this.Targets.Concat(Path.FindAll(p => p == PlayerManager.Instance.playerClass.position)).ToList();
                    }
                }
                if (targetType == TargetType.ENEMY || targetType == TargetType.BOTH) {
                    if (this.map != null) {
  
                        this.Targets= Targets.Concat(Path.FindAll(p => {
                            if(p.x <0 || p.y < 0 || p.x >= 42 || p.y >= 68) { return false; }
                            byte no = map.mapArray[p.x, p.y].enemyNo;
                            // Enemy number 0 means an empty tile. without_rock drops ROCK enemies
                            // and only_rock keeps nothing else.
                            if (no == 0) { return false; }
                            var e = DfangUtil.GetSceneName() == "03_Game" ? EnemyManager.Instance.enemyClasses[no] : PVPEngine.enemyManager.enemyClasses[no];
                            if (e != null) {
                                if (this.param.GetOrDefault<bool>("without_rock", false) && e.IsDriverParam("ROCK")) {
                                    return false;
                                }
                                if (this.param.GetOrDefault<bool>("only_rock", false) && !e.IsDriverParam("ROCK")) {
                                    return false;
                                }
                            }
                            return true;
                        })).ToList();
                    }
                }
                if (DfangUtil.GetSceneName() != "03_Game" && this.map != null) {
                    if (targetType == TargetType.PVP_ENEMY || targetType == TargetType.PVP_PLAYER) {
                        // The caster is the PvP character at the origin. Its party decides TeamDir
                        // and which side each tile's occupant is on.
                        var myCharacter = PVPEngine.characters.FindPosition(from);
                        TeamDir = myCharacter.partyNo == 2 ? 1 : -1;
                        Targets = Targets.Concat(Path.FindAll(p => {
                            // As in the ENEMY branch, tiles outside the map array are dropped
                            // before indexing.
                            if(p.x <0 || p.y < 0 || p.x >= 42 || p.y >= 68) { return false; }
                            byte no = map.mapArray[p.x, p.y].enemyNo;
                            if (no == 0) { return false; }
                            var e = PVPEngine.enemyManager.enemyClasses[no];
                            if (e != null)
                            {
                                var target = PVPEngine.characters.FindPosition(p);
                                // A tile whose enemy has no PvP character record is kept only for
                                // a split adopted child.
                                if (target == null) {
                                    if (!e.IsSplitAdoptedChild()) {
                                        return false;
                                    }
                                }
                                else {
                                    // PVP_ENEMY keeps occupants of other parties and PVP_PLAYER
                                    // keeps members of the caster's own party.
                                    if (targetType == TargetType.PVP_ENEMY && target.partyNo == myCharacter.partyNo) {
                                        return false;
                                    }
                                    if (targetType == TargetType.PVP_PLAYER && target.partyNo != myCharacter.partyNo) {
                                        return false;
                                    }
                                }
                                // The ExcludeScope driver parameter removes an enemy from PvP
                                // targeting before the rock filters apply.
                                if (e.IsDriverParam("ExcludeScope")) {
                                    return false;
                                }
                                if (this.param.GetOrDefault<bool>("without_rock", false) && e.IsDriverParam("ROCK")) {
                                    return false;
                                }
                                if (this.param.GetOrDefault<bool>("only_rock", false) && !e.IsDriverParam("ROCK")) {
                                    return false;
                                }
                            }
                            return true;
                        })).ToList();
                    }
                }
                if (targetType == TargetType.FLOOR) {
                    throw new Exception("invalid targetType " + targetType);
                }
            }

            // 生き物以外の除外処理。
            this.Targets = this.Targets.FindAll(p => {
                // Without a map every target is kept. Otherwise the occupant is dropped if it has
                // any attribute in without, or has none of the attributes in only.
                if (this.map == null) { return true; }
                var c = map.GetCharacterAt(p);

                if (param["without"] != null)
                {// アイテムを除く、など
                    var any = param["without"].ToJArray().Any(v => (c.HasAttribute((string)v)));
                    if (any) { return false; }
                }
                if (param["only"] != null)
                {// アイテムのみ対象、など
                    var any = param["only"].ToJArray().Any(v => (c.HasAttribute((string)v)));
                    if (!any) { return false; }
                }

                return true;
            }).ToList();

            // 対象の重要度順ソート
            if (param["priority"] != null) {
                // Sorts by the negated count of matching priority attributes, so an enemy with two
                // of them comes before one with a single match. OrderBy keeps ties in their path
                // order. Enemies are looked up through PVPEngine.enemyManager.
                var targets_sorted = Targets.OrderBy(p => {
                    var enemy = PVPEngine.enemyManager.enemyClasses[map.mapArray[p.x, p.y].enemyNo];
                    return 0 - param["priority"].ToJArray().Count(v => enemy.HasAttribute((string)v));
                });
                this.Targets = targets_sorted.ToList();
            }

            // pvp 向けソート(ex. hp順)
            if (Order != null) {
                // A leading minus reverses the sort. Only "hp" gives a score, so "-hp" lists the
                // lowest HP first, and any other key scores every target 0. The first Limit
                // targets are kept.
                string orderType = Order;
                bool reverse_flag = false;
                if (orderType.StartsWith("-")) {
                    orderType = orderType.Substring(1);
                    reverse_flag = true;
                }
                IEnumerable<POINT> targets_sorted = Targets.OrderByDescending(p => {
                    var c = map.GetCharacterAt(p);
                    if (c == null) {
                        return 0;
                    }
                    switch (orderType) {
                        case "hp": {
                                return c.hitPoint;
                            }
                    }
                    return 0;
                });
                if (reverse_flag) {
                    targets_sorted = targets_sorted.Reverse();
                }
                Targets = targets_sorted.Take(Limit).ToList();
            }

            // ターゲットの数を制限
            if (param["max_num"] != null) {
                // With priority the list is cut after the first max_num entries, keeping the
                // highest priorities. Without it, random targets are removed until max_num remain.
                var i = (int)param["max_num"];
                if (param["priority"] != null) {
                    if (i < Targets.Count) {
                        Targets.RemoveRange(i, Targets.Count - i);
                    }
                }
                else {
                    while (Targets.Count > i) {
                        Targets.RemoveAt(RogueDataManager.Random.RangeInt(0, Targets.Count));
                    }
                }
            }

            // One flag per straight line starts false. Any target whose tile hash was recorded for
            // a line sets that line's flag, which Special.Execute reads to decide arrow drops.
            for (int i = 0; i < StraightPaths.Count; ++i) {
                IsHitStraightPathTargets.Add(false);
            }
            foreach (POINT p in Targets) {
                int hash = p.GetHashCode();
                if (straightTargetCounter.ContainsKey(hash)) {
                    IsHitStraightPathTargets[straightTargetCounter[hash]] = true;
                }
            }
            return Targets;
        }
    }

}
