// Stand-in for UnityEngine's Application, Debug, Time, PlayerPrefs and the inspector attributes
// the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set by Quit: the host stops.</summary>
        public static bool QuitRequested;

        public static void Quit()
        {
            // Unity's Quit closes the player; this only raises the flag, so the frame and the code
            // after the call run on.
            QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Integer prefs, kept in a text file of "key value" lines by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        /// <summary>
        /// The file; setting it drops what was read, so the prefs come from the new file.
        /// </summary>
        public static string Path
        {
            get { return path; }
            set
            {
                path = value;
                values = null;
            }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split(' ');
                            values[parts[0]] = int.Parse(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + " " + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here, while Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type[] types;

        /// <summary>
        /// Only the one-type form exists here, whereas Unity also takes two or three types in one
        /// attribute.
        /// </summary>
        public RequireComponent(Type type)
        {
            types = new[] { type };
        }
    }
}
