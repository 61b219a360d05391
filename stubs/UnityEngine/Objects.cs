// Stand-in for the Unity engine (not Unity's code): objects, components and the transform
// hierarchy, written from what the game's scripts call. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A plain field, so a component has its own name, null unless set, where Unity's name on a
        /// component reads and writes its GameObject's name.
        /// </summary>
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        /// <summary>Copies a GameObject with its children and every component's fields; references
        /// inside the copied hierarchy point to the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Player.Clone((GameObject)(Object)original);

        /// <summary>Takes effect at the end of the frame, or at the end of the first frame that is
        /// t seconds later.</summary>
        public static void Destroy(Object obj, float t) => Player.destroyQueue.Add((obj, Time.time + t));
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.Gone ? b is null || b.Gone : !(b is null || b.Gone) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && Gone;
        public override int GetHashCode() => base.GetHashCode();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, prefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Player.objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject root => transform.parent is null ? this : transform.parent.gameObject.root;
        /// <summary>Prefabs are kept outside the running scene.</summary>
        internal bool InScene => !destroyed && !root.prefab;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Player.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Attach(new T());
            Player.AwakeTree(this);
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!active && !includeInactive)
                return;
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>Calls the method on every script of this object; with no receiver it logs an
        /// error, as Unity does.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && Player.Call(b, methodName))
                    received = true;
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object of the running scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // Compares the whole name only, so a name with a slash never finds a child by path,
            // where Unity's Find walks such a name as a hierarchy path.
            foreach (GameObject go in Player.objects)
                if (go.name == name && go.InScene && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => destroyed || gameObject.Gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                localScale = value is null ? s : Vector3.Div(s, value.lossyScale);
            }
        }

        /// <summary>
        /// Internal here, and it keeps the local values, so the world pose moves with the new
        /// parent, where Unity's public SetParent keeps the world pose by default.
        /// </summary>
        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition
                : parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition) + parentTransform.position;
            set => localPosition = parentTransform is null ? value
                : Vector3.Div(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }
}
