namespace TextEngine.Core
{
    /// <summary>
    /// リーダーのデリゲート
    /// </summary>
    internal delegate bool ReaderDelegate(Reader reader);
}
