// Stand-in for Unity's engine (UnityEngine), which can't be had here: the objects, components and
// transforms that the game's scripts call, doing what Unity does with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of all that the engine holds. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component component ? component.gameObject.objectName : objectName; }
            set { if (this is Component component) component.gameObject.objectName = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// Copies the hierarchy of original: its components and their fields, with references inside
        /// the hierarchy (and the targets of their persistent calls) pointed at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Anything that is neither a GameObject nor a Component fails this cast here, unlike
            // Unity, whose Instantiate also copies a ScriptableObject or other Object.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            foreach (Object made in copies.Values)
                if (made is Component component && !(made is Transform))
                    component.PointAt(copies);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy)
                Engine.Activate(copy.transform, true);
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, source.transform.Copy());
            copy.activeSelf = source.activeSelf;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate carries over only serialized data.
                var made = (Component)component.MemberwiseClone();
                made.gameObject = copy;
                if (made is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// There is one scene here, so nothing is unloaded; a restart of the host ends everything.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null ? !isAsset : transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (Type type in components)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.Activate(transform, !was);
        }

        /// <summary>
        /// Calls the method so named, private too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour)
                    Engine.Call(behaviour, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// This object's own components first, then its children's; active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform transform, List<T> found)
        {
            if (!transform.gameObject.activeInHierarchy)
                return;
            found.AddRange(transform.gameObject.components.OfType<T>());
            foreach (Transform child in transform.children)
                Collect(child, found);
        }

        /// <summary>
        /// After a copy: fields that refer into the copied hierarchy refer to the copies.
        /// </summary>
        internal void PointAt(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(this, CopyValue(field.GetValue(this), copies));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Events.UnityEvent unityEvent)
                return unityEvent.Copy(copies);
            if (!(value is Array array))
                return value;
            var copied = (Array)array.Clone();
            for (int i = 0; i < copied.Length; i++)
                copied.SetValue(CopyValue(copied.GetValue(i), copies), i);
            return copied;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private float angle;

        public Vector3 localPosition;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        /// <summary>
        /// The object's up direction, turned by its rotation about z.
        /// </summary>
        public Vector3 up => new Vector3(-Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0);

        /// <summary>
        /// Unity's SetParent keeps the world position by default and changes localPosition to do
        /// so; here localPosition is left as it is. Unlike Unity, no OnEnable or OnDisable is
        /// called when the move changes activeInHierarchy.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform is null)
                Engine.roots.Remove(gameObject);
            else
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is null)
                Engine.roots.Add(gameObject);
            else
                newParent.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Finds a child by a path of names such as "a/b", inactive children too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found.children.Find(child => child.name == part)) is null)
                    return null;
            return found;
        }

        /// <summary>
        /// Only the z part counts: Unity turns about all three axes, while this stub holds one
        /// angle and ignores x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;

        /// <summary>
        /// Likewise only the z part of axis counts here, so a turn about x or y does nothing,
        /// unlike Unity.
        /// </summary>
        public void Rotate(Vector3 axis, float degrees) => angle += axis.z * degrees;

        internal Transform Copy()
        {
            var copy = (Transform)MemberwiseClone();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                    Engine.Call(behaviour, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Calls the method so named, private too, after time seconds.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(invocation => invocation.owner == this && invocation.method == methodName);

        /// <summary>
        /// Runs the routine at once up to its first yield, then on in the frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.MoveNext())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
