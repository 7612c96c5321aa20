// Engine stand-in: downloads. A WWW is a real HTTP GET; the environment variable WWW_SERVER
// (such as http://127.0.0.1:8080) points every http address at that server instead, path kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[] data, string error, bool unreachable)> task;
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            task = Engine.Offline ? Task.FromResult<(byte[], string, bool)>((null, "Could not resolve host: no network", true)) : Fetch(Redirect(url));
        }

        /// <summary>
        /// The version is ignored and nothing is cached in this stub, unlike Unity, which reuses a
        /// cached copy of that version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        static string Redirect(string url)
        {
            string server = Environment.GetEnvironmentVariable("WWW_SERVER");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out var u)) return url;
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        static async Task<(byte[], string, bool)> Fetch(string url)
        {
            try
            {
                using var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode) return (null, (int)response.StatusCode + " " + response.ReasonPhrase, false);
                return (await response.Content.ReadAsByteArrayAsync(), null, false);
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return (null, e.Message, true);
            }
        }

        /// <summary>Blocks until the download is done, so that simulated frames never outrun it.</summary>
        internal void Wait()
        {
            task.Wait();
            if (!Engine.Offline) Engine.networkDown = task.Result.unreachable;
        }

        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Reading error or bytes waits for the download in this stub, unlike Unity, which does not
        /// block.
        /// </summary>
        public string error { get { Wait(); return task.Result.error; } }
        public byte[] bytes { get { Wait(); return task.Result.data; } }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public AssetBundle assetBundle => bytes == null ? null : new AssetBundle(bytes) { name = url };
        /// <summary>
        /// Dispose does nothing here, unlike Unity, which aborts the download.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>A zip of PNG pictures; Load(name) gives the picture name.png, or null.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        internal AssetBundle(byte[] zip)
        {
            using var archive = new ZipArchive(new MemoryStream(zip));
            foreach (var entry in archive.Entries)
            {
                if (!entry.Name.EndsWith(".png")) continue;
                using var s = entry.Open();
                var ms = new MemoryStream();
                s.CopyTo(ms);
                string key = Path.GetFileNameWithoutExtension(entry.Name);
                textures[key] = Texture2D.FromPng(key, ms.ToArray());
            }
        }

        public Object Load(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }
}
