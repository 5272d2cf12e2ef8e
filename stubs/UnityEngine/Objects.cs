// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, Rigidbody, Collider, Collision, Animation). The engine itself is not
// rebuilt: this holds the members that src/ calls and what the host in example/ needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o)
        {
            if (Gone(o)) return;
            // Unity delays destruction to the end of the frame's update loop; here the object and
            // its components are gone at once.
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Component c in go.components) c.destroyed = true;
                foreach (GameObject child in Engine.Objects.FindAll(x => ReferenceEquals(x.parent, go))) Destroy(child);
                Engine.Objects.Remove(go);
            }
            else if (o is Component comp) comp.gameObject.components.Remove(comp);
        }

        // As in the engine, the copy's name is the original's with "(Clone)" after it.
        public static Object Instantiate(Object original)
        {
            // Only the name carries over: the copy has no components, children or position, where
            // Unity clones the whole object.
            return new GameObject(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal GameObject parent;
        bool activeSelf = true;
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (parent == null || parent.activeInHierarchy); } }
        /// <summary>
        /// Only a flag: Unity calls OnEnable or OnDisable right away, while here Awake and OnEnable
        /// wait for the next frame.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            if (transform is T t) return t;
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        // Calls the method of that name on each component that has it, private ones included, as
        // the engine sends messages. String arguments are converted to the parameter's type.
        public void SendMessage(string methodName, params object[] args)
        {
            // A message that no component takes is dropped silently, where Unity logs an error by
            // default.
            foreach (Component c in components.ToArray())
            {
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length < args.Length || (ps.Length > args.Length && !ps[args.Length].IsOptional)) continue;
                    object[] values = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                        values[i] = i >= args.Length ? ps[i].DefaultValue
                            : args[i] is string s && ps[i].ParameterType != typeof(string)
                                ? System.Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture)
                                : args[i];
                    m.Invoke(c, values);
                    break;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, enabledNow, started;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions stand alone: moving a parent does not move its children, as Unity's world
        /// positions would.
        /// </summary>
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return gameObject.parent == null ? null : gameObject.parent.transform; }
            set { gameObject.parent = value == null ? null : value.gameObject; }
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0) forward = d * (1 / d.magnitude);
        }
    }

    public class Rigidbody : Component { public Vector3 velocity; }

    public class Collider : Component { }

    public class Collision
    {
        public readonly Transform transform;
        public Collision(Transform transform) { this.transform = transform; }
    }

    // Records the clip that plays, where the engine would animate the model.
    public class Animation : Component
    {
        public string playing;
        public void Play(string animation) { playing = animation; }
    }
}
