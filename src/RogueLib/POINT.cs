namespace RogueLib
{
    /// <summary>
    /// POINTINT is a POINT that carries an int Value. Set copies position and value together.
    /// </summary>
    [SLua.CustomLuaClass]
    public class POINTINT : POINT
    {
        private int _v;
        public POINTINT() : this(0, 0, 0) { }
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
        /// A new POINT is returned each time, so changing its fields does not move this object.
        /// </summary>
        public POINT Point
        {
            get { return new POINT(_x, _y); }
            // base.Set cannot reach the private _v, so assigning Point keeps Value unchanged.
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
            // As in POINTINT, assigning Point leaves Value unchanged.
            set { base.Set(value); }
        }
        public string Value
        {
            get { return _v; }
            set { _v = value; }
        }
    }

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
            // Assigning Point leaves Direction unchanged.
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
        /// Grows target by range on every side, then clamps to the area InMapPoint accepts.
        /// Example: target (3,5) with range 2 gives (1,3)-(5,7), clamped to (2,4)-(5,7).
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

        /// <summary>
        /// Bounds are inclusive: x 2..38, y 4..62.
        /// </summary>
        public static bool InMapPoint(int x, int y)
        {
            if (x < 2 || x > 38 || y < 4 || y > 62)
                return false;
            return true;
        }
        public static bool InMapArray(int x, int y)
        {
            // Checks indices into a 42 by 68 grid, a wider range than the area InMapPoint accepts.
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
