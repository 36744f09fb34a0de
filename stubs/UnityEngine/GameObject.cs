// Stands in for UnityEngine.GameObject: a named object in the scene holding components, with
// activation, component look-up, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        // A template (a loaded prefab, or a copy being made) is not in the scene and gets no lifecycle.
        internal bool template;
        readonly Transform mTransform;

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            PlayerLoop.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            this.template = template;
            mTransform = new Transform();
            mTransform.go = this;
            components.Add(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // A destroyed object quietly ignores SetActive here, whereas Unity throws
            // MissingReferenceException when a destroyed GameObject is used.
            if (value == mActive || destroyed) return;
            bool was = activeInHierarchy;
            mActive = value;
            if (!template && was != activeInHierarchy) PlayerLoop.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return mTransform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (!template)
            {
                if (c is MonoBehaviour) PlayerLoop.behaviours.Add((MonoBehaviour)c);
                if (activeInHierarchy && c is MonoBehaviour) PlayerLoop.Wake((MonoBehaviour)c);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> all = Collect<T>(typeof(T), true, includeInactive);
            return all.Count > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, includeInactive).ToArray(); }

        List<T> Collect<T>(Type type, bool children, bool includeInactive, List<T> into = null)
        {
            into = into ?? new List<T>();
            if (children && !includeInactive && !activeInHierarchy) return into;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) into.Add((T)(object)c);
            if (children)
                foreach (Transform child in mTransform.children)
                    child.gameObject.Collect(type, true, includeInactive, into);
            return into;
        }

        // Active objects only; "A/B" finds an object named A and walks down to its child B.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // Calls the method (any visibility, 0 or 1 parameter) on every script of this object that has it.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    MethodInfo m = c is MonoBehaviour ? PlayerLoop.FindMessage(c.GetType(), methodName) : null;
                    if (m == null || c.destroyed) continue;
                    received = true;
                    PlayerLoop.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }
}
