// Stand-in for the Unity engine (not Unity's code): the player's frame loop, scene loading and
// the life cycle of scripts, for the host program that plays the player's part. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public struct Draw
        {
            public int depth;
            public string text, texture;
            public Rect rect;
            public Color color;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Draw> draws = new List<Draw>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static string pendingScene;

        /// <summary>Where the player writes what the game opens (OpenURL).</summary>
        public static TextWriter Output = Console.Out;
        public static bool Quitting { get; set; }
        public static string Scene { get; private set; }
        /// <summary>Names of the clips played, in order; the host empties it.</summary>
        public static readonly List<string> Sounds = new List<string>();
        /// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static IReadOnlyList<Draw> Draws => draws;

        /// <summary>The folder of the player log and PlayerPrefs: $UNITY_PLAYER_DATA, else one in
        /// the user's local data folder.</summary>
        public static string DataFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PLAYER_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ArcheryPlayer");
                return dir;
            }
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Marks an object built for a scene as a prefab: its scripts never run and it is
        /// not found, only copied.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Destroys the scene's objects, builds the named scene, then wakes its objects.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            Scene = name;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null)
                    AwakeTree(go);
        }

        /// <summary>Pointer in pixels from the bottom left, and whether its button is held.</summary>
        public static void SetPointer(float x, float y, bool down)
        {
            Input.pointer = new Vector3(x, y, 0f);
            Input.down = down;
        }

        /// <summary>The running scene's active components of a type, in creation order.</summary>
        public static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found;
        }

        /// <summary>One frame: Start for new scripts, then Update, the animations, LateUpdate and
        /// OnGUI; then the destroys that are due and a scene load that was asked for.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            List<Behaviour> all = FindAll<Behaviour>();
            foreach (Behaviour b in all)
                if (!b.started && !b.Gone && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Each(all, "Update");
            foreach (Behaviour b in all)
                if (b is Animation a && Runs(a))
                    a.Sample();
            Each(all, "LateUpdate");
            draws.Clear();
            foreach (Behaviour b in all)
                if (Runs(b))
                {
                    GUI.depth = 0;
                    GUI.color = Color.white;
                    GUI.skin = null;
                    Call(b, "OnGUI");
                }
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].due <= Time.time)
                {
                    Remove(destroyQueue[i].obj);
                    destroyQueue.RemoveAt(i--);
                }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static bool Runs(Behaviour b) => b.started && !b.Gone && b.isActiveAndEnabled;

        static void Each(List<Behaviour> all, string method)
        {
            foreach (Behaviour b in all)
                if (Runs(b))
                    Call(b, method);
        }

        /// <summary>Awake, once, for the scripts of an active object of the running scene and of
        /// its active children; after the build while a scene loads.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (loading || !go.InScene || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray())
                AwakeTree(child.gameObject);
        }

        /// <summary>Calls a script's method by name, private or public, the most derived
        /// declaration first. Returns whether the script has it.</summary>
        internal static bool Call(Behaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(type.Name + "." + name + ": " + e.InnerException);
                Debug.Log(e.InnerException);
            }
            return true;
        }

        static void Remove(Object obj)
        {
            if (obj is null || obj.Gone)
                return;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                foreach (Transform part in go.GetComponentsInChildren<Transform>(true))
                {
                    part.gameObject.destroyed = true;
                    objects.Remove(part.gameObject);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, copies);
            copy.name = original.name + "(Clone)";
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(from.name) { tag = from.tag, active = from.active };
            go.transform.SetParent(parent);
            copies[from] = go;
            copies[from.transform] = go.transform;
            foreach (Component c in from.components)
                if (!(c is Transform))
                    copies[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in from.transform.children)
                CopyTree(child.gameObject, go.transform, copies);
            return go;
        }

        // Unity copies the fields it serializes: public ones of plain values, strings, engine
        // objects, and arrays and lists of those. Others keep what the constructor gave them.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && Serialized(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), copies));
        }

        static bool Serialized(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Serialized(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]));

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), copies), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, copies));
                return copy;
            }
            return value;
        }
    }
}
