/*
 * The company's addresses (youtube channel and privacy policy), read once from the key=value file
 * Resources/company.txt. A missing file or key gives an empty address.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELTALOR
{
    public static class CompanyInfo
    {
        public struct Info
        {
            public string youtube;
            public string policy;
        }

        private static Dictionary<string, string> _settings;

        public static Info Struct
        {
            get
            {
                Info info;
                info.youtube = Get("youtube");
                info.policy = Get("policy");
                return info;
            }
        }

        /// <summary>
        /// Returns the value of key in Resources/company.txt, or an empty string.
        /// </summary>
        internal static string Get(string key)
        {
            if (_settings == null)
            {
                _settings = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>("company");
                if (asset != null)
                {
                    foreach (string line in asset.text.Split('\n'))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0 && !line.TrimStart().StartsWith("#"))
                            _settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            string value;
            return _settings.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
