// Stands in for UnityEngine.Object: the base of every engine object, with Unity's null test for
// destroyed objects, Destroy (at the end of the frame), Instantiate (deep copy of a GameObject tree)
// and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string mName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            if (Dead(x) || Dead(y)) return Dead(x) && Dead(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) PlayerLoop.QueueDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj != null) PlayerLoop.DestroyNow(obj);
        }

        /// <summary>
        /// Does nothing here; Unity keeps the target alive when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // The copy of a GameObject tree lies in the scene and wakes if active; references that point
        // inside the copied tree are pointed at the copies.
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and any other Object fails this cast with an
            // InvalidCastException; Unity also clones a component (with its GameObject) and
            // assets.
            var src = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            PlayerLoop.AddToScene(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.mActive = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Every field not marked [NonSerialized] is copied; lists and arrays are copied anew; other
        // objects the constructor made (dictionaries, delegates) are only copied when serialized.
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    object v = f.GetValue(src);
                    if (v is Delegate) continue;
                    // Private fields without [SerializeField] are copied here when plain; Unity's
                    // Instantiate copies only serialized fields, so such fields keep the values
                    // the new object's constructor gave them.
                    bool plain = v == null || v is string || v is Object || v is Array || f.FieldType.IsValueType || IsList(f.FieldType);
                    if (!plain && !Resources.IsSerialized(f)) continue;
                    f.SetValue(dst, Remap(v, map));
                }
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if ((object)o != null) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v != null && IsList(v.GetType()))
            {
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v) list.Add(Remap(item, map));
                return list;
            }
            return v;
        }
    }
}
