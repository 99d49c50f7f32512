// Stand-in for the Unity engine's object model and frame loop, which cannot be had here: objects
// with Unity's "fake null", transforms, components, prefabs, scene loading and one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null and is false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t <= 0f) Engine.doomed.Add(obj);
            else Engine.delayed.Add(new KeyValuePair<Object, float>(obj, Engine.time + t));
        }

        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null); }

        /// <summary>
        /// The rotation is ignored, since this stub has no rotation, unlike Unity, which gives the
        /// copy that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = Engine.Instantiate((GameObject)original, null);
            go.transform.position = position;
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                foreach (Component c in go.components)
                    if (c is T found) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>
        /// The options are ignored, so a method that no script has is skipped silently, unlike
        /// Unity, which logs an error under RequireReceiver when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }

        /// <summary>
        /// Matches whole names only, unlike Unity, where a name containing / is followed as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(go => go.name == name); }
        /// <summary>
        /// Any string serves as a tag in this stub and an unknown one simply gives null, unlike
        /// Unity, which throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(go => go.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Writes straight to standard output, unlike Unity, where print goes to the Debug.Log
        /// console.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            if (r.Advance()) Engine.routines.Add(r);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// No rotation: world position is the parent's position plus the parent's scale times
    /// localPosition, and scale multiplies down the tree.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if ((object)mParent != null) mParent.children.Remove(this);
                mParent = value;
                if ((object)value != null) value.children.Add(this);
            }
        }

        public Vector3 lossyScale
        {
            get { return (object)mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return (object)mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if ((object)mParent == null) { localPosition = value; return; }
                Vector3 s = mParent.lossyScale, d = value - mParent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
    }

    /// <summary>
    /// The scene, the frame loop and the messages the engine sends to scripts.
    /// </summary>
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        static List<MonoBehaviour> waking = new List<MonoBehaviour>();
        static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static float time, realTime;
        internal static int frame, loadedLevel = -1;
        internal static object nextLevel;
        internal static GameObject tapped;
        static bool loading;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            object wait;
            float until;
            int since;

            internal bool Ready
            {
                get { return wait is WaitForSeconds ? time >= until : frame > since; }
            }

            /// <summary>Runs to the next yield; false when the routine has ended.</summary>
            internal bool Advance()
            {
                if (wait is WWW) ((WWW)wait).Wait();
                try
                {
                    if (!body.MoveNext()) return false;
                }
                catch (Exception e) { Report(owner, e); return false; }
                wait = body.Current;
                since = frame;
                if (wait is WaitForSeconds) until = time + ((WaitForSeconds)wait).seconds;
                return true;
            }
        }

        internal class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, rate;
        }

        internal static bool Alive(Component c) { return c != null && c.gameObject != null && c.gameObject.inScene; }

        internal static List<T> Live<T>() where T : Component
        {
            return objects.ToList().SelectMany(go => go.components.OfType<T>()).ToList();
        }

        /// <summary>Awake runs at once, or after all of a loading scene's objects exist.</summary>
        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (loading) waking.Add(mb);
            else if (c.gameObject.inScene) Call(mb, "Awake");
        }

        /// <summary>Keeps a tree out of the scene, to be copied by Instantiate.</summary>
        internal static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            List<Component> copies = new List<Component>();
            GameObject go = Copy(original, parent, copies);
            foreach (Component c in copies) Awaken(c);
            return go;
        }

        static GameObject Copy(GameObject original, Transform parent, List<Component> copies)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag };
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies field values as they are, so a field referring to another
                // part of the original tree still points into the prefab, unlike Unity's
                // Instantiate, which remaps such references to the new copies.
                Component copy = (Component)c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                copies.Add(copy);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, copies);
            return go;
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access; a method with one parameter
        /// takes the value, one with none is called without it.
        /// </summary>
        internal static object Call(MonoBehaviour target, string name, object value = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length < 2).OrderByDescending(m => m.GetParameters().Length).ToArray();
                methods[key] = found;
            }
            foreach (MethodInfo m in found)
            {
                if (m.GetParameters().Length == 1 && value == null) continue;
                try
                {
                    return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
                catch (TargetInvocationException e) { Report(target, e.InnerException); }
                return null;
            }
            return null;
        }

        static void Report(MonoBehaviour target, Exception e)
        {
            Console.Error.WriteLine("error in " + target.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Ends the current scene and builds the one of that name or build index.</summary>
        internal static void Load(object level)
        {
            int index = level is string ? scenes.FindIndex(s => s.Key == (string)level) : (int)level;
            foreach (GameObject go in objects.ToList()) Kill(go);
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            delayed.Clear();
            loadedLevel = index;
            Console.WriteLine("scene " + scenes[index].Key);
            loading = true;
            scenes[index].Value();
            loading = false;
            List<MonoBehaviour> wake = waking.ToList();
            waking.Clear();
            foreach (MonoBehaviour mb in wake)
                if (Alive(mb)) Call(mb, "Awake");
            // The new scene's first frame runs before any input reaches it.
            Step();
        }

        static void Kill(Object o)
        {
            if (o == null) return;
            o.destroyed = true;
            if (o is Component && !(o is Transform)) ((Component)o).gameObject.components.Remove((Component)o);
            GameObject go = o as GameObject;
            if ((object)go == null) return;
            go.transform.parent = null;
            objects.Remove(go);
            foreach (Component part in go.components) part.destroyed = true;
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started || !Alive(mb) || !mb.enabled) continue;
                mb.started = true;
                IEnumerator routine = Call(mb, "Start") as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (Alive(mb) && mb.enabled && mb.started) Call(mb, method);
        }

        /// <summary>One frame: a sixtieth of a real second, scaled by Time.timeScale.</summary>
        internal static void Step()
        {
            frame++;
            time += Time.timeScale / 60f;
            realTime += 1f / 60f;
            RunStarts();
            Physics2D.Overlaps();
            Input.Dispatch();
            RunStarts();
            Each("Update");
            foreach (Routine r in routines.ToList())
                if (!Alive(r.owner) || (r.Ready && !r.Advance())) routines.Remove(r);
            foreach (Timer t in timers.ToList())
            {
                while (Alive(t.owner) && time >= t.at)
                {
                    t.at += t.rate;
                    Call(t.owner, t.method);
                }
                if (!Alive(t.owner)) timers.Remove(t);
            }
            foreach (Animator a in Live<Animator>()) a.Tick();
            Each("LateUpdate");
            doomed.AddRange(delayed.Where(d => time >= d.Value).Select(d => d.Key));
            delayed.RemoveAll(d => time >= d.Value);
            foreach (Object o in doomed.ToList()) Kill(o);
            doomed.Clear();
            Input.EndFrame();
            if (nextLevel != null)
            {
                object level = nextLevel;
                nextLevel = null;
                Load(level);
            }
        }
    }
}
