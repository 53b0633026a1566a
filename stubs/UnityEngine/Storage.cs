// Stand-in for UnityEngine.PlayerPrefs (kept in a file under persistentDataPath) and Resources.Load (data tables from src/Resources, registered prefabs, else a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get { if (values == null) Load(); return values; }
        }
        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        /// <summary>
        /// Every set writes the whole file to disk in this stub, and DeleteKey does too, while
        /// Unity keeps changes in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char kind) { string v; return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(2) : null; }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { values = new Dictionary<string, string>(); if (File.Exists(FilePath)) File.Delete(FilePath); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly string[] textEndings = { ".txt", ".json", ".xml", ".bytes", ".csv", "" };

        internal static void Register(string path, Object asset) { assets[path] = asset; }
        internal static void Reset() { assets.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object found;
            if (assets.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
            if (assets.TryGetValue(key, out found)) return found;
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ending in textEndings)
                {
                    string file = Path.Combine(Engine.ResourcesRoot, path + ending);
                    if (File.Exists(file)) return assets[key] = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
                }
            if (type == typeof(TextAsset)) return null;
            // Missing art: a blank placeholder named after the path, kept out of the scene.
            Object blank;
            // Unity returns null for a path with no asset, but this stub makes a blank for a
            // GameObject, Component or constructible type and caches it under "path|TypeName".
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject go = new GameObject(Path.GetFileName(path));
                go.isAsset = true;
                blank = go;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(Path.GetFileName(path));
                go.isAsset = true;
                blank = go.AddComponent(type);
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                blank = (Object)Activator.CreateInstance(type);
                blank.name = Path.GetFileName(path);
            }
            else return null;
            return assets[key] = blank;
        }
        /// <summary>
        /// The LoadAll overloads always give an empty array in this stub, whatever is registered or
        /// on disk, while Unity returns every matching asset under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type type) { return new Object[0]; }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }
}
