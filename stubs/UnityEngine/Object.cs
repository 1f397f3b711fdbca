// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain in-memory hierarchy that the stand-in Engine runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name; }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return !Alive(a);
            if (ReferenceEquals(a, null)) return !Alive(b);
            return false;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.ScheduleDestroy(obj, t); }
        /// <summary>
        /// Marks the root of the object's hierarchy as persistent, even when given a child. Unity's
        /// DontDestroyOnLoad works only on root objects or on components of root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Cloner.Clone(original is Component c ? c.gameObject : (GameObject)(Object)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Refresh(clone);
            return original is Component oc ? (T)(Object)clone.GetComponent(oc.GetType()) : (T)(Object)clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original is Component c ? c.gameObject : (GameObject)(Object)original;
            return Instantiate(original, go.transform.position, go.transform.rotation);
        }

        internal virtual void OnDestroyed() { destroyed = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool persistent;
        internal bool isPrefab;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.AddRoot(this);
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, as a UI object's does.
                t.CopyFrom(transform);
                components[components.IndexOf(transform)] = t;
                c.gameObject = this;
                transform = t;
                return c;
            }
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// Walks every child, active or not. Unity's GetComponentsInChildren without arguments
        /// leaves out inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Engine.Walk(this, false)) foreach (Component c in go.components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects(true)) if (go.name == name) return go;
            return null;
        }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }
        public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false); }
        public void BroadcastMessage(string methodName, object value) { Messages.Broadcast(this, methodName, value, true); }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            foreach (Component c in components) c.OnDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { gameObject.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get { return enabledValue; }
            set { if (enabledValue == value) return; enabledValue = value; if (gameObject != null) Engine.Refresh(gameObject); }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    // SendMessage and BroadcastMessage: by name, any visibility, with 0 or 1 argument.
    static class Messages
    {
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 1 && withArg) return m;
                    if (n == 0 && none == null) none = m;
                }
            }
            return none;
        }

        static bool Deliver(GameObject go, string name, object value, bool withArg)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, withArg);
                if (m == null) continue;
                any = true;
                Engine.Call(mb, m, m.GetParameters().Length == 1 ? new[] { Convert(value, m.GetParameters()[0].ParameterType) } : null);
            }
            return any;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void Send(GameObject go, string name, object value, bool withArg)
        {
            if (!Deliver(go, name, value, withArg)) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Broadcast(GameObject go, string name, object value, bool withArg)
        {
            bool any = false;
            foreach (GameObject child in Engine.Walk(go, true)) any |= Deliver(child, name, value, withArg);
            if (!any) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }
    }

    // Instantiate: clones an object with its children and components, and points references
    // inside the original at their counterparts in the clone.
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.CopyFrom(source.transform);
            if (parent != null) go.transform.Adopt(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Copies every instance field declared below Component, Behaviour or MonoBehaviour,
        /// private ones included, remapping references. Unity's Instantiate copies only serialized
        /// fields. So a private field without SerializeField keeps its source value here but starts
        /// from its initializer in Unity. A dictionary or other non-list collection is shared
        /// between original and clone here.
        /// </summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && !(value is string))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
