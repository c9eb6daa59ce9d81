// Stand-in for what the Unity player does around the scripts: it holds the scene, loads it (Awake
// and OnEnable of all, before any Start), steps frames (Start, Update, coroutines, invokes,
// LateUpdate, then the frame's destroys), keeps prefabs by name, and prints the scene in place of
// the renderer. Only the example and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static bool loaded;
        internal static int frame;

        // Raised at the start of each frame (the network's dispatch) and on Reset.
        public static event Action FrameStart;
        public static event Action Resetting;

        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) WakeTree(go);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken) Wake(c);
            foreach (Transform child in go.transform) WakeTree(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (loaded && was != go.activeInHierarchy) Toggle(go, !was);
        }

        static void Toggle(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (on && !c.awoken) Wake(c);
                else if (c.awoken && c is Behaviour b && b.enabled) Call(c, on ? "OnEnable" : "OnDisable");
                if (!on && c is MonoBehaviour m) m.StopAllCoroutines();
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.selfActive) Toggle(child.gameObject, on);
        }

        public static void Step()
        {
            frame++;
            if (FrameStart != null) FrameStart();
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) all.Add(m);
            foreach (MonoBehaviour m in all)
                if (!m.started && m.isActiveAndEnabled) { m.started = true; Call(m, "Start"); }
            foreach (MonoBehaviour m in all)
                if (m.started && m.isActiveAndEnabled) Call(m, "Update");
            foreach (MonoBehaviour m in all) m.RunRoutines();
            foreach (MonoBehaviour m in all)
                if (m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value > Time.time + 0.0001f) continue;
                doomed.Remove(d);
                if (d.Key is GameObject go) Kill(go);
                else Kill((Component)d.Key);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Mathf.Round(seconds / Time.deltaTime); i < n; i++) Step();
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            foreach (Component c in go.components.ToArray()) Kill(c);
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c is Behaviour b && b.isActiveAndEnabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // Destroys the scene and forgets the prefabs, for a new scene to be built.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Kill(go);
            objects.Clear();
            doomed.Clear();
            prefabs.Clear();
            loaded = false;
            frame = 0;
            // Random is reseeded with a fixed 1, so each new scene draws the same numbers on every
            // run. Unity seeds it differently on each start.
            Random.rng = new System.Random(1);
            Screen.width = 960;
            Screen.height = 640;
            Input.mousePosition = Vector3.zero;
            if (Resetting != null) Resetting();
        }

        // A prefab is an asset: out of the scene, no messages, found by name.
        public static void RegisterPrefab(GameObject prefab)
        {
            MarkAsset(prefab);
            prefabs[prefab.name] = prefab;
        }

        static void MarkAsset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) MarkAsset(child.gameObject);
        }

        public static GameObject Prefab(string name)
        {
            GameObject prefab;
            return prefabs.TryGetValue(name, out prefab) ? prefab : null;
        }

        // The first object in the scene of that name, active or not.
        public static GameObject Find(string name)
        {
            return objects.Find(go => go.name == name);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            // The clone's root is always made active here. Unity's Instantiate keeps the
            // original's own active state, so an inactive prefab gives an inactive clone.
            copy.selfActive = true;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (loaded) WakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, selfActive = original.selfActive };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform)
            {
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        // Public and [SerializeField] fields, as Unity's serializer copies them; references into
        // the copied tree point at the copy's own parts.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // A public field marked [System.NonSerialized] is still copied here, while Unity's
            // serializer skips it.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference comes back as it is, so a plain class object in a field is
            // shared by the original and the copy. Unity gives the clone its own copy of a
            // [Serializable] class.
            return value;
        }

        // Unity's serializer leaves no public array, List or string field null.
        internal static void FillNulls(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        // Calls the named method, public or not, of the component's class or its bases; an argument
        // given goes to the first parameter, and parameters left take their defaults. Exceptions are
        // logged, as Unity logs them, and the frame goes on.
        public static bool Call(Component target, string method, params object[] args)
        {
            if (args.Length == 1 && args[0] == null) args = new object[0];
            MethodInfo m = Method(target.GetType(), method, args.Length) ?? (args.Length == 1 ? Method(target.GetType(), method, 0) : null);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i >= args.Length ? ps[i].DefaultValue : Convert(args[i], ps[i].ParameterType);
            try
            {
                m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + target.GetType().Name + "." + method + ": " + e.InnerException);
            }
            return true;
        }

        // Host.Call on each MonoBehaviour of the object; true when any had the method.
        internal static bool CallAll(GameObject go, string method, params object[] args)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && Call(c, method, args)) received = true;
            return received;
        }

        static MethodInfo Method(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
                methods[key] = found = list.ToArray();
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length >= argCount && (ps.Length == argCount || ps[argCount].IsOptional)) return m;
            }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is Vector2 v && type == typeof(Vector3)) return (Vector3)v;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // The renderer's stand-in: each object's name, position, scale and rotation, with what its
        // components show. The whole scene prints its active objects; one object prints its tree.
        public static string Print(GameObject root = null)
        {
            StringBuilder sb = new StringBuilder();
            if (root != null) Print(root, 0, sb, true);
            else
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null) Print(go, 0, sb, false);
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb, bool all)
        {
            if (!all && !go.activeInHierarchy) return;
            Transform t = go.transform;
            sb.Append(' ', depth * 2).Append(go.name).Append(go.activeInHierarchy ? "" : " [inactive]")
              .Append(" at ").Append(t.position).Append(" scale ").Append(t.localScale);
            if (t.localRotation != Quaternion.identity) sb.Append(" rot ").Append(t.localRotation.eulerAngles);
            foreach (Component c in go.components)
            {
                string d = c.Describe();
                if (d != null) sb.Append(" | ").Append(d);
            }
            sb.AppendLine();
            foreach (Transform child in t) Print(child.gameObject, depth + 1, sb, all);
        }
    }
}
