// Stand-in for the Unity engine's services (the engine cannot be had here): time, one-finger input,
// the orthographic camera, 2D colliders, animation events, sound as printed lines, saved prefs, web
// requests and the Android bridge, which this platform never reaches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800x480 in this stub, unlike Unity, which reports the real screen or window
        /// size in pixels.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// One finger, with the mouse mirrored from it, and the device back key. The player sets them
    /// before each frame.
    /// </summary>
    public static class Input
    {
        public static bool multiTouchEnabled;
        internal static TouchPhase? phase;
        internal static Vector2 finger;
        internal static bool backKey;
        static GameObject pressed;

        public static int touchCount { get { return phase == null ? 0 : 1; } }
        public static Touch[] touches { get { return phase == null ? new Touch[0] : new[] { new Touch { phase = phase.Value, position = finger } }; } }
        public static Vector3 mousePosition { get { return finger; } }
        /// <summary>
        /// The button argument is ignored in this stub, so any button reads as the one finger;
        /// Unity reports only the given mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return phase == TouchPhase.Ended; }
        /// <summary>
        /// Any key reads as the back key in this stub; Unity reports only the key passed in.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return backKey; }

        /// <summary>A tapped button, then the pointer messages for the collider pressed.</summary>
        internal static void Dispatch()
        {
            if (Engine.tapped)
            {
                tk2dButton button = Engine.tapped.GetComponent<tk2dButton>();
                if (button) button.Press();
                else Engine.tapped.SendMessage("OnClick");
            }
            Engine.tapped = null;
            if (phase == TouchPhase.Began)
            {
                pressed = Physics2D.Under(Camera.main.ScreenToWorldPoint(finger));
                if (pressed) pressed.SendMessage("OnMouseDown");
            }
            else if (pressed && (phase == TouchPhase.Moved || phase == TouchPhase.Stationary)) pressed.SendMessage("OnMouseDrag");
            else if (pressed && phase == TouchPhase.Ended) pressed.SendMessage("OnMouseUp");
        }

        internal static void EndFrame()
        {
            backKey = false;
            phase = phase == TouchPhase.Ended ? (TouchPhase?)null : phase == null ? null : TouchPhase.Stationary;
        }
    }

    /// <summary>Orthographic only: maps the 800x480 screen to the world around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = (float)Screen.width / Screen.height;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        /// <summary>
        /// The ray carries only an origin in this stub; Unity's ray also has the camera's
        /// direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = ScreenToWorldPoint(p) }; }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed in this stub; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.scenes[Engine.loadedLevel].Key; } }
        public static void LoadLevel(int index) { Engine.nextLevel = index; }
        public static void LoadLevel(string name) { Engine.nextLevel = name; }
    }

    /// <summary>Kept as key=value lines in a file in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> All
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return All.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return All.ContainsKey(key); }
        /// <summary>
        /// Every SetInt or DeleteAll rewrites the file at once in this stub, and only ints are
        /// kept; Unity keeps prefs in platform storage and writes them on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { All[key] = value; Save(); }
        public static void DeleteAll() { All.Clear(); Save(); }
        static void Save() { File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name in this stub, unlike Unity, which gives a generated per-device
        /// identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    /// <summary>Art is a blank placeholder: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; size = new Vector2(width, height); }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Bounds bounds { get { return new Bounds { size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale) }; } }
    }

    /// <summary>Sound is a blank placeholder: playing a clip prints its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0) Console.WriteLine("sound " + clip.name);
        }
    }

    /// <summary>
    /// Plays clips given as data (each a list of events at their times); a clip's events are sent
    /// to the object as messages in scaled time.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, List<KeyValuePair<float, object[]>>> clips = new Dictionary<string, List<KeyValuePair<float, object[]>>>();
        internal string entry = "idle", clip;
        List<KeyValuePair<float, object[]>> events;
        float start;
        int next;

        /// <summary>
        /// In this stub a trigger switches straight to the clip of that name and restarts its
        /// events from the current time; in Unity it only sets a parameter that the controller's
        /// transitions act on.
        /// </summary>
        public void SetTrigger(string name)
        {
            clip = name;
            clips.TryGetValue(name, out events);
            events = events ?? new List<KeyValuePair<float, object[]>>();
            start = Engine.time;
            next = 0;
        }

        internal void Tick()
        {
            if (clip == null) SetTrigger(entry);
            while (next < events.Count && Engine.time >= start + events[next].Key)
            {
                object[] e = events[next++].Value;
                gameObject.SendMessage((string)e[0], e.Length > 1 ? e[1] : null);
            }
        }
    }

    /// <summary>A box of the given size around the object, scaled with it.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public bool isTrigger;

        internal bool Overlaps(Vector3 point, Vector2 extent)
        {
            Vector3 c = transform.position, s = Vector3.Scale(size, transform.lossyScale);
            float w = Math.Abs(s.x) / 2, h = Math.Abs(s.y) / 2;
            return w > 0 && h > 0 && Math.Abs(point.x - c.x) < w + extent.x && Math.Abs(point.y - c.y) < h + extent.y;
        }

        internal Transform root
        {
            get { Transform t = transform; while ((object)t.parent != null) t = t.parent; return t; }
        }
    }

    /// <summary>
    /// Collides as the plain box of Collider2D in this stub; Unity uses the polygon's points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static IEnumerable<Collider2D> At(Vector2 point)
        {
            return Engine.Live<Collider2D>().Where(c => c.enabled && c.Overlaps(point, Vector2.zero));
        }

        /// <summary>
        /// Direction and distance are ignored in this stub: only colliders under the origin point
        /// are returned, while Unity returns every hit along the ray.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            return At(origin).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        /// <summary>The object of the collider nearest the camera at that point.</summary>
        internal static GameObject Under(Vector2 point)
        {
            Collider2D hit = At(point).OrderBy(c => c.transform.position.z).FirstOrDefault();
            return hit ? hit.gameObject : null;
        }

        /// <summary>OnTriggerEnter2D to both sides when a trigger starts to overlap a collider of another root.</summary>
        internal static void Overlaps()
        {
            List<Collider2D> all = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D trigger in all.Where(c => c.isTrigger))
            {
                Vector3 s = Vector3.Scale(trigger.size, trigger.transform.lossyScale);
                foreach (Collider2D other in all)
                {
                    if (other == trigger || other.root == trigger.root || !other.Overlaps(trigger.transform.position, new Vector2(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2))) continue;
                    KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(trigger, other);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    trigger.SendMessage("OnTriggerEnter2D", other);
                    other.SendMessage("OnTriggerEnter2D", trigger);
                }
            }
            touching = now;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET; the standard http_proxy setting applies.</summary>
    public class WWW
    {
        Task<string> fetch;
        string mText = "", mError;

        public WWW(string url) { fetch = Get(url); }

        static async Task<string> Get(string url)
        {
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                return await client.GetStringAsync(url);
        }

        internal void Wait()
        {
            if (fetch == null) return;
            try { mText = fetch.Result; }
            catch (AggregateException e) { mError = e.InnerException.Message; }
            fetch = null;
        }

        public string text { get { Wait(); return mText; } }
        public string error { get { Wait(); return mError; } }
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    /// <summary>The Android bridge: only reached on Android, which this platform is not.</summary>
    public class AndroidJavaObject
    {
        /// <summary>
        /// Every call does nothing and returns the type's default in this stub; Unity calls through
        /// to the Java side.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
