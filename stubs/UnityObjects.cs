// Stand-in for Unity's object model: Object (with Unity's null comparison of destroyed objects),
// GameObject, Component, Behaviour, MonoBehaviour and Transform, enough for the game's scripts
// to run outside the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class MissingReferenceException : Exception {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string object_Name;
        public virtual string name { get => object_Name; set => object_Name = value; }

        internal void Check() {
            if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => destroyed ? "null" : name;

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// Does nothing in this stub; in Unity the object is kept when a new scene loads instead of
        /// being destroyed with the old one.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        /// <summary>
        /// Only GameObjects can be cloned here, and passing a component throws
        /// InvalidCastException. Unity clones a component together with its GameObject and returns
        /// the copy of the component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        [NonSerialized] bool active_Self = true;
        [NonSerialized] readonly Transform own_Transform;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            own_Transform = new Transform();
            own_Transform.owner = this;
            components.Add(own_Transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform { get { Check(); return own_Transform; } }
        public bool activeSelf => active_Self;
        public bool activeInHierarchy => !destroyed && active_Self && (own_Transform.parent_Transform is null || own_Transform.parent_Transform.owner.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts when activation changes.
        /// </summary>
        public void SetActive(bool value) { Check(); active_Self = value; }
        public bool CompareTag(string other) => tag == other;

        public T GetComponent<T>() where T : Component {
            Check();
            foreach (Component c in components) if (c is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new() {
            Check();
            T c = (T)Attach(this, typeof(T));
            if (c is MonoBehaviour) Engine.Send(c, "Awake");
            return c;
        }

        internal static Component Attach(GameObject go, Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            return c;
        }

        /// <summary>
        /// Compares the whole name; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) {
            foreach (GameObject go in Engine.objects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject { get { Check(); return owner; } }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string other) => gameObject.CompareTag(other);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here, whereas Unity's enabled is a property whose change calls OnEnable or
        /// OnDisable on a MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool started;
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
    }

    public class Transform : Component {
        [NonSerialized] internal Transform parent_Transform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 lossyScale => parent_Transform is null ? localScale : Vector3.Scale(parent_Transform.lossyScale, localScale);

        public Quaternion rotation {
            get => parent_Transform is null ? localRotation : parent_Transform.rotation * localRotation;
            set => localRotation = parent_Transform is null ? value : Quaternion.Inverse(parent_Transform.rotation) * value;
        }

        public Vector3 position {
            get => parent_Transform is null ? localPosition : parent_Transform.position + parent_Transform.rotation * Vector3.Scale(parent_Transform.lossyScale, localPosition);
            set {
                if (parent_Transform is null) { localPosition = value; return; }
                Vector3 s = parent_Transform.lossyScale;
                Vector3 p = Quaternion.Inverse(parent_Transform.rotation) * (value - parent_Transform.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent {
            get => parent_Transform;
            set {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (!(parent_Transform is null)) parent_Transform.children.Remove(this);
                parent_Transform = value;
                if (!(value is null)) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        public int childCount => children.Count;
        public int GetChildCount() => childCount;
        public Transform GetChild(int index) => children[index];
    }
}
