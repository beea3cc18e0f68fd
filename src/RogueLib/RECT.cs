/*
 * Axis-aligned rectangle stored as inclusive top-left (x,y) and bottom-right (dx,dy) corners, plus
 * clamp limits that only Enlarge applies. The containment and overlap tests compare the raw
 * corners and never consult the limits. Nothing keeps x <= dx or y <= dy, and an inverted
 * rectangle contains no point.
 */
namespace RogueLib
{
    /// <summary>
    /// 矩形を表すデータ型
    /// </summary>
    [SLua.CustomLuaClass]
    public class RECT
    {
        // フィールド変数
        protected int _x;                               // 左上x座標
        protected int _y;                               // 左上y座標
        protected int _dx;                              // 右下x座標
        protected int _dy;                              // 右下y座標
        protected int _minX;                            // x座標の最小値
        protected int _minY;                            // y座標の最小値
        protected int _maxX;                            // x座標の最大値
        protected int _maxY;                            // y座標の最大値

        // コンストラクタ
        public RECT()
            : this(0, 0, 0, 0)
        {
        }
        /// <summary>
        /// One-cell rectangle covering only p.
        /// </summary>
        public RECT(POINT p)
            : this(p.x, p.y, p.x, p.y)
        {
        }
        /// <summary>
        /// Every constructor passes through here, so each RECT starts with clamp limits x 1..37 and
        /// y 1..59. Set other limits through the properties before calling Enlarge.
        /// </summary>
        public RECT(int x, int y, int dx, int dy)
        {
            _x = x;
            _y = y;
            _dx = dx;
            _dy = dy;
            minX = 1;
            minY = 1;
            maxX = 37;
            maxY = 59;
        }

        /// <summary>
        /// 左上x座標
        /// </summary>
        public int x { get { return _x; } set { _x = value; } }
        /// <summary>
        /// 左上y座標
        /// </summary>
        public int y { get { return _y; } set { _y = value; } }
        /// <summary>
        /// 右下x座標
        /// </summary>
        public int dx { get { return _dx; } set { _dx = value; } }
        /// <summary>
        /// 右下y座標
        /// </summary>
        public int dy { get { return _dy; } set { _dy = value; } }
        /// <summary>
        /// x座標の最小値
        /// </summary>
        public int minX { get { return _minX; } set { _minX = value; } }
        /// <summary>
        /// y座標の最小値
        /// </summary>
        public int minY { get { return _minY; } set { _minY = value; } }
        /// <summary>
        /// x座標の最大値
        /// </summary>
        public int maxX { get { return _maxX; } set { _maxX = value; } }
        /// <summary>
        /// y座標の最大値
        /// </summary>
        public int maxY { get { return _maxY; } set { _maxY = value; } }

        // メソッド
        /// <summary>
        /// サイズを拡大する
        /// </summary>
        /// <param name="sx">座標の移動量</param>
        /// <param name="sy">座標の移動量</param>
        public void Enlarge(int sx, int sy)
        {
            // Grows each side by sx or sy, then clamps each corner separately into the limits.
            // Example: (2,3)-(10,20) with Enlarge(3,3) becomes (-1,0)-(13,23), clamped to
            // (1,1)-(13,23). Negative amounts shrink the rectangle and can invert it.
            _x -= sx;
            _y -= sy;
            _dx += sx;
            _dy += sy;

            if (_x < _minX)
                _x = _minX;
            else if (_x > _maxX)
                _x = _maxX;
            if (_y < _minY)
                _y = _minY;
            else if (_y > _maxY)
                _y = _maxY;
            if (_dx < _minX)
                _dx = _minX;
            else if (_dx > _maxX)
                _dx = _maxX;
            if (_dy < _minY)
                _dy = _minY;
            else if (_dy > _maxY)
                _dy = _maxY;
        }

        /// <summary>
        /// 点が矩形内にあるかどうかを判定する
        /// </summary>
        /// <param name="p">座標</param>
        /// <returns>内外判定</returns>
        public bool InRect(POINT p)
        {
            return InRect(p.x, p.y);
        }
        /// <summary>
        /// 点が矩形内にあるかどうかを判定する
        /// </summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>内外判定</returns>
        public bool InRect(int x, int y)
        {
            // Inclusive on all four edges, so points on the border count as inside.
            return _x <= x && x <= _dx && _y <= y && y <= _dy;
        }
        /// <summary>
        /// 矩形が矩形と重なっているかどうかを判定する
        /// </summary>
        /// <param name="r">矩形</param>
        /// <returns>重なり判定</returns>
        public bool InRect(RECT r)
        {
            return InRect(r.x, r.y, r.dx, r.dy);
        }
        /// <summary>
        /// 指定した矩形が触れているかどうかを判定する
        /// </summary>
        public bool InRect(POINT p1, POINT p2)
        {
            // p1 is taken as top-left and p2 as bottom-right; the corners are not reordered.
            return InRect(p1.x, p1.y, p2.x, p2.y);
        }
        /// <summary>
        /// 矩形が矩形と重なっているかどうかを判定する
        /// </summary>
        /// <param name="x">矩形の左上x座標</param>
        /// <param name="y">矩形の左上y座標</param>
        /// <param name="dx">矩形の右下x座標</param>
        /// <param name="dy">矩形の右下y座標</param>
        /// <returns>重なり判定</returns>
        public bool InRect(int x, int y, int dx, int dy)
        {
            // Inclusive interval overlap on both axes, so rectangles that share only an edge or a
            // corner count as overlapping. Example: (2,2)-(5,5) against (5,2)-(8,5) is true;
            // against (6,2)-(8,5) it fails at x <= _dx.
            return _x <= dx && x <= _dx && _y <= dy && y <= _dy;
        }

        public override string ToString()
        {
            return "(" + _x + ", " + _y + ")-(" + _dx + ", " + _dy + ")";
        }
    }
}
