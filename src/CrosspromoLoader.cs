/*
 * Builds a shared, static list of cross-promotion entries from a JSON array and loads them in the
 * background. Each object with both "url" and "icon" fields becomes an entry whose id is the MD5
 * hex of its JSON text, so entries already in the list are skipped. Each load then starts a
 * coroutine on the singleton instance that checks every entry still without an image: it requests
 * the link, downloads the icon into a sprite, queues failed icon downloads again and raises
 * OnNewItemIsReady for each new sprite. Other code reads results by id through GetSprite, GetUrl
 * and ItemsID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CrosspromoLoader : MonoSingleton<CrosspromoLoader>
{
    class Item
    {
        public string id { get; private set; }
        public string linkUrl { get; private set; }
        public string iconUrl { get; private set; }
        public Sprite img { get; private set; }
        public bool isReady { get { return img != null; } }
        public bool isValid { get; private set; }
        
        public Item(string id, string linkUrl, string iconUrl)
        {
            this.id = id;
            this.linkUrl = linkUrl;
            this.iconUrl = iconUrl;

            isValid = false;
        }

        public void SetValid()
        {
            isValid = true;
        }

        public void SetLoaded(Sprite img)
        {
            this.img = img;
        }
    }

    public static Action<string> OnNewItemIsReady;
    private static List<Item> processedItems = new List<Item>();
    /// <summary>
    /// Lists only entries that already have an image, so entries still loading or whose link failed
    /// are left out.
    /// </summary>
    public static List<string> ItemsID { get { return processedItems.Where(itm => itm.isReady).Select(itm => itm.id).ToList(); } }

    /// <summary>
    /// Returns null for an unknown id, and also for a known entry whose icon has not loaded yet.
    /// </summary>
    public static Sprite GetSprite(string id)
    {
        Item itm = processedItems.Find(item => item.id == id);
        if (itm != null)
            return itm.img;
        return null;
    }

    public static string GetUrl(string id)
    {
        Item itm = processedItems.Find(item => item.id == id);
        if (itm != null)
            return itm.linkUrl;
        return null;
    }

    public static void LoadCrosspromo(string json)
    {
        if (string.IsNullOrEmpty(json))
            return;
        JSONObject data = new JSONObject(json);
        string[] fieldsToCheck = new string[] { "url", "icon"};
        lock (processedItems)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].HasFields(fieldsToCheck))
                {
                    // Hashing the whole entry text means a repeated identical entry is skipped,
                    // while changing any field produces a new id and a new entry.
                    string jsonHash = MD5Hash(data[i].ToString());
                    var index = processedItems.FindIndex(itm => itm.id == jsonHash);
                    if (index < 0)
                    {
                        string url = ClearString(data[i].GetField(fieldsToCheck[0]).str);
                        string iconUrl = ClearString(data[i].GetField(fieldsToCheck[1]).str);
                        processedItems.Add(new Item(jsonHash, url, iconUrl));
                    }
                }
            }
        }

        // To Singleton
        MonoSingleton<CrosspromoLoader>.Instance.StartCoroutine(LoadAndValidateCrosspromo());
    }

    static IEnumerator LoadAndValidateCrosspromo()
    {
        // Every LoadCrosspromo call starts another coroutine, and each one takes a snapshot of all
        // entries without an image.
        Queue<Item> toLoad = new Queue<Item>(processedItems.Count);
        lock (processedItems)
        {
            foreach (var itm in processedItems.FindAll(itm => !itm.isReady))
                toLoad.Enqueue(itm);
        }

        if (toLoad.Count == 0)
            yield break;

        float interval = 5.0f;
        while (toLoad.Count > 0)
        {
            // While offline, it polls every 5 real-time seconds and leaves the queue untouched.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                yield return new WaitForSecondsRealtime(interval);
                continue;
            }

            Item itm = toLoad.Dequeue();
            // An entry that is already valid is here because its icon failed before, so this
            // spaces retries 5 seconds apart.
            if(itm.isValid)
            {
                yield return new WaitForSecondsRealtime(interval);
            }
            WWW www = new WWW(itm.linkUrl);

            yield return www;

            // On a link error the entry is dropped from this queue and stays invalid and without
            // an image, until a later load picks it up again.
            if (string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                itm.SetValid();

                // Loading icon
                www = new WWW(itm.iconUrl);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    // Uses the full texture with the pivot at the bottom-left corner; for example,
                    // a 128x128 icon gives Rect(0,0,128,128).
                    Texture2D tex = www.texture;
                    Sprite spr = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0, 0));
                    if (spr != null)
                    {
                        spr.name = itm.id;
                        itm.SetLoaded(spr);
                        if (OnNewItemIsReady != null)
                            OnNewItemIsReady(itm.id);
                    }
                }
                else
                {
                    // Goes to the back of the queue, and its link is requested again before the
                    // next icon attempt.
                    toLoad.Enqueue(itm);
                }
            }
            www.Dispose();
        }
    }

    static string ClearString(string str)
    {
        return WWW.UnEscapeURL(str).Replace("\\", string.Empty);
    }

    public static string MD5Hash(string input)
    {
        StringBuilder hash = new StringBuilder();

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        byte[] bytes = md5.ComputeHash(new UTF8Encoding().GetBytes(input));

        for (int i = 0; i < bytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, so the 16-byte digest gives a
            // 32-character id.
            hash.Append(bytes[i].ToString("x2"));
        }

        return hash.ToString();
    }
}
