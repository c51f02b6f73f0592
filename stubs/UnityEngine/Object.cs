// Stand-in for the Unity engine: Object (with Unity's null), GameObject, Component and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>Takes effect at the end of the frame, or t game seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Host.DestroyLater(obj, t);

        public static void DestroyObject(Object obj, float t = 0f) => Host.DestroyLater(obj, t);

        /// <summary>Copies a GameObject's whole tree into the scene, then runs Awake on the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object {
            if (original == null) {
                throw new ArgumentException("The object to instantiate is null.");
            }
            // Unity can also clone a component, returning the matching component of the copy, or
            // any other Object; here anything but a GameObject throws.
            if (!(original is GameObject source)) {
                throw new NotSupportedException("Only GameObjects can be instantiated.");
            }
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies) {
                if (pair.Key is Component from && !(from is Transform)) {
                    CopyFields(from, (Component)pair.Value, copies);
                }
            }
            Host.AwakeTree(copy);
            return (T)(Object)copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.activeSelf;
            copy.transform.Link(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components) {
                if (!(c is Transform)) {
                    copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.children) {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields declared below the engine's base classes; references into the copied
        /// tree are pointed at the copy, other references are kept.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                // Every field is copied, including private non-serialized ones, and a list or
                // array keeps the same instance; Unity's clone carries only serialized fields,
                // copying their collections, and leaves other fields at their defaults.
                foreach (FieldInfo field in t.GetFields(flags)) {
                    object value = field.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object copy)) {
                        value = copy;
                    }
                    field.SetValue(to, value);
                }
            }
            if (from is Behaviour behaviour) {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A loaded prefab: never in a scene, never updated, found or destroyed.</summary>
        internal readonly bool isAsset;
        internal bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset) {
            this.name = name;
            isAsset = asset;
            transform = Attach(new Transform());
            if (!asset) {
                Host.objects.Add(this);
            }
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // No OnEnable or OnDisable is sent here; Unity sends them to scripts whose active
            // state in the hierarchy changes.
            active = value;
            Host.AwakeTree(this);
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T found) {
                    return found;
                }
            }
            return default;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type) {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour behaviour && !isAsset && activeInHierarchy) {
                Host.Awake(behaviour);
            }
            return c;
        }

        internal T Attach<T>(T c) where T : Component {
            c.owner = this;
            components.Add(c);
            if (!isAsset) {
                Host.Register(c);
            }
            return c;
        }

        /// <summary>
        /// Only an exact name matches here; Unity also accepts a path with '/' separators.
        /// </summary>
        public static GameObject Find(string name) => Live().FirstOrDefault(go => go.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(go => go.tag == tag);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Live().Where(go => go.tag == tag).ToArray();

        static IEnumerable<GameObject> Live() => Host.objects.Where(go => !go.destroyed && go.activeInHierarchy);
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }
}
