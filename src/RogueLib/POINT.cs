/*
 * Defines the grid coordinate type, its variants that pair a coordinate with an int, a string or a
 * DIRECTION, and static map-bounds helpers. POINT is a mutable reference type whose equality and
 * hash use only x and y, so it can key a dictionary as long as it isn't changed while stored. The
 * subclasses write the inherited protected fields directly and expose Point as a fresh copy.
 * POINTHelper holds the bounds that InMapPoint and InMapArray delegate to.
 */
namespace RogueLib
{
    /// <summary>
    /// 座標を表すデータ型。x, yはマップ配列の添字で、北がy-1、東がx+1。
    /// 比較(==, Equals)とハッシュは座標の値で行う。
    /// </summary>
    [SLua.CustomLuaClass]
    public class POINT : System.ICloneable
    {
        protected int _x;
        protected int _y;

        public POINT() : this(0, 0) { }
        /// <summary>
        /// Copies only the coordinates; a null p throws NullReferenceException.
        /// </summary>
        public POINT(POINT p) : this(p._x, p._y) { }
        public POINT(int x, int y)
        {
            _x = x;
            _y = y;
        }

        public int x { get { return _x; } set { _x = value; } }
        public int y { get { return _y; } set { _y = value; } }

        /// <summary>(0,0)は未設定を表す</summary>
        public bool IsZero { get { return _x == 0 && _y == 0; } }

        public void Set(POINT p)
        {
            _x = p._x;
            _y = p._y;
        }
        public void Set(int x, int y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// Resets to (0,0), which IsZero treats as unset.
        /// </summary>
        public void Clear()
        {
            _x = 0;
            _y = 0;
        }

        public bool Equals(POINT p)
        {
            // A null argument gives false. Subclasses inherit this, so a POINTINT and a
            // POINTSTRING at the same coordinates compare equal whatever their values.
            return !ReferenceEquals(p, null) && _x == p._x && _y == p._y;
        }
        public bool Equals(int x, int y)
        {
            return _x == x && _y == y;
        }
        public override bool Equals(object obj)
        {
            // A non-POINT object becomes null through as, so it compares unequal.
            return Equals(obj as POINT);
        }
        /// <summary>マップの範囲では座標ごとに異なる値になる</summary>
        public override int GetHashCode()
        {
            // Example: (3,5) gives (3<<16)^5 = 196613. Only the low 16 bits of y are used, so y
            // and y+65536 collide.
            return (_x << 16) ^ (_y & 0xFFFF);
        }

        public bool InMapPoint()
        {
            return POINTHelper.InMapPoint(_x, _y);
        }
        public bool InMapArray()
        {
            return POINTHelper.InMapArray(_x, _y);
        }

        /// <summary>DirectionHelper.vec8[index]の分だけ進める</summary>
        public void AddDirectionVec8(int index)
        {
            _x += DirectionHelper.vec8[index, 0];
            _y += DirectionHelper.vec8[index, 1];
        }

        /// <summary>
        /// Not overridden by the subclasses, so cloning a POINTINT, POINTSTRING or POINTDIRECTION
        /// returns a plain POINT without its value or direction.
        /// </summary>
        public object Clone()
        {
            return new POINT(_x, _y);
        }

        public override string ToString()
        {
            return "(" + _x + "," + _y + ")";
        }

        /// <summary>差のベクトル</summary>
        public static POINT operator -(POINT a, POINT b)
        {
            return new POINT(a._x - b._x, a._y - b._y);
        }
        public static POINT operator +(POINT a, POINT b)
        {
            return new POINT(a._x + b._x, a._y + b._y);
        }
        /// <summary>dの方向に1マス進んだ座標</summary>
        public static POINT operator +(POINT a, DIRECTION d)
        {
            // Adds the offset from ToPos through the POINT addition operator, so a is left
            // unchanged and a new object is returned.
            return a + d.ToPos();
        }
        public static bool operator ==(POINT a, POINT b)
        {
            // Two nulls compare equal and a null left side with a non-null right compares unequal;
            // a null right side is handled by Equals.
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }
            return a.Equals(b);
        }
        public static bool operator !=(POINT a, POINT b)
        {
            return !(a == b);
        }

