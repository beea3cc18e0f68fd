using System;
using System.Collections;
using UniRx;

/// <summary>
/// Binds every data manager to the downloaded data, one a frame, as the title screen starts.
/// </summary>
public class Managers
{
    private static readonly Managers instance = new Managers();

    public static Managers Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// False once the player asked at start-up not to resume the saved dungeon.
    /// </summary>
    public static bool AutoLoadFlag = true;

    /// <summary>
    /// Forgets the loaded resources.
    /// </summary>
    public static void ClearAllCacheData()
    {
        ResourceCache.ClearCache();
    }

    public IObservable<Unit> Bind()
    {
        return bind().ToObservable();
    }

    private IEnumerator bind()
    {
        SoundManager.Instance.Bind();
        yield return null;
        MasterDataManager.Instance.Bind();
        yield return null;
        ExcelDataManager.Instance.Bind();
        yield return null;
        StageDataManager.Instance.Bind();
        yield return null;
        StringManager.Instance.Bind();
        yield return null;
        ScriptMachine.Instance.LoadFile(Language.GetFilename("all.lua"));
        ScriptMachine.Instance.ExecuteSafe("MasterLoading");
        FangIconManager.Instance.Bind();
    }
}
