namespace TextEngine
{
    /// <summary>
    /// オブジェクトプールのハンドラ
    /// </summary>
    internal delegate void ObjectPoolHandler(PoolableObject obj);
}
