namespace TextEngine
{
    /// <summary>
    /// オブジェクトプールに入れられるオブジェクト(ObjectPoolHandler に渡される)
    /// </summary>
    internal class PoolableObject
    {
    }
}
