namespace TextEngine.Core
{
    /// <summary>
    /// リーダー(ReaderDelegate に渡される読み手)
    /// </summary>
    internal class Reader
    {
    }
}
