// Plain stand-in for the Unity engine (not Unity itself): objects, components, transforms,
// MonoBehaviour and the host's frame loop, only as far as the game's scripts rely on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        internal Object RawCopy() => (Object)MemberwiseClone();

        /// <summary>
        /// The stub only marks the object and sends no OnDisable or OnDestroy when it goes, unlike
        /// Unity, which sends both.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null);

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the clone that
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Instantiate(original, position);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Engine.Awake(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            // Inactive children are searched too, unlike Unity, whose GetComponentInChildren skips
            // inactive objects unless asked to include them.
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            active = value;
            // Activation only runs Awake; Unity also sends OnEnable here and OnDisable on
            // deactivation, which this stub never calls.
            if (activeInHierarchy) Engine.Wake(this);
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, Engine.Any);
                // A script without the method is skipped silently; Unity by default logs an error
                // when no script receives the message.
                if (method == null) continue;
                Engine.Invoke(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject?.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>Called on a clone made by Instantiate, to give it its own state.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        Vector3 angles;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// Always the identity in this stub, unlike Unity, where it reflects the transform's actual
        /// orientation.
        /// </summary>
        public Quaternion rotation => Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Adds only the parent's position and ignores its rotation and scale, which Unity
            // applies.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles { get => Wrap(angles); set => angles = value; }

        public Vector3 eulerAngles
        {
            get => Wrap(parentTransform == null ? angles : parentTransform.eulerAngles + angles);
            set => angles = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        /// <summary>
        /// Adds to the stored Euler angles, whereas Unity composes the turn with the current
        /// rotation in local space, so results differ once several axes turn.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => angles = angles + new Vector3(xAngle, yAngle, zAngle);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy) Engine.Wake(gameObject);
        }

        static float Wrap(float a) => (a % 360f + 360f) % 360f;

        static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Resume()
        {
            done = !routine.MoveNext();
            if (!done && routine.Current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
        }

        internal void Step()
        {
            if (done) return;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds && Time.time < resumeAt) return;
            if (current is Coroutine inner && !inner.done) return;
            Resume();
        }
    }

    /// <summary>
    /// The host's side of the engine (not a Unity API): runs frames and clears the scene.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
        internal static int frameCount;

        /// <summary>Runs frames: Start, Update, coroutines, then due destructions.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy)
                    .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in live)
                {
                    if (b.started || !b.enabled || !Running(b)) continue;
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (MonoBehaviour b in live)
                {
                    // Only Start and Update are called each frame; there is no FixedUpdate,
                    // LateUpdate or physics step as in Unity's loop.
                    if (b.enabled && Running(b)) Call(b, "Update");
                }
                foreach (Coroutine c in coroutines.ToList()) c.Step();
                coroutines.RemoveAll(c => c.done);

                frameCount++;
                foreach (var entry in doomed.Where(d => d.at <= Time.time).ToList())
                {
                    doomed.Remove(entry);
                    Kill(entry.target);
                }
            }
        }

        /// <summary>Destroys every object, for a new scene.</summary>
        public static void Clear()
        {
            foreach (GameObject o in objects.ToList()) Kill(o);
            coroutines.Clear();
            doomed.Clear();
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void Destroy(Object target, float t)
        {
            if (!ReferenceEquals(target, null)) doomed.Add((target, Time.time + t));
        }

        static void Kill(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else
            {
                target.destroyed = true;
                if (target is Component c) c.gameObject?.components.Remove(c);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.active) Wake(child.gameObject);
            }
        }

        static void Call(MonoBehaviour b, string methodName)
        {
            MethodInfo method = b.GetType().GetMethod(methodName, Any, Type.EmptyTypes);
            if (method != null) Invoke(b, method, null);
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static T Instantiate<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                }
                c.OnCloned();
            }
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position ?? source.transform.position;
            clone.SetActive(source.active);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = false };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)c.RawCopy();
                if (component is MonoBehaviour b) b.awoken = b.started = false;
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.active = child.gameObject.active;
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }
}
