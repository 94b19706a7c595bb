// Stand-in for Unity's MonoBehaviour, coroutines and frame loop. Awake runs when an object is first active,
// Start before its first Update, Update every frame; coroutines resume after WaitForSeconds of frame time.
// Engine is the host's part and stand-in only: it runs frames of fixed time, marks prefabs and clears every object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Step();
            return coroutine;
        }

        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // Awake, Start and Update are bound only as an Action delegate. An IEnumerator Start,
            // which Unity runs as a coroutine, fails to bind here and throws.
            if (method != null) ((Action)method.CreateDelegate(typeof(Action), this))();
        }

        internal bool Live => !destroyed && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        double wakeTime;
        int frame;

        internal void Step()
        {
            Engine.coroutines.Remove(this);
            if (!routine.MoveNext()) return;
            // Only WaitForSeconds delays. Anything else yielded, including another Coroutine,
            // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
            wakeTime = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            frame = Engine.frame;
            Engine.coroutines.Add(this);
        }

        internal bool Ready => Engine.frame > frame && Engine.time >= wakeTime - 1e-6;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        public const float deltaTime = 0.02f;
        internal static double time;
        internal static int frame;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroying = new List<Object>();

        // Advances one frame: a pending scene loads, then Awake, Start, Update, coroutines and destruction.
        public static void Frame()
        {
            frame++;
            time += deltaTime;
            SceneManager.LoadPending();
            Wake();
            foreach (MonoBehaviour script in Scripts())
                if (!script.started && script.Live) { script.started = true; script.Call("Start"); }
            foreach (MonoBehaviour script in Scripts())
                if (script.started && script.Live) script.Call("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.Live) coroutines.Remove(coroutine);
                else if (coroutine.Ready) coroutine.Step();
            }
            List<Object> dying = destroying.ToList();
            destroying.Clear();
            foreach (Object obj in dying) Kill(obj);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += deltaTime) Frame();
        }

        // Stand-in only: makes an object a prefab, an asset outside every scene.
        public static void Prefab(GameObject prefab)
        {
            prefab.asset = true;
            roots.Remove(prefab.transform);
        }

        // Stand-in only: destroys every object and forgets the registered scenes, prefabs and keys.
        public static void Clear()
        {
            foreach (Transform root in roots.ToList()) Kill(root.gameObject);
            coroutines.Clear();
            destroying.Clear();
            SceneManager.Clear();
            Resources.paths.Clear();
            Input.keys.Clear();
        }

        internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(root => root.gameObject.ActiveTree()).ToList();
        static List<MonoBehaviour> Scripts() => Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static void Wake()
        {
            foreach (MonoBehaviour script in Scripts())
                if (!script.awoken && script.Live) { script.awoken = true; script.Call("Awake"); }
        }

        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            else if (obj is GameObject go)
            {
                foreach (Component c in go.components) c.destroyed = true;
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                (go.transform.parent == null ? roots : go.transform.parent.children).Remove(go.transform);
            }
        }

        // Public and [SerializeField] fields of a component, as Unity serializes them.
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (; type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        yield return f;
        }

        // Copies the hierarchy with its components and serialized fields; references inside it point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, parent, copies);
            clone.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component)
                    foreach (FieldInfo f in Serialized(pair.Key.GetType()))
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), copies));
            Wake();
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.name) { activeSelf = original.activeSelf };
            go.transform.SetParent(parent);
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (Component c in original.components.Skip(1))
                copies[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, go.transform, copies);
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Map(array.GetValue(i), copies), i);
                return result;
            }
            if (value is IList list)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Map(item, copies));
                return result;
            }
            return value;
        }
    }
}
