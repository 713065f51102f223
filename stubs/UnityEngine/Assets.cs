// Stand-in for the Unity engine's assets: Texture/Texture2D, Sprite, Material, AudioClip,
// Resources (image files under Application.dataPath/Resources, prefabs registered in code) and WWW
// (file:// addresses read from disk; any other address fails: there is no network here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG header; other data keeps the current size (false if not PNG/JPEG).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 4) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            return data[0] == 0xFF && data[1] == 0xD8;
        }

        internal static Texture2D FromFile(string path)
        {
            var t = new Texture2D(100, 100) { name = Path.GetFileNameWithoutExtension(path) };
            t.LoadImage(File.ReadAllBytes(path));
            return t;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        /// <summary>
        /// pivot keeps the normalized value passed to Create, whereas Unity's Sprite.pivot reports
        /// it in pixels within rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    /// <summary>Keeps the shader values set on it so they can be read back.</summary>
    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m.floats = new Dictionary<string, float>(floats);
            m.vectors = new Dictionary<string, Vector4>(vectors);
            return m;
        }
    }

    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0;
        /// <summary>
        /// stream is ignored and the clip carries only its sizes; in Unity a clip also holds sample
        /// data, filled through SetData or a PCM reader callback.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".tga", ".psd" };

        /// <summary>build runs once, on first Load, in asset mode: its objects are not in the scene and get no lifecycle.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
            cache.Remove("prefab:" + path);
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(path, out var build))
            {
                if (!cache.TryGetValue("prefab:" + path, out var prefab))
                {
                    var mode = Engine.Mode;
                    Engine.Mode = Engine.BuildMode.Asset;
                    try { prefab = build(); } finally { Engine.Mode = mode; }
                    cache["prefab:" + path] = prefab;
                }
                return prefab;
            }
            // Any image file under Resources loads as a Sprite that covers the whole texture with
            // a centred pivot, cached per path; in Unity only textures imported as sprites give a
            // Sprite here.
            if (type == typeof(Sprite))
            {
                var tex = (Texture2D)Load(path, typeof(Texture2D));
                if (tex == null) return null;
                if (!cache.TryGetValue("sprite:" + path, out var sprite))
                {
                    sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    sprite.name = tex.name;
                    cache["sprite:" + path] = sprite;
                }
                return sprite;
            }
            // Here only registered prefabs, Texture2D and the types it derives from find anything,
            // and other types give null; Unity's Resources.Load finds any asset type stored under
            // Resources folders, such as AudioClip or Material.
            if (!type.IsAssignableFrom(typeof(Texture2D))) return null;
            var file = Files(Path.GetDirectoryName(path)).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            return file == null ? null : Texture(file);
        }

        /// <summary>The textures directly in the folder, sorted by name (ordinal).</summary>
        public static Object[] LoadAll(string path) => Files(path).Select(Texture).ToArray<Object>();

        static Texture2D Texture(string file)
        {
            if (!cache.TryGetValue("file:" + file, out var t)) cache["file:" + file] = t = Texture2D.FromFile(file);
            return (Texture2D)t;
        }

        static IEnumerable<string> Files(string folder)
        {
            var dir = Path.Combine(Application.dataPath, "Resources", folder ?? "");
            if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
            return Directory.GetFiles(dir)
                .Where(f => imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f), StringComparer.Ordinal)
                .ThenBy(f => f, StringComparer.Ordinal);
        }

        internal static void Clear() { prefabs.Clear(); cache.Clear(); }
    }

    /// <summary>Done at once: file:// addresses are read in the constructor; others get an error.</summary>
    public class WWW : IDisposable
    {
        public string url { get; }
        public string text { get; } = "";
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            this.url = url;
            if (!url.StartsWith("file://")) { error = "no network"; return; }
            var path = url.Substring("file://".Length);
            if (!File.Exists(path)) { error = "file not found: " + path; return; }
            bytes = File.ReadAllBytes(path);
            text = Encoding.UTF8.GetString(bytes);
        }

        /// <summary>A new texture from the downloaded image, or null when nothing was downloaded.</summary>
        public Texture2D texture
        {
            get
            {
                if (error != null) return null;
                var t = new Texture2D(100, 100) { name = Path.GetFileNameWithoutExtension(url) };
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
