// Stand-in for UnityEngine.WWW: a real HTTP GET run in the background; yielding it waits until it is done.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        string _error;
        byte[] _bytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Get(url));
        }

        async Task Get(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address, cancel.Token))
                {
                    _bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode)
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            done = true;
        }

        public string url { get; private set; }
        public string error { get { return done ? _error : null; } }
        public byte[] bytes { get { return done ? _bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !done; } }

        /// <summary>A texture sized from the PNG or JPEG header of the data; 8x8 when it is no such image.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                int w = 8, h = 8;
                if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                    h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                }
                else if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
                {
                    // Walk the JPEG segments up to the frame header (SOF0 baseline or SOF2 progressive).
                    int i = 2;
                    while (i + 9 < b.Length && b[i] == 0xFF)
                    {
                        byte marker = b[i + 1];
                        int length = (b[i + 2] << 8) | b[i + 3];
                        if (marker == 0xC0 || marker == 0xC2)
                        {
                            h = (b[i + 5] << 8) | b[i + 6];
                            w = (b[i + 7] << 8) | b[i + 8];
                            break;
                        }
                        i += 2 + length;
                    }
                }
                // Unity's WWW decodes the downloaded image into the texture's pixels; here only
                // the width and height are read, and the texture holds no picture.
                return new Texture2D(w, h);
            }
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }
}
