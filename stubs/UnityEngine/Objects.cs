// Stand-in for the engine's (UnityEngine) object model: Object, GameObject, Component, Transform and
// RectTransform. The hierarchy, tags, activation, lookups of active scene objects, Instantiate
// cloning a hierarchy with its components, Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// This stub can clone only a GameObject: a component as original reaches Clone as null and
        /// fails, while Unity clones its object and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)GameObject.Clone(original as GameObject);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = GameObject.Clone(original as GameObject);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            // This stub destroys at once, and a component passed in takes its whole object with
            // it; Unity waits until the end of the frame and removes only that component.
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.transform.SetParent(null, false);
            go.DestroyTree();
        }

        // The scripts' components of type T on active scene objects, in the order the objects were made.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.live)
                    foreach (Component c in go.components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? (target as Component).gameObject).transform.root.gameObject.kept = true;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        // A component goes by its object's name.
        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner == null) base.name = value; else owner.name = value; }
        }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        // Set by the host on the root of an object that stands for a prefab asset: no lookup sees it
        // and it gets no messages; Instantiate makes scene copies of it.
        public bool isPrefab { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = Attach(new Transform());
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool live { get { return !destroyed && activeInHierarchy && !transform.root.gameObject.isPrefab; } }

        // Adding a RectTransform replaces the plain Transform, as in the engine.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            Attach(component);
            if (component is MonoBehaviour b && live && !EngineLoop.building) b.Activate();
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            if (component is Transform) components.Insert(0, component); else components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T found && !c.destroyed) return found;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool wasLive = live;
            activeSelf = value;
            if (wasLive != live && !EngineLoop.building) ChangeTree(live);
        }

        void ChangeTree(bool nowLive)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (nowLive) b.Activate(); else b.Deactivate();
                }
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.ChangeTree(nowLive);
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform) child.gameObject.DestroyTree();
            foreach (Component c in components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) EngineLoop.Forget(b);
            }
            destroyed = true;
            all.Remove(this);
        }

        // Calls the named message on every script of this object, as the engine's SendMessage does.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) b.Message(methodName, value);
        }

        static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in all.ToArray()) if (go.live) yield return go;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Live()) if (go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Live()) if (go.tag == tag) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Live()) if (go.tag == tag) found.Add(go);
            return found.ToArray();
        }

        // Copies the hierarchy with its components and their fields; references into the original
        // point into the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (copy.live && !EngineLoop.building) copy.ChangeTree(true);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.components.Clear();
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (n is Transform t) copy.transform = t;
                map[c] = copy.Attach(n);
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.SetParent(parent, false);
            foreach (Transform child in original.transform) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // This stub copies every instance field, private and non-serialized ones included;
            // Unity copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            return value;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        Quaternion local = Quaternion.identity;
        public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? local : parentTransform.rotation * local; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized(); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = local * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        public Transform Find(string n)
        {
            // This stub matches only direct children by exact name; Unity also accepts a path of
            // names separated by slashes.
            foreach (Transform child in children) if (child.gameObject.name == n) return child;
            return null;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    // On a screen-space canvas its position is a screen point.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }
}
