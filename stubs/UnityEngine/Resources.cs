// Stand-in for the game engine's Resources (text files under EngineHost.ResourcesFolder), TextAsset, Sprite, Texture2D and PlayerPrefs (kept in a file in EngineHost.DataFolder).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only text can be loaded here. Any type that a TextAsset can't be assigned to gives
            // null, so sprites and textures never load, unlike Unity, which loads any imported
            // asset type.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (var ext in s_TextExtensions)
            {
                string file = Path.Combine(EngineHost.ResourcesFolder, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    /// <summary>Art is not drawn; a sprite is its name (and size).</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] m_Pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            // The texture format and mip chain are ignored in this stub: pixels are always kept as
            // Color32.
            this.width = width; this.height = height;
            m_Pixels = new Color32[width * height];
        }
        /// <summary>Nothing is drawn, so the screen reads as opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) m_Pixels[(y + destY) * width + x + destX] = new Color32(0, 0, 0, 255);
        }
        /// <summary>
        /// Does nothing in this stub. In Unity, Apply uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }
        /// <summary>There is no image codec here: the pixels' raw RGBA bytes.</summary>
        public byte[] EncodeToPNG()
        {
            var bytes = new byte[m_Pixels.Length * 4];
            for (int i = 0; i < m_Pixels.Length; i++) { var p = m_Pixels[i]; bytes[4 * i] = p.r; bytes[4 * i + 1] = p.g; bytes[4 * i + 2] = p.b; bytes[4 * i + 3] = p.a; }
            return bytes;
        }
    }

    /// <summary>Values live in memory; Save (and quitting) writes them to playerprefs.json in EngineHost.DataFolder, Reset reads them back.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }
        static Store s_Store = new Store();
        static string FilePath { get { return Path.Combine(EngineHost.DataFolder, "playerprefs.json"); } }

        internal static void Load()
        {
            s_Store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
        }
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
        }

        public static void SetInt(string key, int value) { DeleteKey(key); s_Store.Ints[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); s_Store.Strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return s_Store.Ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return s_Store.Strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void DeleteKey(string key) { s_Store.Ints.Remove(key); s_Store.Strings.Remove(key); }
    }
}
