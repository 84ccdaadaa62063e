// Stand-in for UnityEngine.Resources, TextAsset and Sprite: assets loaded by path without
// extension from the Resources folder beside the program (a .png as a Sprite, any other file as a
// TextAsset), or registered by the host (the prefabs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static Dictionary<string, Object> registered = new Dictionary<string, Object>();
        private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
        }

        public static void Register(string path, Object asset)
        {
            registered[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset))
            {
                return asset;
            }
            string full = Path.Combine(Root, path);
            if (!loaded.TryGetValue(full, out asset))
            {
                asset = LoadFile(full);
                loaded[full] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        private static Object LoadFile(string full)
        {
            string file = File.Exists(full) ? full : null;
            if (file == null && Directory.Exists(Path.GetDirectoryName(full)))
            {
                string[] found = Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*");
                file = found.Length > 0 ? found[0] : null;
            }
            if (file == null)
            {
                return null;
            }
            if (Path.GetExtension(file) == ".png")
            {
                return new Sprite(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            }
            return new TextAsset(File.ReadAllText(file));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal TextAsset(string text)
        {
            this.text = text;
        }
    }

    /// <summary>
    /// A sprite of the whole image, its pivot at the centre, at the project's 16 pixels a unit.
    /// </summary>
    public class Sprite : Object
    {
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        internal Sprite(string name, byte[] png)
        {
            this.name = name;
            // The PNG header holds the width and height as big-endian integers at bytes 16 and 20.
            int width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            int height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            pivot = new Vector2(width / 2f, height / 2f);
            pixelsPerUnit = 16;
        }
    }
}
