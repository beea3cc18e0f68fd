/*
 * A xorshift generator with four 32-bit state words, seeded from one integer by a multiply-xor
 * chain.
 */
namespace RenriRia.CS.Random
{
  using System;

  public sealed class RandomXS : RandomBase
  {
    private UInt32 w, x, y, z;

    public RandomXS(Int32 seed)
    {
      this.baseSeed = seed;
      this.w = unchecked((UInt32)seed);
      this.w = 1812433253U * (this.w ^ this.w >> 30);
      this.x = 1812433253U * (this.w ^ this.w >> 30) + 1U;
      this.y = 1812433253U * (this.x ^ this.x >> 30) + 2U;
      this.z = 1812433253U * (this.y ^ this.y >> 30) + 3U;
    }

    public override UInt32 NextUInt32()
    {
      UInt32 t;
      t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      // The oldest word x is mixed into the newest w, and the state shifts one place.
      return this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8);
    }
  }
}
