// Stand-in for UnityEngine.WWW and WWWForm (Unity engine): real HTTP in the background; hosts ending in ".example" go to WWW.Redirect, and fail at once when it is not set.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { this.fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        public static string Redirect = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool finished;
        byte[] data = new byte[0];
        string failure;
        Texture2D image;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            string redirect = Redirect;
            Task.Run(() => this.Fetch(url, form, redirect));
        }

        public bool isDone { get { return this.finished; } }

        public string error { get { return this.finished ? this.failure : null; } }

        public string text { get { return this.finished ? Encoding.UTF8.GetString(this.data) : ""; } }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it aborts a running request and
        /// releases the object.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Only a PNG header's width and height are read here, and a blank texture of that size is
        /// made (1 by 1 for any other data), unlike Unity, which decodes the image.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (this.image == null && this.finished)
                {
                    int[] size = ImageSize(this.data);
                    this.image = new Texture2D(size[0], size[1]);
                }
                return this.image;
            }
        }

        async Task Fetch(string url, WWWForm form, string redirect)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(redirect))
                    {
                        throw new HttpRequestException("placeholder host " + uri.Host + ": no server set (GAME_SERVER_URL)");
                    }
                    uri = new Uri(redirect.TrimEnd('/') + uri.PathAndQuery);
                }
                HttpResponseMessage r = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
                this.data = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode)
                {
                    this.failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                this.failure = e.Message;
            }
            this.finished = true;
        }

        static int[] ImageSize(byte[] d)
        {
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                return new[] { d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19], d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23] };
            }
            return new[] { 1, 1 };
        }
    }
}
