// Stand-in for the Unity engine, written for this project: the frame loop, scene loads and
// prefabs that the host drives, and the time, input, preferences and application state the
// scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: what the engine itself does, which no script calls.
    /// </summary>
    public static class Engine
    {
        public const float fixedStep = 0.02f;
        public static System.Action<string> sceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string activeScene = "";
        internal static string sceneToLoad;
        static float fixedTime;
        static bool building;

        /// <summary>
        /// Back to the first state: no objects, time, input, preferences or scene.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                toDestroy.Add(go);
            DestroyNow();
            objects.Clear();
            Physics2D.touching.Clear();
            activeScene = "";
            sceneToLoad = null;
            fixedTime = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.realtimeSinceStartup = 0f;
            Time.unscaledDeltaTime = 0f;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Application.quitRequested = false;
            Application.isEditor = false;
        }

        /// <summary>
        /// Builds objects as a scene load does: none wakes until all are built.
        /// </summary>
        public static void Build(System.Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.live && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.awoken)
                            Wake(c);
        }

        /// <summary>
        /// Keeps a built object out of the scene, to be copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>
        /// The active objects of the scene.
        /// </summary>
        public static List<GameObject> SceneObjects()
        {
            return objects.FindAll(go => go.live && go.activeInHierarchy);
        }

        /// <summary>
        /// Drops every object not kept, names the scene, lets the host build it, then tells the
        /// scripts.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.live && !go.root.kept)
                    toDestroy.Add(go);
            DestroyNow();
            activeScene = scene;
            if (sceneBuilder != null)
                Build(() => sceneBuilder(scene));
            foreach (Component c in Behaviours())
                Send(c, "OnLevelWasLoaded", 0);
        }

        /// <summary>
        /// Runs frames of one fixed step each for the given time.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / fixedStep);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame(float seconds = fixedStep)
        {
            Input.NextFrame();
            Time.realtimeSinceStartup += seconds;
            Time.unscaledDeltaTime = seconds;
            fixedTime += seconds * Time.timeScale;
            while (fixedTime >= fixedStep - 1e-5f)
            {
                fixedTime -= fixedStep;
                Time.deltaTime = fixedStep;
                StartPending();
                SendStarted("FixedUpdate");
                Physics2D.Step(fixedStep);
            }
            Time.deltaTime = seconds * Time.timeScale;
            StartPending();
            // Only FixedUpdate and Update are sent; LateUpdate, which Unity calls after every
            // Update, is never sent here.
            SendStarted("Update");
            DestroyNow();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        static List<Component> Behaviours()
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in objects)
                if (go.live && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            found.Add(c);
            return found;
        }

        static void StartPending()
        {
            foreach (Component c in Behaviours())
                if (!c.started && c.awoken && ((Behaviour)c).isActiveAndEnabled)
                {
                    c.started = true;
                    Send(c, "Start");
                }
        }

        static void SendStarted(string message)
        {
            foreach (Component c in Behaviours())
                if (c.started && ((Behaviour)c).isActiveAndEnabled)
                    Send(c, message);
        }

        // Awake once, then OnEnable, for each component of an object and its children.
        internal static void Wake(GameObject go)
        {
            if (building || !go.live)
                return;
            foreach (Component c in go.components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active)
                    Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (building || !c.gameObject.live || c.destroyed)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                c.Woken();
                Send(c, "Awake");
            }
            if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled)
                Send(c, "OnEnable");
        }

        /// <summary>
        /// Calls a script's message method, private ones included, as the engine does by name.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour))
                return;
            string key = c.GetType().FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a script ends the host's frame here, whereas Unity logs it and
                // carries on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled)
                    Send(c, message, arg);
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                toDestroy.Add(obj);
        }

        // Marks everything asked for as gone, then calls OnDestroy, until nothing more is asked.
        static void DestroyNow()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = new List<Object>(toDestroy);
                toDestroy.Clear();
                List<Component> dying = new List<Component>();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject)
                        Mark((GameObject)obj, dying);
                    else if (!obj.destroyed)
                    {
                        Component c = (Component)obj;
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                        dying.Add(c);
                    }
                }
                foreach (Component c in dying)
                    if (c.awoken)
                        Send(c, "OnDestroy");
            }
        }

        static void Mark(GameObject go, List<Component> dying)
        {
            if (go.destroyed)
                return;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray())
                Mark(child.gameObject, dying);
            if (!ReferenceEquals(go.transform.parent, null))
                go.transform.parent.children.Remove(go.transform);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                dying.Add(c);
            }
        }

        /// <summary>
        /// A live copy of an object with its children and components; references inside the copied
        /// object point at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (Object made in copies.Values)
            {
                if (!(made is MonoBehaviour))
                    continue;
                for (Type t = made.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(made) as Object;
                        if (!ReferenceEquals(value, null) && copies.ContainsKey(value))
                            field.SetValue(made, copies[value]);
                    }
            }
            if (copy.activeInHierarchy)
                Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.active = original.active;
            copies[original] = copy;
            foreach (Component c in original.components)
            {
                Component made = (Component)c.Clone();
                made.awoken = false;
                made.started = false;
                copy.Attach(made);
                copies[c] = made;
            }
            copy.transform.Place(parent);
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> thisFrame = new HashSet<string>();
        static HashSet<string> lastFrame = new HashSet<string>();

        /// <summary>
        /// The pointer in screen pixels; the host sets it.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set gives 0 here, whereas Unity throws for an axis not set up in its
            // input settings. The value is also returned exactly as set, without the smoothing
            // Unity's GetAxis applies.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>
        /// A button never held just reads false here, whereas Unity throws for a button name not
        /// set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return thisFrame.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return thisFrame.Contains(buttonName) && !lastFrame.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !thisFrame.Contains(buttonName) && lastFrame.Contains(buttonName); }

        // The host's part: the device.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool down)
        {
            if (down)
                held.Add(buttonName);
            else
                held.Remove(buttonName);
        }

        internal static void NextFrame()
        {
            lastFrame = thisFrame;
            thisFrame = new HashSet<string>(held);
        }

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
            thisFrame.Clear();
            lastFrame.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit, for the host's loop to end.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// False, as in a build, unless the host says otherwise.
        /// </summary>
        public static bool isEditor { get; set; }

        public static void Quit()
        {
            // This only sets the flag, and frames go on until the host checks it, whereas Unity
            // shuts the player down.
            quitRequested = true;
        }
    }

    /// <summary>
    /// Kept in memory for the run, and in a plain file of key=value lines when the host names one.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static bool loaded;

        /// <summary>
        /// The host's part: the file, read on first use and written on each change.
        /// </summary>
        public static string file;

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            ints[key] = value;
            // The file is written on every change here, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll()
        {
            ints.Clear();
            Save();
        }

        static void Load()
        {
            if (loaded || file == null)
                return;
            loaded = true;
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] part = line.Split('=');
                    ints[part[0]] = int.Parse(part[1], CultureInfo.InvariantCulture);
                }
        }

        static void Save()
        {
            if (file == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in ints)
                lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
