/// <summary>
/// Objects shared by the whole program.
/// </summary>
public static class _G
{
    /// <summary>
    /// The content store, made at start-up by InitializeManager.
    /// </summary>
    public static global::Cfs.Cfs Cfs;
}
