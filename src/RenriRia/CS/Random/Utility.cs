/*
 * Builds a seed from the low 32 bits of the current clock ticks.
 */
namespace RenriRia.CS.Random
{
  using System;

  public static class Utility
  {
    public static Int32 NewSeed()
    {
      return unchecked((Int32)DateTime.Now.Ticks);
    }
  }
}
