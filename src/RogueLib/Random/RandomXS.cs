/*
 * Xorshift generator with four 32-bit state words, plus a seed helper taken from the clock. A seed
 * and a draw count recreate the same sequence.
 */
using System;

namespace RogueLib.Random
{
    public static class Utility
    {
        public static int NewSeed
        {
            get
            {
                return (int)DateTime.Now.Ticks;
            }
        }
    }

    /// <summary>
    /// XorShift乱数発生器
    /// </summary>
    public sealed class RandomXS : RandomBase
    {
        private uint w;
        private uint x;
        private uint y;
        private uint z;

        public RandomXS(int seed, int count = 0)
        {
            baseSeed = seed;
            baseCounter = 0;

            w = (uint)seed;
            // Each state word is derived from the previous one by a multiply-xor step, offset by 1
            // to 3 so the words differ.
            w = 1812433253 * (w ^ (w >> 30));
            x = 1812433253 * (w ^ (w >> 30)) + 1;
            y = 1812433253 * (x ^ (x >> 30)) + 2;
            z = 1812433253 * (y ^ (y >> 30)) + 3;

            // Draws and discards values until count draws have been made, which restores a saved
            // position in the stream.
            while (baseCounter != count)
            {
                NextUInt32();
            }
        }

        public override uint NextUInt32()
        {
            baseCounter += 1;

            uint t = x ^ (x << 11);
            x = y; y = z; z = w;
            return w = (w ^ (w >> 19)) ^ (t ^ (t >> 8));
        }
    }
}
