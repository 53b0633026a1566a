// Stand-in for UnityEngine.GameObject: components, tags, layers, activation and the by-name lookups and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool persistent;
        internal bool isAsset;
        Transform trans;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && !destroyed && !isAsset && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        /// <summary>
        /// Any string is compared here; Unity logs an error when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            List<Transform> all = trans.SelfAndDescendants();
            bool[] before = all.Select(t => t.gameObject.activeInHierarchy).ToArray();
            activeFlag = value;
            for (int i = 0; i < all.Count; i++)
            {
                bool now = all[i].gameObject.activeInHierarchy;
                if (now != before[i]) Engine.ActivationChanged(all[i].gameObject, now);
            }
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in trans.SelfAndDescendants()) t.gameObject.SetActive(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return trans;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type) { Type t = Engine.FindType(type); return t == null ? null : GetComponent(t); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Transform t in trans.SelfAndDescendants())
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            foreach (Transform t in trans.SelfAndDescendants())
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
            return found.ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            for (Transform t = trans; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = trans; t != null; t = t.parent) received |= Engine.Send(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Transform t in trans.SelfAndDescendants()) received |= Engine.Send(t.gameObject, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        // Finds an active object by name, or by a path of names separated by '/'.
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
        /// <summary>
        /// The new object gets only its Transform here, named after the primitive, unlike Unity,
        /// which also adds a mesh filter, a mesh renderer and a matching collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
}
