// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): plain C#, only what the game's scripts call. Host runs it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects register with Host when created, and Host drives their lives: waking components,
    /// delivering messages, destroying queued objects and stepping each MonoBehaviour's routines.
    /// Transforms form the hierarchy that active state, component searches and world positions
    /// walk.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return this == other as Object; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and a component throws InvalidCastException.
            // Unity clones a component's whole object and returns the copied component.
            return Host.Clone((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Host.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool selfActive = true;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return !asset && !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            selfActive = value;
            Host.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Host.FillNulls(c);
            Attach(c);
            if (Host.loaded && activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive) where T : class
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform) Collect(child.gameObject, found, includeInactive);
        }

        // Calls the named method, public or not, on each MonoBehaviour here, with 0 or 1 argument.
        public void SendMessage(string methodName, object value = null)
        {
            if (!Host.CallAll(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag is accepted, and an unknown one gives an empty array, unlike Unity, which
            // throws for a tag the project does not define.
            return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        // One line of what the renderer would show of this component; null for nothing.
        protected internal virtual string Describe() { return null; }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public IEnumerator body;
            public string invoke;
            public float repeat;
            public float wakeAt;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            if (Advance(r)) routines.Add(r);
        }

        public void StopAllCoroutines() { routines.RemoveAll(r => r.body != null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            routines.Add(new Routine { invoke = methodName, repeat = repeatRate, wakeAt = Time.time + time });
        }

        // A null yield waits a frame; WaitForSeconds waits game time.
        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // Every yielded value other than WaitForSeconds counts as a short wait here. Unity
            // gives other instructions, such as WaitForEndOfFrame, their own timing.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeAt = Time.time + (wait != null ? wait.seconds : 0.001f);
            return true;
        }

        internal void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                // A disabled behaviour's routines pause here and resume later. In Unity, disabling
                // runs both on, and deactivating the object ends coroutines rather than pausing
                // them.
                if (!routines.Contains(r) || Time.time + 0.0001f < r.wakeAt || !isActiveAndEnabled) continue;
                if (r.invoke != null)
                {
                    r.wakeAt += r.repeat;
                    Host.Call(this, r.invoke);
                }
                else if (!Advance(r))
                {
                    routines.Remove(r);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        // Keeps the world position, as in Unity.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                Vector3 world = position;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                // Only the world position is kept, so world rotation and scale change under a
                // rotated or scaled parent. Unity's parent setter keeps all three.
                position = world;
                Host.ActiveChanged(gameObject, was);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(s.x == 0f ? 0f : p.x / s.x, s.y == 0f ? 0f : p.y / s.y, s.z == 0f ? 0f : p.z / s.z);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }
    }
}
