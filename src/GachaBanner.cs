/// <summary>
/// JSON banner entry: image locations per language, a fallback sprite name and an optional info
/// link.
/// </summary>
public class GachaBanner
{
    public string atlas;
    public string sprite;
    public string image_url;
    public string image_en_url;
    public string image_ja_url;
    public string url;
}
