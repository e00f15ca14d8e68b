// Stand-in for Unity's PlayerPrefs, Resources, JsonUtility and assets (part of the engine, which
// can't be had here). JSON is handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory and written by Save to the file that the host names.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        /// <summary>
        /// The stand-in's own, for the host: reads the prefs from path (none: an empty store) and
        /// saves them there.
        /// </summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                    values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save()
        {
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The stand-in's own: the folder of the game's text files, set by the host.
        /// </summary>
        public static string folder = "Resources";

        /// <summary>
        /// The stand-in's own, for the host: keeps prefab under path, as a build does. It leaves the
        /// scene and becomes an asset, in which nothing runs.
        /// </summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.roots.Remove(prefab);
            prefab.isAsset = true;
            assets[path] = prefab;
        }

        public static Object Load(string path) => Load<Object>(path);

        /// <summary>
        /// A prefab the host added, else the text file of that path under the folder, any extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset))
                return asset as T;
            string directory = Path.GetDirectoryName(Path.Combine(folder, path));
            string file = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>
    /// A named blank placeholder: there is no art here.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        /// <summary>
        /// Sets the fields that the JSON names and leaves the others as they are.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            object read = JsonSerializer.Deserialize(json, objectToOverwrite.GetType(), options);
            using (JsonDocument document = JsonDocument.Parse(json))
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name);
                    field?.SetValue(objectToOverwrite, field.GetValue(read));
                }
        }
    }
}
