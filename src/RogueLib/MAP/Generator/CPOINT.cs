namespace RogueLib.MAP.Generator
{
    // 座標情報(マップ生成用)。==は座標の値で比べる
    internal class CPOINT
    {
        public int x;
        public int y;

        public CPOINT()
        {
        }

        public CPOINT(CPOINT _point)
        {
            this.x = _point.x;
            this.y = _point.y;
        }

        public CPOINT(int _x, int _y)
        {
            this.x = _x;
            this.y = _y;
        }

        public CPOINT setPoint(int _x, int _y)
        {
            this.x = _x;
            this.y = _y;
            // The point itself is changed and returned so that calls can be chained. This and the
            // move methods never make a copy.
            return this;
        }

        // 横方向に移動
        public CPOINT moveHorizontal(int _x)
        {
            this.x += _x;
            return this;
        }

        // 縦方向に移動
        public CPOINT moveVertical(int _y)
        {
            this.y += _y;
            return this;
        }

        public CPOINT moveDifference(int _x, int _y)
        {
            this.x += _x;
            this.y += _y;
            return this;
        }

        public static bool operator ==(CPOINT p, CPOINT q)
        {
            // If either side is null, the two are equal only when both are null, so == never reads
            // x or y from a null point.
            if (ReferenceEquals(p, null) || ReferenceEquals(q, null))
            {
                return ReferenceEquals(p, q);
            }
            return p.x == q.x && p.y == q.y;
        }

        public static bool operator !=(CPOINT p, CPOINT q)
        {
            return !(p == q);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as CPOINT);
        }

        public override int GetHashCode()
        {
            // x fills the high 16 bits and y's low 16 bits: (1,2) gives 0x10002. Points that are
            // equal by == get the same hash.
            return (this.x << 16) ^ (this.y & 0xFFFF);
        }

        public override string ToString()
        {
            return "x,y:" + this.x + "," + this.y;
        }
    }
}
