// Stands in for UnityEngine.Resources and the assets it loads (TextAsset, ScriptableObject):
// Resources.Load reads Resources/ beside the game assembly. A .prefab (the text layout of DESIGN.md)
// gives a GameObject template with its serialized references bound; a .asset (JSON whose "type" names
// a ScriptableObject class) a filled ScriptableObject; text files a TextAsset; .wav an AudioClip;
// .png a Texture2D. AssetBundle is only a named type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] mBytes;
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(mBytes); } }
        public byte[] bytes { get { return mBytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object { }

    public class AssetBundle : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly string[] extensions = { ".prefab", ".asset", ".txt", ".xml", ".bytes", ".json", ".wav", ".png" };

        /// <summary>
        /// Loads by the first matching extension and then casts, so a path whose first file is not
        /// a T gives null. Unity instead looks for an asset of type T at that path.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object cached) && cached) return cached;
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in extensions)
            {
                string file = basePath + ext;
                if (!File.Exists(file)) continue;
                Object o;
                if (ext == ".prefab") o = LoadPrefab(file);
                else if (ext == ".asset") o = LoadAsset(file);
                else if (ext == ".wav") o = AudioClip.FromWav(File.ReadAllBytes(file));
                else if (ext == ".png") o = new Texture2D(0, 0);
                else o = new TextAsset(File.ReadAllBytes(file));
                if (!(o is GameObject)) o.name = Path.GetFileName(path);
                cache[path] = o;
                return o;
            }
            return null;
        }

        /// <summary>
        /// The asset is only dropped from the cache, so the next Load reads the file again; the
        /// object itself stays as it is, unlike Unity, which frees the asset's data.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in cache)
                if (ReferenceEquals(pair.Value, assetToUnload)) { cache.Remove(pair.Key); break; }
        }

        // ---- prefabs ----

        static GameObject LoadPrefab(string file)
        {
            var path = new List<GameObject>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                int colon = line.IndexOf(':');
                string name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                bool active = !name.StartsWith("!");
                var go = new GameObject(active ? name : name.Substring(1), true);
                go.mActive = active;
                if (depth > 0) go.transform.SetParent(path[depth - 1].transform, false);
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go);
                if (colon >= 0) AddComponents(go, line.Substring(colon + 1));
            }
            // References are filled in by matching object names below the root, unlike Unity,
            // whose prefab files store each reference directly.
            Bind(path[0]);
            return path[0];
        }

        // "Type Type(field=value, ...)": components by class name, with plain field values.
        static void AddComponents(GameObject go, string text)
        {
            foreach (string token in Split(text, ' '))
            {
                int open = token.IndexOf('(');
                string typeName = open < 0 ? token : token.Substring(0, open);
                Type type = FindType(typeName, typeof(Component));
                if (type == null) { Debug.LogError("Prefab: no component type " + typeName); continue; }
                Component c = go.AddComponent(type);
                if (open < 0) continue;
                foreach (string pair in Split(token.Substring(open + 1, token.Length - open - 2), ','))
                {
                    int eq = pair.IndexOf('=');
                    string value = pair.Substring(eq + 1).Trim();
                    if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2);
                    SetMember(c, pair.Substring(0, eq).Trim(), value);
                }
            }
        }

        // Splits at the separator outside parentheses and quotes; drops empty pieces.
        static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var cur = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char ch in text)
            {
                if (ch == '"') quoted = !quoted;
                else if (!quoted && ch == '(') depth++;
                else if (!quoted && ch == ')') depth--;
                if (ch == separator && depth == 0 && !quoted)
                {
                    if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
                    cur.Clear();
                }
                else cur.Append(ch);
            }
            if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
            return parts;
        }

        // Each serialized field still null, of type GameObject, a component, or an array or List of
        // these, takes the first object below whose name is the field's name (an array: its children).
        static void Bind(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(f)) BindField(c, f);
            }
            foreach (Transform child in go.transform.children) Bind(child.gameObject);
        }

        static void BindField(Component c, FieldInfo f)
        {
            Type ft = f.FieldType;
            Type et = ft.IsArray ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            object current = f.GetValue(c);
            if (et != null && IsBindable(et))
            {
                if (current != null && ((ICollection)current).Count > 0) return;
                GameObject holder = FindBelow(c.gameObject, f.Name);
                if (holder == null) return;
                List<Transform> items = holder.transform.children;
                IList list = ft.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Pick(items[i].gameObject, et);
                    if (ft.IsArray) list[i] = item; else list.Add(item);
                }
                f.SetValue(c, list);
            }
            else if (IsBindable(ft) && current == null)
            {
                GameObject target = FindBelow(c.gameObject, f.Name);
                if (target != null) f.SetValue(c, Pick(target, ft));
            }
        }

        static bool IsBindable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static object Pick(GameObject go, Type t) { return t == typeof(GameObject) ? (object)go : go.GetComponent(t); }

        static GameObject FindBelow(GameObject go, string name)
        {
            foreach (Transform child in go.transform.children)
            {
                if (child.name == name) return child.gameObject;
                GameObject found = FindBelow(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        // ---- assets ----

        static Object LoadAsset(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                string typeName = doc.RootElement.GetProperty("type").GetString();
                Type type = FindType(typeName, typeof(ScriptableObject));
                if (type == null) { Debug.LogError("Asset: no ScriptableObject type " + typeName); return null; }
                object asset = FromJson(doc.RootElement, type);
                return (Object)asset;
            }
        }

        static object FromJson(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (e.ValueKind == JsonValueKind.Array)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonElement item in e.EnumerateArray()) items.Add(FromJson(item, et));
                IList list = t.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                object o = Activator.CreateInstance(t, true);
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (p.Name == "type" && o is ScriptableObject) continue;
                    MemberInfo m = FindMember(t, p.Name);
                    if (m == null) continue;
                    object v = FromJson(p.Value, MemberType(m));
                    if (m is FieldInfo) ((FieldInfo)m).SetValue(o, v); else ((PropertyInfo)m).SetValue(o, v);
                }
                return o;
            }
            return Convert(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), t);
        }

        // ---- shared helpers ----

        static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        static Type MemberType(MemberInfo m) { return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType; }

        static void SetMember(object target, string name, string value)
        {
            MemberInfo m = FindMember(target.GetType(), name);
            if (m == null) { Debug.LogError("Prefab: " + target.GetType().Name + " has no field " + name); return; }
            object v = Convert(value, MemberType(m));
            if (m is FieldInfo) ((FieldInfo)m).SetValue(target, v); else ((PropertyInfo)m).SetValue(target, v);
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        // A class by full name or by class name, over every loaded assembly.
        internal static Type FindType(string name, Type baseType)
        {
            string key = baseType.Name + ":" + name;
            if (types.TryGetValue(key, out Type found) && found != null) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && (t.FullName == name || t.Name == name) && baseType.IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            types[key] = found;
            return found;
        }
    }
}
