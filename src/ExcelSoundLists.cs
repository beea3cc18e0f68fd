/// <summary>
/// The kinds written in the sound list's VolumeType and OverlapType columns.
/// </summary>
public static class ExcelSoundLists
{
    /// <summary>
    /// Which volume setting a sound follows.
    /// </summary>
    public enum VOLUME_TYPE
    {
        UNKNWON,
        BGM,
        SE,
        VOICE,
    }

    /// <summary>
    /// Which channel a sound plays on: one BGM at a time, SEs side by side, one voice at a time.
    /// </summary>
    public enum OVERLAP_TYPE
    {
        UNKNWON,
        BGM,
        SE,
        VOICE,
    }

    public static VOLUME_TYPE volumeType(string text)
    {
        switch (text.ToLower())
        {
            case "bgm": return VOLUME_TYPE.BGM;
            case "se": return VOLUME_TYPE.SE;
            case "voice": return VOLUME_TYPE.VOICE;
            default: return VOLUME_TYPE.UNKNWON;
        }
    }

    public static OVERLAP_TYPE overlayType(string text)
    {
        switch (text.ToLower())
        {
            case "bgm": return OVERLAP_TYPE.BGM;
            case "se": return OVERLAP_TYPE.SE;
            case "voice": return OVERLAP_TYPE.VOICE;
            default: return OVERLAP_TYPE.UNKNWON;
        }
    }
}
