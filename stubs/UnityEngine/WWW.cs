// Stand-ins for Unity's WWW and AssetBundle: WWW reads file:// addresses from disk and http:// ones with a plain GET; an AssetBundle holds the downloaded bytes as a TextAsset, or a blank prefab when they are not text.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        Task<byte[]> download;
        byte[] data;
        string failure;
        AssetBundle bundle;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                download = http.GetByteArrayAsync(url);
            else
            {
                // A plain path is read as a file too: on the device streamingAssetsPath is itself a URL.
                string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring("file://".Length)) : url;
                if (System.IO.File.Exists(path)) data = System.IO.File.ReadAllBytes(path);
                else failure = "Couldn't open file " + path;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone
        {
            get
            {
                if (download != null && download.IsCompleted)
                {
                    if (download.IsCompletedSuccessfully) data = download.Result;
                    else failure = download.Exception != null ? download.Exception.GetBaseException().Message : "cancelled";
                    download = null;
                }
                return download == null;
            }
        }

        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && data != null) bundle = new AssetBundle(System.IO.Path.GetFileNameWithoutExtension(url), data);
                return bundle;
            }
        }

        public void Dispose() { download = null; data = null; }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return System.Net.WebUtility.UrlDecode(s); }
    }

    public class AssetBundle : Object
    {
        // A bundle of text (such as a version list) holds it as a TextAsset; any other bundle holds a blank prefab, as missing art.
        internal AssetBundle(string name, byte[] data)
        {
            this.name = name;
            try
            {
                new System.Text.UTF8Encoding(false, true).GetString(data);
                if (Array.IndexOf(data, (byte)0) < 0) { mainAsset = new TextAsset(name, data); return; }
            }
            catch (ArgumentException) { }
            mainAsset = new GameObject(name) { isAsset = true };
        }

        public Object mainAsset { get; private set; }
        // Assets inside a bundle are the ones a test or the host registered under that name, as for Resources.Load.
        public Object Load(string name, Type type) { return Resources.Load(name, type); }
        public void Unload(bool unloadAllLoadedObjects) { mainAsset = null; }
    }
}
