using System.IO;
using FileManager;

/// <summary>
/// The dungeon the user entered, kept on disk from game/start until its stamina is settled, so
/// that the home screen can give it back after a run that didn't end (0 when none).
/// </summary>
public static class DungeonInData
{
    private static string FileName
    {
        get { return FileIOManager.PersistentDataPath + WebApiManager.WEBAPI_ENV + "_dungeon_in.dat"; }
    }

    public static int GetData()
    {
        int dungeonId;
        if (File.Exists(FileName) && int.TryParse(File.ReadAllText(FileName), out dungeonId))
        {
            return dungeonId;
        }
        return 0;
    }

    public static void WriteData(int dungeonId)
    {
        File.WriteAllText(FileName, dungeonId.ToString());
    }

    public static void DeleteData()
    {
        if (File.Exists(FileName))
        {
            File.Delete(FileName);
        }
    }
}
