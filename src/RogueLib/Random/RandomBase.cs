using System.Collections.Generic;

namespace RogueLib.Random
{
    /// <summary>
    /// 乱数発生器の基底。派生クラスはNextUInt32だけを実装する
    /// </summary>
    public abstract class RandomBase
    {
        protected int baseSeed;
        protected int baseCounter;

        public int Seed { get { return baseSeed; } }

        /// <summary>seedから引いた回数。同じseedとcountで作り直すと続きから引ける</summary>
        public int Counter { get { return baseCounter; } }

        public abstract uint NextUInt32();

        /// <summary>min以上max未満の整数。max以下の幅ならminを返す</summary>
        public int RangeInt(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            // A call with max > min draws exactly one NextUInt32; max <= min draws none.
            return min + (int)(NextUInt32() % (uint)(max - min));
        }

        /// <summary>percent%の確率でtrue</summary>
        public bool Probability(int percent)
        {
            return RangeInt(0, 100) < percent;
        }

        /// <summary>percent%の確率でtrue(小数第2位まで)</summary>
        public bool Probability(float percent)
        {
            // The value is cut below the hundredth: 12.345 becomes 1234, true on 0..1233, which is
            // 12.34%.
            return RangeInt(0, 10000) < (int)(percent * 100);
        }

        /// <summary>リストから一つを等確率で選ぶ</summary>
        public T Lots<T>(ref List<T> list)
        {
            // An empty list gives index 0, because RangeInt(0,0) returns 0, so the indexer throws.
            return list[RangeInt(0, list.Count)];
        }

        /// <summary>リストのstart番目以降から一つを等確率で選ぶ(先頭に見出しを持つリスト用)</summary>
        public T Lots<T>(ref List<T> list, int start)
        {
            return list[RangeInt(start, list.Count)];
        }

        /// <summary>重み付き抽選。選ばれたインデックスを返す。重みが全て0なら0</summary>
        public int ListLots(ref List<int> rates, ref int total)
        {
            // total should be the sum of rates. For {30,70} with total 100, r 0..29 picks 0 and
            // 30..99 picks 1. Any r left over falls through to 0.
            int r = RangeInt(0, total);
            for (int i = 0; i < rates.Count; i++)
            {
                if (r < rates[i])
                {
                    return i;
                }
                r -= rates[i];
            }
            return 0;
        }
    }
}
