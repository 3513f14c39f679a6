// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only what the scripts in src/, the
// example and the tests call. Objects live in the loaded scene, scripts get their messages by name,
// time runs in 0.02 s frames, and box colliders meet. Engine is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        /// <summary>
        /// Each component is copied field by field, and only List fields get a new list; Unity
        /// instead copies serialized fields and redirects references into the original so they
        /// point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                foreach (FieldInfo f in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(clone) != null)
                        f.SetValue(clone, Activator.CreateInstance(f.FieldType, f.GetValue(clone)));
                if (clone is MonoBehaviour m)
                    m.started = false;
                copy.components.Add(clone);
                Engine.Call(clone, "Awake");
            }
            copy.transform = (Transform)copy.components[0];
            return copy;
        }

        /// <summary>
        /// The object goes at once, while Unity waits until the end of the frame. A destroyed
        /// component also stays in its object's list, so GetComponent still finds it, though it
        /// tests false; Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Component c in g.components)
                    c.destroyed = true;
                Engine.objects.Remove(g);
            }
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent. Coroutines are kept and carry
        /// on once the object is active again, whereas Unity stops them on deactivation.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.Begin(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        // Moves along the object's own axes, as Unity's Space.Self does.
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
    }

    public class RectTransform : Component {
        public Vector2 anchoredPosition
        {
            // Here the object's own x and y stand in for the anchored position, whereas Unity
            // measures it from the anchors.
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }

    public class Camera : Component {
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
                return o ? o.GetComponent<Camera>() : null;
            }
        }

        // The screen is taken as 1280 x 720 pixels.
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / 1280, position.y / 720, position.z); }
    }

    /// <summary>
    /// Velocity and gravity are never applied here, unlike in Unity's physics.
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;
    }

    // A box of 1 x 1 x 1 around the object's position.
    public class BoxCollider : Collider {
    }

    public class Collision {
        public GameObject gameObject;
    }

    public class Animation : Component {
        public string played;
        public void Play(string animation) { played = animation; }
    }

    public class AudioSource : Component {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class WaitForSeconds {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Ended }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Input that the host sets for one frame; the engine clears it after the frame.
    public static class Input {
        public static KeyCode heldKey;
        public static bool mouseWentDown, mouseWentUp;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) { return key != KeyCode.None && key == heldKey; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseWentDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseWentUp; }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    // Ints kept in PlayerPrefs.txt in the working folder, one "key=value" a line.
    public static class PlayerPrefs {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(file))
                    foreach (string[] pair in Array.ConvertAll(File.ReadAllLines(file), line => line.Split('=')))
                        values[pair[0]] = int.Parse(pair[1]);
            }
            return values;
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out int value) ? value : defaultValue; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
        public static void DeleteAll() { Values().Clear(); Save(); }
    }

    public static class Application {
        public static string loadedLevelName { get { return Engine.scenes[Engine.loadedLevel].name; } }

        // Like Unity, the new scene replaces the old one at the end of the frame.
        public static void LoadLevel(int index) { Engine.pending = index; }
        /// <summary>
        /// An unknown name gives index -1, which leaves nothing pending, so no scene loads and no
        /// message appears; Unity logs an error instead.
        /// </summary>
        public static void LoadLevel(string name) { LoadLevel(Engine.scenes.FindIndex(s => s.name == name)); }
        public static void OpenURL(string url) { Debug.Log("Open URL (no browser here): " + url); }
        public static void Quit() { Debug.Log("Application quit"); Engine.quit = true; }
    }

    // The host's handle: its scene builders, loading, frames, and whether the game quit.
    public static class Engine {
        public const double frame = 0.02;
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int loadedLevel;
        public static bool quit;
        internal static int pending = -1;
        static double now, fixedDue;
        static readonly List<(MonoBehaviour owner, IEnumerator body, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // The new scene's scripts start at once, so that the host never sees a scene not started.
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray())
                Object.Destroy(o);
            routines.Clear();
            touching.Clear();
            pending = -1;
            loadedLevel = index;
            scenes[index].build();
            Send(null);
        }

        public static void Frame()
        {
            double step = frame * Time.timeScale;
            Time.deltaTime = (float)step;
            now += step;
            Time.time = (float)now;
            for (fixedDue += step; fixedDue >= frame - 1e-9; fixedDue -= frame)
            {
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            // A coroutine started earlier in this frame that yields null or a zero wait is due at
            // once and resumes in this same frame, whereas Unity waits for the next frame.
            foreach (var r in routines.ToArray())
                if (!r.owner)
                    routines.Remove(r);
                else if (r.owner.gameObject.activeSelf && r.at <= now + 1e-9)
                {
                    routines.Remove(r);
                    Begin(r.owner, r.body);
                }
            Input.heldKey = KeyCode.None;
            Input.mouseWentDown = Input.mouseWentUp = false;
            if (pending >= 0)
                Load(pending);
        }

        // Runs a coroutine on to its next yield and keeps it until the wait is over.
        internal static void Begin(MonoBehaviour owner, IEnumerator body)
        {
            try
            {
                if (body.MoveNext())
                    routines.Add((owner, body, now + (body.Current is WaitForSeconds w ? w.seconds : 0)));
            }
            catch (Exception e) { Debug.Log(e); }
        }

        // Calls Start once on each live script not started yet, then the message, if any.
        static void Send(string message)
        {
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour m && m && o.activeSelf)
                    {
                        if (!m.started)
                        {
                            m.started = true;
                            Call(m, "Start");
                        }
                        if (message != null)
                            Call(m, message);
                    }
        }

        // Calls a script's message method by name, as Unity does; an exception is logged, not thrown.
        internal static void Call(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Each pair of boxes that begin to overlap gets one message each way.
        static void Physics()
        {
            // Any two enabled boxes meet here, while Unity needs a Rigidbody on at least one of
            // them. Only enter messages are sent, with no Stay or Exit.
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject o in objects)
                if (o.activeSelf && o.GetComponent<BoxCollider>() is BoxCollider b && b.enabled)
                    boxes.Add(b);
            HashSet<(BoxCollider, BoxCollider)> overlapping = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j]))
                        overlapping.Add((boxes[i], boxes[j]));
            HashSet<(BoxCollider, BoxCollider)> before = touching;
            touching = overlapping;
            foreach ((BoxCollider a, BoxCollider b) in overlapping)
                if (!before.Contains((a, b)) && a && b)
                {
                    Touch(a, b);
                    Touch(b, a);
                }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1 && Math.Abs(d.z) < 1;
        }

        static void Touch(BoxCollider self, BoxCollider other)
        {
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour)
                {
                    if (self.isTrigger || other.isTrigger)
                        Call(c, "OnTriggerEnter", other);
                    else
                        Call(c, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }
}
