/// <summary>
/// The language chosen in I2 Localization, and the names of the content files made for it.
/// </summary>
public static class Language
{
    public static bool IsEnglish
    {
        get { return I2.Loc.LocalizationManager.CurrentLanguage == "English"; }
    }

    public static bool IsJapanese
    {
        get { return I2.Loc.LocalizationManager.CurrentLanguage == "Japanese"; }
    }

    /// <summary>
    /// The name of the file's variant for the current language: English uses the name as it is,
    /// Japanese adds "_jp" before the first extension ("all.lua" -> "all_jp.lua").
    /// </summary>
    public static string GetFilename(string filename)
    {
        if (!IsJapanese)
        {
            return filename;
        }
        int dot = filename.IndexOf('.');
        return dot < 0 ? filename + "_jp" : filename.Insert(dot, "_jp");
    }
}
