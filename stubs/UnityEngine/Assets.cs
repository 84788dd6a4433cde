// Stand-in for the Unity engine (UnityEngine): Resources, asset bundles, WWW and the asset types.
// The art is missing: a file under EngineHost.ResourcesFolder is a TextAsset, anything else a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_extensions = { "", ".bytes", ".txt", ".json" };

        internal static void Reset() { lock (s_cache) s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var key = systemTypeInstance.FullName + ":" + path;
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out var cached) && cached) return cached;
                var obj = Make(path, systemTypeInstance);
                if (obj != null) s_cache[key] = obj;
                return obj;
            }
        }

        static Object Make(string path, Type type)
        {
            var folder = EngineHost.ResourcesFolder;
            if (!string.IsNullOrEmpty(folder) && type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in s_extensions)
                {
                    var f = Path.Combine(folder, path + ext);
                    if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(path) };
                }
            // Unity returns null when nothing exists at the path, whereas here most types get a
            // blank asset. Only TextAsset, components and abstract types give null.
            return Placeholder(Path.GetFileName(path), type);
        }

        // A blank asset of the asked type; for GameObject/Object a placeholder prefab.
        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
                return new GameObject(name, false) { m_placeholder = true };
            if (type == typeof(TextAsset)) return null; // missing data is missing, not art
            if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded at once and the request completes on the next frame, whereas
            // Unity loads in the background.
            var req = new ResourceRequest { m_asset = Load(path, type) };
            Engine.NextFrame(req.Complete);
            return req;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            Engine.NextFrame(op.Complete);
            return op;
        }
        /// <summary>
        /// This does nothing, whereas Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_done;
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Progress is only 0 or 1 here, whereas Unity reports intermediate values while loading.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public int priority { get; set; }
        internal void Complete() { m_done = true; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset { get { return m_asset; } }
    }

    // A bundle file can't be read here: an existing file gives a bundle of placeholders.
    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("AssetBundle.CreateFromFile: no file " + path); return null; }
            return new AssetBundle { name = Path.GetFileName(path) };
        }
        public Object Load(string name) { return Resources.Placeholder(name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.Placeholder(name, type); }
        /// <summary>
        /// The argument is ignored, whereas Unity with true also destroys the objects loaded from
        /// the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
    }

    // Reads file:// and http:// URLs for real, on a background task.
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient(new HttpClientHandler { UseProxy = false });
        readonly string m_url;
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url)
        {
            m_url = url;
            Task.Run(() => Fetch(url));
        }

        async Task Fetch(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    var path = url.Substring("file://".Length);
                    if (!File.Exists(path)) path = Uri.UnescapeDataString(path);
                    m_bytes = File.ReadAllBytes(path);
                }
                else
                {
                    var uri = new Uri(url);
                    using (var r = await s_http.GetAsync(uri))
                    {
                        var body = await r.Content.ReadAsByteArrayAsync();
                        if (r.IsSuccessStatusCode) m_bytes = body;
                        else m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { m_error = e is IOException || e is UnauthorizedAccessException ? "Couldn't open file " + url : e.Message; }
            finally { m_done = true; }
        }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// As with AsyncOperation, progress here jumps from 0 to 1.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public int bytesDownloaded { get { return m_done ? m_bytes.Length : 0; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public string text { get { return m_done ? System.Text.Encoding.UTF8.GetString(m_bytes) : ""; } }
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture
    {
        bool m_created;
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        /// <summary>
        /// Nothing is pooled: GetTemporary always makes a new texture and release does nothing,
        /// whereas Unity reuses temporary textures.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { }
        public bool Create() { m_created = true; return true; }
        public bool IsCreated() { return m_created; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new shader, whereas Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            // Ids count up from 1 in the order names are first asked for, so they differ from the
            // ids Unity gives.
            lock (s_ids) { if (!s_ids.TryGetValue(name, out var id)) s_ids[name] = id = s_ids.Count + 1; return id; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            color = source.color; renderQueue = source.renderQueue;
            foreach (var kv in source.m_values) m_values[kv.Key] = kv.Value;
        }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = -1;
        public void SetFloat(int nameID, float value) { m_values[nameID] = value; }
        public void SetVector(int nameID, Vector4 value) { m_values[nameID] = value; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Nothing is drawn, whereas Unity copies the source into dest, through the material when
        /// one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
