// Stand-in for the Unity engine (namespace UnityEngine), which can't run here: only the members that
// the game's scripts call, with the engine rules they rely on. World, at the bottom, runs the scene
// in frames of a fixed step; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661 // == follows Unity's rule for destroyed objects; Equals stays by reference

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return World.Clone((GameObject)original, null); }

        public static void Destroy(Object obj) { World.Destroy(obj); }

        // Only one scene is loaded in a run, so nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object obj) { }

        public static Object FindObjectOfType(Type type)
        {
            return World.Active().SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        internal Object Copy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return inScene && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            World.Refresh(this);
            return component;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            World.Refresh(this);
        }

        public static GameObject Find(string name) { return World.Active().FirstOrDefault(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return World.Active().FirstOrDefault(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started, enabledNow;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            World.invokes.Add(new World.Call { owner = this, method = methodName, at = World.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { World.invokes.RemoveAll(i => (object)i.owner == this); }

        public void CancelInvoke(string methodName) { World.invokes.RemoveAll(i => (object)i.owner == this && i.method == methodName); }

        public bool IsInvoking(string methodName) { return World.invokes.Any(i => (object)i.owner == this && i.method == methodName); }

        public void StartCoroutine(string methodName) { World.StartCoroutine(this, methodName); }

        public void StartCoroutine(string methodName, object value) { World.StartCoroutine(this, methodName, value); }

        public void StopCoroutine(string methodName) { World.routines.RemoveAll(r => (object)r.owner == this && r.method == methodName); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if ((object)parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if ((object)value != null) value.children.Add(this);
            }
        }

        // A parent's rotation and scale are not applied to its children: the scripts never need it.
        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle); }

        public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

        public Transform FindChild(string name) { return Find(name); }
    }

    /// <summary>
    /// The stand-in's own loop: the scene's objects, frames of a fixed step, messages found by name,
    /// invokes, coroutines, the little physics the fish need, and destruction at the end of a frame.
    /// </summary>
    public static class World
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>(), routines = new List<Call>();
        internal static double time, realTime;
        internal static string scene;
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool loading;

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
            public IEnumerator body;
        }

        /// <summary>
        /// Builds a scene: fields are set while nothing wakes, then each active object's behaviours
        /// get Awake and OnEnable. Whatever the last scene left is destroyed first.
        /// </summary>
        internal static void Load(string name, Action build)
        {
            foreach (GameObject o in objects.ToArray()) Erase(o);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            Time.timeScale = 1;
            scene = name;
            loading = true;
            build();
            loading = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray()) Refresh(o);
        }

        internal static GameObject Prefab(string name)
        {
            GameObject o = new GameObject(name) { inScene = false };
            objects.Remove(o);
            return o;
        }

        internal static IEnumerable<GameObject> Active() { return objects.Where(o => o.activeInHierarchy); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabledNow).ToArray();
        }

        /// <summary>
        /// Brings the behaviours under o in line with whether their object is active in the
        /// hierarchy: Awake (the first time) and OnEnable, or OnDisable, which also stops their
        /// coroutines. Behaviours already in that state are left alone.
        /// </summary>
        internal static void Refresh(GameObject o)
        {
            if (loading) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed) continue;
                if (o.activeInHierarchy && !b.enabledNow)
                {
                    if (!b.awake)
                    {
                        b.awake = true;
                        Send(b, "Awake");
                    }
                    b.enabledNow = true;
                    Send(b, "OnEnable");
                }
                else if (!o.activeInHierarchy && b.enabledNow)
                {
                    b.enabledNow = false;
                    Send(b, "OnDisable");
                    routines.RemoveAll(r => (object)r.owner == b);
                }
            }
            foreach (Transform child in o.transform.children.ToArray()) Refresh(child.gameObject);
        }

        /// <summary>
        /// Copies an object with its components' field values and its children; a copy made at the
        /// root is active in the scene as "name(Clone)".
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            bool wasLoading = loading;
            loading = true;
            GameObject copy = new GameObject(original.name + ((object)parent == null ? "(Clone)" : ""));
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component d = (Component)c.Copy();
                d.gameObject = copy;
                MonoBehaviour b = d as MonoBehaviour;
                if ((object)b != null) b.awake = b.started = b.enabledNow = false;
                copy.components.Add(d);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            loading = wasLoading;
            Refresh(copy);
            return copy;
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        static void Erase(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Component c in o.components) c.destroyed = true;
            invokes.RemoveAll(i => (object)i.owner.gameObject == o);
            routines.RemoveAll(r => (object)r.owner.gameObject == o);
            foreach (Transform child in o.transform.children.ToArray()) Erase(child.gameObject);
        }

        /// <summary>
        /// One frame: physics, Start for behaviours that have not had it, Update, due invokes and
        /// coroutines, then the objects destroyed during the frame go.
        /// </summary>
        internal static void Frame()
        {
            float dt = Time.deltaTime;
            time += dt;
            realTime += step;
            Physics(dt);
            IEnumerable<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.enabledNow)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.started && b.enabledNow) Send(b, "Update");
            }
            foreach (Call i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || time < i.at - 1e-6) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.at += i.rate;
                Send(i.owner, i.method);
            }
            foreach (Call r in routines.ToArray())
            {
                if (routines.Contains(r) && time >= r.at - 1e-6) Resume(r);
            }
            Object[] gone = doomed.ToArray();
            doomed.Clear();
            foreach (Object obj in gone.Where(obj => !obj.destroyed))
            {
                GameObject o = obj as GameObject;
                Component c = obj as Component;
                if ((object)o != null)
                {
                    o.SetActive(false);
                    o.transform.parent = null;
                    Erase(o);
                }
                else
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    invokes.RemoveAll(i => (object)i.owner == c);
                    routines.RemoveAll(r => (object)r.owner == c);
                }
            }
        }

        /// <summary>
        /// Rigidbodies with gravity fall. Colliders are boxes the size of their object's scale; when
        /// two start to overlap, one a trigger and one of them with a Rigidbody, both objects'
        /// behaviours get OnTriggerEnter with the other collider, once per overlap.
        /// </summary>
        static void Physics(float dt)
        {
            foreach (Rigidbody body in Active().Select(o => o.GetComponent<Rigidbody>()).Where(r => (object)r != null))
            {
                if (body.useGravity) body.velocity.y -= 9.81f * dt;
                body.transform.position = body.transform.position + body.velocity * dt;
            }
            Collider[] all = Active().Select(o => o.GetComponent<Collider>()).Where(c => (object)c != null).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    Vector3 p = a.transform.position - b.transform.position, s = a.transform.localScale + b.transform.localScale;
                    if (Math.Abs(p.x) >= s.x / 2 || Math.Abs(p.y) >= s.y / 2) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Tell(a.gameObject, "OnTriggerEnter", b);
                    Tell(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method, params object[] args)
        {
            Call r = new Call { owner = owner, method = method, body = (IEnumerator)Send(owner, method, args) };
            routines.Add(r);
            Resume(r);
        }

        // Runs a coroutine up to its next yield; WaitForSeconds waits scaled time.
        static void Resume(Call r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.at = time + (wait == null ? 0 : wait.seconds);
        }

        internal static void Tell(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabledNow).ToArray()) Send(b, message, args);
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, message, args);
        }

        /// <summary>
        /// Calls a message method by name, private ones too, with the arguments or, where it takes
        /// none, without them. A behaviour without the method is passed over.
        /// </summary>
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo none = null;
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != message) continue;
                    int count = m.GetParameters().Length;
                    if (count == args.Length) return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                    if (count == 0) none = m;
                }
            }
            return none == null ? null : none.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
