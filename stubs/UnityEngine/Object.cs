// Stand-in for the Unity engine: objects, components and their lifecycle, in plain C#.
// Nothing is drawn and no physics runs; Loop drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj, float seconds = 0)
        {
            Loop.jobs.Add(new Loop.Job { target = obj, at = Time.time + seconds });
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>
        /// Components on inactive objects are included here, whereas Unity's FindObjectsOfType
        /// leaves them out.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in GameObject.all)
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            var array = Array.CreateInstance(type, found.Count);
            Array.Copy(found.ToArray(), array, found.Count);
            return (Object[])array;
        }

        /// <summary>
        /// This body is empty; in Unity the call keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        /// <summary>
        /// Inactive children are searched too, whereas Unity's GetComponentsInChildren skips them
        /// unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            transform.Collect(found);
            return found.ToArray();
        }

        /// <summary>
        /// OnDestroy is called even on a behaviour that never woke; Unity calls it only for objects
        /// that were once active.
        /// </summary>
        internal override void DestroyNow()
        {
            if (destroyed) return;
            destroyed = true;
            gameObject.components.Remove(this);
            Loop.Call(this, "OnDestroy");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Loop.jobs.Add(new Loop.Job { target = this, method = methodName, at = Time.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Loop.Resume(this, routine);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            transform = new Transform { gameObject = this, name = name };
            this.components.Add(transform);
            foreach (var type in components) AddComponent(type);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake runs once per behaviour, when its object is first active in the hierarchy.
        void Wake()
        {
            // Only Awake is called here; Unity calls OnEnable right after it, and SetActive also
            // raises OnEnable and OnDisable, neither of which this code calls.
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
            {
                var behaviour = c as MonoBehaviour;
                if (behaviour == null || behaviour.awoken) continue;
                behaviour.awoken = true;
                Loop.Call(behaviour, "Awake");
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Wake();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is silently skipped here; Unity's default
            // SendMessage logs an error when there is no receiver.
            foreach (var c in components.ToArray())
                if (value == null || !Loop.Call(c, methodName, value)) Loop.Call(c, methodName);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) c.DestroyNow();
            transform.parent = null;
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Only the z angles of parent and child are combined; Unity multiplies full quaternions,
        /// so tilts about x or y are lost here.
        /// </summary>
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Euler(0, 0, parent.rotation.eulerAngles.z + localRotation.eulerAngles.z); }
            set { localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - parent.rotation.eulerAngles.z); }
        }

        // Scale, then rotation about z, then position, up through each parent.
        public Vector3 TransformVector(Vector3 v)
        {
            v = localRotation * new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z);
            return parent == null ? v : parent.TransformVector(v);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return parent == null ? p : parent.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent != null) p = parent.InverseTransformPoint(p);
            p = Quaternion.Euler(0, 0, -localRotation.eulerAngles.z) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Transform Find(string path)
        {
            var found = this;
            foreach (var name in path.Split('/'))
                found = found == null ? null : found.children.Find(child => child.gameObject.name == name);
            return found;
        }

        internal void Collect<T>(List<T> found)
        {
            foreach (var c in gameObject.components)
                if (c is T) found.Add((T)(object)c);
            foreach (var child in children) child.Collect(found);
        }
    }
}
