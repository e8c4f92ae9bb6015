// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        [NonSerialized] internal bool destroyed;

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : IsNull(this) && other == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if ((object)obj != null) Host.destroyQueue.Add(obj); }

        /// <summary>Keeps the object's root through scene loads.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is GameObject g ? g.transform : ((Component)obj).transform;
            while (t.parentT != null) t = t.parentT;
            t.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Host.Copy(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c) Host.CopyFields(c, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = source.name + "(Clone)";
            Host.Place(copy, true);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag not defined in the project is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";
        [NonSerialized] internal bool active = true, keep, inScene;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

        /// <summary>A new object in the scene; typeof(RectTransform) among the types gives it a RectTransform.</summary>
        public GameObject(string name, params Type[] components) : this(name, true, components) { }

        internal GameObject(string name, bool inScene, Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.owner = this;
            components.Add(transform);
            foreach (Type t in types) if (t != typeof(RectTransform)) AddComponent(t);
            if (inScene) Host.Place(this, true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Calls the named method on every script of this object, as a contact would.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) Host.Call(m, methodName, value);
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Compares the whole name, so a name containing '/' is not treated as a hierarchy path
            // as it is by Unity's Find.
            foreach (GameObject g in Host.Active())
                if (g.name == name) return g;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag, while in Unity it also runs OnEnable or
        /// OnDisable on scripts.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Host's part: makes this a child of parent, keeping its local position, rotation and scale.</summary>
        public void SetParent(Transform parent)
        {
            // Unity's one-argument SetParent keeps the world position and adjusts the local
            // values, but this stub keeps the local values, so the object moves with its new
            // parent. A null parent throws here, while Unity detaches the object.
            if (parentT != null) parentT.children.Remove(this);
            parentT = parent;
            parent.children.Add(this);
            Host.Place(gameObject, parent.gameObject.inScene);
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = Quaternion.Inverse(localRot) * ((parentT == null ? w : parentT.InverseTransformPoint(w)) - localPos);
            return new Vector3(v.x / localScl.x, v.y / localScl.y, v.z / localScl.z);
        }
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
                return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
            }
        }
    }

    public class RectTransform : Transform { }
}
