using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

/// <summary>
/// The game's texts by key ("System:BAG", "P170", ...), from the string table of the current
/// language in the content store: lines of key=value, where "\n" in a value stands for a line break.
/// </summary>
public class StringManager
{
    public const string TableFilename = "strings.txt";

    private static readonly StringManager instance = new StringManager();

    public static StringManager Instance
    {
        get { return instance; }
    }

    private Dictionary<string, string> table = new Dictionary<string, string>();

    /// <summary>
    /// Reads the string table of the current language again.
    /// </summary>
    public void Bind()
    {
        var loaded = new Dictionary<string, string>();
        foreach (var line in _G.Cfs.GetString(Language.GetFilename(TableFilename)).Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq <= 0 || line.StartsWith("#"))
            {
                continue;
            }
            loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
        }
        table = loaded;
    }

    /// <summary>
    /// The text as stored; null for a key with no text (callers stop at the first missing line of a story or tips).
    /// </summary>
    public static string GetString(string key)
    {
        string text;
        return instance.table.TryGetValue(key, out text) ? text : null;
    }

    /// <summary>
    /// The text with its {0}, {1}... filled from args; a key with no text reads as the key itself.
    /// </summary>
    public static string Format(string key, params object[] args)
    {
        return string.Format(GetString(key) ?? key, args);
    }

    /// <summary>
    /// The text for display: line breaks made real, then {0}, {1}... filled from args; a key with no text reads as the key itself.
    /// </summary>
    public static string T(string key, params object[] args)
    {
        string text = (GetString(key) ?? key).Replace("\\n", "\n");
        return args.Length == 0 ? text : string.Format(text, args);
    }

    /// <summary>
    /// The message's text with each {name} replaced by the value of name in the JSON object
    /// paramJson (for example {"0":"Slime","1":"Fire"}).
    /// </summary>
    public static string EditMessage(string messageId, string paramJson)
    {
        string text = (GetString(messageId) ?? messageId).Replace("\\n", "\n");
        if (!JsonUtil.StartWithJsonObjectChar(paramJson))
        {
            return text;
        }
        foreach (var kv in JObject.Parse(paramJson))
        {
            text = text.Replace("{" + kv.Key + "}", kv.Value.Type == JTokenType.String ? (string)kv.Value : kv.Value.ToString());
        }
        return text;
    }

    /// <summary>
    /// A message from the server: either plain text, or a JSON object whose "msg" names the
    /// message and whose other values fill it.
    /// </summary>
    public static string GetTranslatedMessage(string message)
    {
        if (!JsonUtil.StartWithJsonObjectChar(message))
        {
            return message;
        }
        return EditMessage((string)JObject.Parse(message)["msg"], message);
    }

    /// <summary>
    /// The text without its &lt;...&gt; markup tags.
    /// </summary>
    public static string CleanupTags(string text)
    {
        return Regex.Replace(text, "<[^>]*>", string.Empty);
    }

    /// <summary>
    /// At most length characters; a cut text ends in "...".
    /// </summary>
    public static string Truncate(string text, int length)
    {
        return text.Length <= length ? text : text.Substring(0, length) + "...";
    }
}
