// Stand-in for the ad SDK's CoolTool: whether the YouTube button shows, from key youtube in adsdk.txt (missing: false).
using System;

public static class CoolTool
{
    // Raised when the settings change; the file is read once, so this stand-in never raises it.
#pragma warning disable 0067
    public static event Action<bool> OnResetYoutube;
#pragma warning restore 0067

    public static bool Youtube
    {
        get
        {
            string value;
            bool on;
            if (!GBNHZinit.Settings().TryGetValue("youtube", out value))
                return false;
            return value == "1" || (bool.TryParse(value, out on) && on);
        }
    }
}
