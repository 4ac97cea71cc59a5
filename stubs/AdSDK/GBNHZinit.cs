// Stand-in for the ad SDK's start-up: reads its settings from the plain key=value file adsdk.txt beside the build; no network, no ads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class GBNHZinit
{
    static Dictionary<string, string> settings;
    static bool loaded;

    /// <summary>Calls listener with whether the settings file was read; at once, since reading is immediate.</summary>
    public static void AddOnLoadListener(Action<bool> listener)
    {
        Settings();
        listener(loaded);
    }

    /// <summary>Listeners are called once when added and not kept, so there is nothing to remove.</summary>
    public static void RemoveOnLoadListener(Action<bool> listener)
    {
    }

    /// <summary>The number under key in the settings; 0 when missing.</summary>
    public static float GetDelay(string key)
    {
        string value;
        float f;
        if (Settings().TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        return 0f;
    }

    internal static Dictionary<string, string> Settings()
    {
        if (settings == null)
        {
            settings = new Dictionary<string, string>();
            string file = Path.Combine(AppContext.BaseDirectory, "adsdk.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !line.TrimStart().StartsWith("#"))
                        settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
                loaded = true;
            }
        }
        return settings;
    }
}
