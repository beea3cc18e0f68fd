namespace RenriRia.CS.Random
{
  using System;

  /// <summary>
  /// 乱数発生器の基底。派生クラスはNextUInt32だけを実装する
  /// </summary>
  public abstract class RandomBase
  {
    /// <summary>
    /// This class does not use it.
    /// </summary>
    protected Int32 baseSeed;

    public abstract UInt32 NextUInt32();
  }
}
