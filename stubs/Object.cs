// Stand-in for Unity's Object, GameObject, Component and Transform: a hierarchy of named objects with
// components, cloned by Instantiate and destroyed at the end of the frame, after which they compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied. Given a component, which Unity accepts, original as
        /// GameObject is null and Clone fails.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)Engine.Clone(original as GameObject, parent);
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        /// <summary>
        /// Returns objects in hierarchy order, which Relay relies on for its # numbers; Unity
        /// promises no order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => Engine.Active().SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null ? !asset && !destroyed : transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            Engine.roots.Add(transform);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Unity's serializer never leaves a serialized list or array null.
            foreach (FieldInfo f in Engine.Serialized(component.GetType()))
                if (f.GetValue(component) == null && typeof(IList).IsAssignableFrom(f.FieldType))
                    f.SetValue(component, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => ActiveTree().SelectMany(go => go.components.OfType<T>()).ToArray();

        // This object and its active descendants, depth first.
        internal IEnumerable<GameObject> ActiveTree() =>
            activeSelf ? new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.ActiveTree())) : Enumerable.Empty<GameObject>();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(go => go.name == name);

        // Calls the public method on each script of this object, with the value converted to its parameter.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                // Only public methods are found here, and a missing receiver throws. Unity also
                // reaches private methods and, with its default option, logs an error instead of
                // throwing.
                MethodInfo method = script.GetType().GetMethod(methodName);
                if (method == null) continue;
                received = true;
                ParameterInfo[] p = method.GetParameters();
                try { method.Invoke(script, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) }); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            (parent == null ? Engine.roots : parent.children).Remove(this);
            parent = newParent;
            (parent == null ? Engine.roots : parent.children).Add(this);
        }
    }
}
