/*
 * Holds shared numeric helpers exposed to Lua: percentage rounding, clamped sums, dice rolls and
 * distance. It also provides the state-duration counter encoding read by newStateRateCount,
 * Unix-second timestamps and signed reinterpretation of byte and ushort values.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

namespace RogueLib
{
    [SLua.CustomLuaClass()]
    public static class Calculation
    {
        /// <summary>
        /// パーセント計算 Round
        /// </summary>
        /// <returns>The percent.</returns>
        /// <param name="a">A.</param>
        /// <param name="percent">Percent.</param>
        public static int CalcPercent( int a, int percent )
        {
            if ( a == 0 || percent == 0 )
                return 0;
            else
                return Mathf.RoundToInt( (float)a * (float)percent / 100f );
        }

        public static int CalcPercent( int a, float percent )
        {
            if ( a == 0 || percent == 0f )
                return 0;
            else
                return Mathf.RoundToInt( a * percent / 100f );
        }

        public static int CalcValueMaxMin( int a, int b, int max, int min )
        {
            // Clamps the sum to [min, max]; max is tested first, so if min exceeds max a large sum
            // still yields max.
            int calc = a + b;
            if ( calc > max )
            {
                calc = max;
            }
            else if ( calc < min )
            {
                calc = min;
            }

            return calc;
        }

        /// <summary>
        /// ダイスを振ってトータル値を返す
        /// _count : ダイスの個数
        /// </summary>
        /// <returns>The dice.</returns>
        /// <param name="_base">Base.</param>
        public static int RollDice( int _base, int _count, int _adjust )
        {
            // With a zero base or zero count no dice are rolled and _adjust is returned unchanged;
            // otherwise one RangeInt(1, _base) result per die is added to it.
            if ( !(_base == 0 || _count == 0) )
            {
                do
                {
                    _adjust += RogueDataManager.Random.RangeInt( 1, _base );

                } while ( --_count != 0 );
            }

            return _adjust;
        }

        public static float calcDistance( int x1, int y1, int x2, int y2 )
        {
            float a = x2 - x1;
            float b = y2 - y1;

            return Mathf.Sqrt( a * a + b * b );
        }

        //-------------------------------------
        // Continuous Count
        //-------------------------------------
        public static bool newStateRateCount( ref ObscuredInt rateCountObscuredInt )
        {
            int rateCount = (int)rateCountObscuredInt;

            if ( rateCount == 0 || rateCount == 128 )
            {
                return false;
            }
            else if ( rateCount == 127 || rateCount == 255 )
            {
                return true;
            }
            else if ( rateCount > 128 )
            {
                if ( RogueDataManager.Random.Probability( rateCount - 128 ) )
                {
                    rateCountObscuredInt = 0;
                    return false;
                }

                return true;
            }
            else
            {
                --rateCount;
                if ( rateCount < 0 ) rateCount = 0;
                rateCountObscuredInt = rateCount;
                return rateCount == 0 ? false : true;
            }
        }
        
        public static int RandomRate( int rate )
        {
            if (rate == 0)
            {
                return 0;
            }
            // Encodes a random-end chance into the 129 and above range read by newStateRateCount;
            // for example 30 becomes 158, which ends on Probability(30). A rate of 0 stays 0,
            // meaning inactive.
            return rate + 128;
        }

        /// <summary>
        /// 127 is the value newStateRateCount always treats as active without changing it.
        /// </summary>
        public static int ContinuousState {
            get {
                return 127;
            }
        }

        // UNIXタイムスタンプの1970年1月1日0時0分0秒
        private static readonly DateTime UNIX_EPOCH = new DateTime( 1970, 1, 1, 0, 0, 0, 0 );
        public static long getSortValue()
        {
            DateTime date = DateTime.Now;
            // Converting to UTC first makes the difference with the epoch independent of the local
            // time zone; the fraction of a second is truncated by the long cast.
            date = date.ToUniversalTime();

            TimeSpan timeSpan = date - UNIX_EPOCH; //現在の日時と指定日時の差分を計算

            return (long)timeSpan.TotalSeconds;
        }

        public static int ByteToInt( ref byte value )
        {
            int result = Convert.ToInt32( value );
            // Reinterprets the byte as a two's-complement signed value, so 200 becomes -56 and 127
            // stays 127.
            if ( result > 127 )
            {
                return result - 256;
            }
            return result;
        }

        public static int UShortToInt( ref ushort value )
        {
            int result = Convert.ToInt32( value );
            // Same signed reinterpretation for 16 bits, so 40000 becomes -25536.
            if ( result > 32767 )
            {
                return result - 65536;
            }
            return result;
        }
    }
}