        /// <summary>原点からの直線距離</summary>
        public float Length()
        {
            // Example: (3,4) gives 5.0.
            return (float)System.Math.Sqrt(_x * _x + _y * _y);
        }
    }
}

namespace RogueLib
{
    [SLua.CustomLuaClass]
    public class POINTINT : POINT
    {
        private int _v;
        public POINTINT() : this(0, 0, 0) { }
        /// <summary>
        /// Reads the coordinates through Point, which allocates a temporary POINT.
        /// </summary>
        public POINTINT(POINTINT p) : this(p.Point.x, p.Point.y, p.Value) { }
        public POINTINT(int x, int y, int v)
        {
            _x = x;
            _y = y;
            _v = v;
        }

        public void Set(POINTINT p)
        {
            _x = p._x;
            _y = p._y;
            _v = p._v;
        }

        /// <summary>
        /// The getter returns a new POINT each time, so changing its x or y doesn't move this
        /// object. The setter copies only x and y and keeps Value.
        /// </summary>
        public POINT Point
        {
            get { return new POINT(_x, _y); }
            set { base.Set(value); }
        }
        public int Value
        {
            get { return _v; }
            set { _v = value; }
        }
    }

    [SLua.CustomLuaClass]
    public class POINTSTRING : POINT
    {
        private string _v;
        public POINTSTRING() : this(0, 0, string.Empty) { }
        public POINTSTRING(POINTSTRING p) : this(p._x, p._y, p._v) { }
        public POINTSTRING(int x, int y, string v)
        {
            _x = x;
            _y = y;
            _v = v;
        }

        public void Set(POINTSTRING p)
        {
            _x = p._x;
            _y = p._y;
            _v = p._v;
        }

        public POINT Point
        {
            get { return new POINT(_x, _y); }
            set { base.Set(value); }
        }
        public string Value
        {
            get { return _v; }
            set { _v = value; }
        }
    }

    /// <summary>
    /// Unlike its siblings, it carries no CustomLuaClass attribute.
    /// </summary>
    public class POINTDIRECTION : POINT
    {
        private DIRECTION _d;
        public POINTDIRECTION() : this(0, 0, DIRECTION.NONE) { }
        public POINTDIRECTION(POINTDIRECTION p) : this(p._x, p._y, p._d) { }
        public POINTDIRECTION(int x, int y, DIRECTION d)
        {
            _x = x;
            _y = y;
            _d = d;
        }

        public void Set(POINTDIRECTION p)
        {
            _x = p._x;
            _y = p._y;
            _d = p._d;
        }

        public POINT Point
        {
            get { return new POINT(_x, _y); }
            set { base.Set(value); }
        }
        public DIRECTION Direction
        {
            get { return _d; }
            set { _d = value; }
        }
    }

    [SLua.CustomLuaClass]
    public static class POINTHelper
    {
        /// <summary>
        /// Builds the square of half-width range around target and clamps it to the playable area
        /// that InMapPoint accepts (x 2..38, y 4..62). Example: target (3,60) with range 5 gives
        /// (-2,55)-(8,65), which is clamped to (2,55)-(8,62).
        /// </summary>
        public static void CalcLeftTopRightBottom(POINT target, int range, out POINT leftTop, out POINT rightBottom)
        {
            leftTop = new POINT(target.x - range, target.y - range);
            rightBottom = new POINT(target.x + range, target.y + range);

            if (leftTop.x < 2)
                leftTop.x = 2;
            if (leftTop.y < 4)
                leftTop.y = 4;
            if (rightBottom.x > 38)
                rightBottom.x = 38;
            if (rightBottom.y > 62)
                rightBottom.y = 62;
        }

        public static bool InMapPoint(int x, int y)
        {
            // Playable interior, inclusive: x 2..38 and y 4..62.
            if (x < 2 || x > 38 || y < 4 || y > 62)
                return false;
            return true;
        }
        public static bool InMapArray(int x, int y)
        {
            // Whole map array bounds, x 0..41 and y 0..67, which is a wider range than InMapPoint
            // accepts.
            if (x < 0 || x >= 42 || y < 0 || y >= 68)
                return false;
            return true;
        }

        public static POINT CreatePoint(int x,int y)
        {
            return new POINT(x, y);
        }
    }
}
