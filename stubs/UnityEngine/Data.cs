// Stand-in for Unity's PlayerPrefs (kept in one JSON file named by the UNITY_PLAYERPREFS setting),
// JsonUtility (Unity's field rules) and Resources (assets read from JSON files under Resources/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is kept with its kind, as Unity keeps ints, floats and strings apart: {"key": {"f": 0.5}}.
        static Dictionary<string, Dictionary<string, JsonElement>> values = new Dictionary<string, Dictionary<string, JsonElement>>();
        static string Path = "playerprefs.json";

        internal static void Load()
        {
            Path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.json";
            values = File.Exists(Path)
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(Path))
                : new Dictionary<string, Dictionary<string, JsonElement>>();
        }

        static void Write() => File.WriteAllText(Path, JsonSerializer.Serialize(values));
        static void Set(string key, string kind, object value)
        {
            values[key] = new Dictionary<string, JsonElement> { [kind] = JsonSerializer.SerializeToElement(value) };
            // This stub writes the whole file at once on each set; Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Write();
        }
        static bool Get(string key, string kind, out JsonElement value)
        {
            value = default;
            return values.TryGetValue(key, out var v) && v.TryGetValue(kind, out value);
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i", out JsonElement e) ? e.GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f", out JsonElement e) ? e.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s", out JsonElement e) ? e.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i", value);
        public static void SetFloat(string key, float value) => Set(key, "f", value);
        public static void SetString(string key, string value) => Set(key, "s", value);
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { if (values.Remove(key)) Write(); }
        public static void DeleteAll() { values.Clear(); Write(); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => Write(obj).ToJsonString();
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            // This stub builds ScriptableObject types through CreateInstance; Unity's
            // JsonUtility.FromJson refuses ScriptableObject and MonoBehaviour types, which need
            // FromJsonOverwrite.
            object target = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
            Fill(target, JsonNode.Parse(json) as JsonObject);
            return target;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && Supported(f.FieldType));
        }

        static bool Supported(Type t)
        {
            if (t.IsArray) return Supported(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsDefined(typeof(SerializableAttribute), false) && !t.Namespace?.StartsWith("System") == true;
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt32(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when value.GetType().IsPrimitive: return JsonValue.Create(Convert.ToInt64(c));
                // This stub writes an asset reference as its name and reads it back as a
                // nameless-data placeholder; Unity's JsonUtility writes an instance ID.
                case Object o: return JsonValue.Create(o.name);
                case IList list: return new JsonArray(list.Cast<object>().Select(Write).ToArray());
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType()))
            {
                object v = f.GetValue(value);
                if (v == null && f.FieldType == typeof(string)) v = "";
                obj[f.Name] = v == null ? (f.FieldType.IsArray ? new JsonArray() : Write(Activator.CreateInstance(f.FieldType))) : Write(v);
            }
            return obj;
        }

        static void Fill(object target, JsonObject json)
        {
            if (json == null) return;
            foreach (FieldInfo f in Fields(target.GetType()))
                if (json.TryGetPropertyValue(f.Name, out JsonNode node)) f.SetValue(target, Read(node, f.FieldType));
        }

        static object Read(JsonNode node, Type type)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.ToString();
            if (type == typeof(bool)) return node.GetValueKind() == JsonValueKind.True || node.GetValueKind() == JsonValueKind.Number && node.GetValue<double>() != 0;
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<int>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Placeholder(type, node.ToString());
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array arr = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Read(items[i], type.GetElementType()), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object obj = Activator.CreateInstance(type);
            Fill(obj, node as JsonObject);
            return obj;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static string Root => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Type[] art = { typeof(Sprite), typeof(AudioClip), typeof(AnimationClip), typeof(Video.VideoClip) };

        /// The host registers its prefabs here, as they would lie in a Resources folder.
        public static void Register(string path, Object asset) => registered[path] = asset;

        internal static Object Placeholder(Type type, string name)
        {
            if (string.IsNullOrEmpty(name) || !art.Contains(type)) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            string file = System.IO.Path.Combine(Root, path + ".json");
            if (File.Exists(file)) return Asset(file, type);
            // When no JSON file matches, any other file of that name yields only a bare
            // placeholder with the file's name, and only for the art types; Unity loads the real
            // asset.
            return Directory.Exists(System.IO.Path.GetDirectoryName(file)) &&
                   Directory.GetFiles(System.IO.Path.GetDirectoryName(file), System.IO.Path.GetFileName(path) + ".*").Any()
                ? Placeholder(type, System.IO.Path.GetFileName(path)) : null;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = System.IO.Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Asset(f, type)).Where(a => a != null).ToArray();
        }

        static Object Asset(string file, Type type)
        {
            // This stub reads only ScriptableObject types from JSON, so Load(path) with the plain
            // Object type finds nothing in a JSON file; Unity returns the asset whatever type is
            // asked.
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var asset = (Object)JsonUtility.FromJson(File.ReadAllText(file), type);
            asset.name = System.IO.Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }
}
