using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Key=value settings. The shipped settings file (Configure.txt beside the program's data) is
/// read on first use; the server and the develop menu add or change keys through Parse.
/// </summary>
public static class Configure
{
    public const string Filename = "Configure.txt";

    private static Dictionary<string, string> values = new Dictionary<string, string>();

    static Configure()
    {
        var path = Path.Combine(Application.dataPath, Filename);
        if (File.Exists(path))
        {
            Parse(File.ReadAllText(path));
        }
        else
        {
            Debug.LogError("Configure: no settings file at " + path);
        }
    }

    /// <summary>
    /// Reads lines of key=value; blank lines and lines starting with '#' are skipped. A value's
    /// "\n" stands for a line break. A key given again replaces its value.
    /// </summary>
    public static void Parse(string text)
    {
        foreach (var rawLine in text.Split('\n'))
        {
            var line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }

    public static string Get(string key)
    {
        return Get(key, null);
    }

    public static string Get(string key, string defaultValue)
    {
        string value;
        return values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static T Get<T>(string key, T defaultValue)
    {
        string value;
        if (!values.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        bool result;
        return bool.TryParse(Get(key), out result) ? result : defaultValue;
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int result;
        return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        float result;
        return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    /// <summary>
    /// Runs action only when the key is true.
    /// </summary>
    public static void Condition(string key, Action action)
    {
        if (GetBool(key))
        {
            action();
        }
    }
}
