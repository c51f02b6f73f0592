// Stand-in for the Unity engine: the frame loop (Host, the host's side) and the small services the
// scripts use: Time, Input, Screen, Application and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// What the host drives: it registers scene builders, steps frames, touches the screen and hears
    /// what plays. One thread, deterministic.
    /// </summary>
    public static class Host {
        internal const double Eps = 1e-6;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Touch> queuedTouches = new List<Touch>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static string sceneName = string.Empty;
        internal static int frame;
        internal static double now;

        /// <summary>Each Play of a clip.</summary>
        public static event Action<AudioSource, AudioClip> Played;

        /// <summary>What loading the scene of that name builds.</summary>
        public static void RegisterScene(string name, Action build) {
            builders[name] = build;
        }

        /// <summary>A touch (Began) at that screen point, seen by Input during the next Step only.</summary>
        public static void Touch(Vector2 screenPoint) {
            queuedTouches.Add(new Touch { phase = TouchPhase.Began, position = screenPoint });
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Step() {
            if (pendingScene != null) {
                LoadPendingScene();
            }
            frame++;
            now = frame * 0.02;
            Time.time = (float)now;
            Input.touches = queuedTouches.ToArray();
            queuedTouches.Clear();
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (!b.started && b.awoken && Runs(b)) {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            SendAll("FixedUpdate");
            Physics.UpdateTriggers();
            SendAll("Update");
            MonoBehaviour.RunRoutines();
            MonoBehaviour.RunInvokes();
            SendAll("LateUpdate");
            DestroyDue();
        }

        internal static void OnPlayed(AudioSource source, AudioClip clip) => Played?.Invoke(source, clip);

        internal static void RequestLoad(string name, AsyncOperation operation) {
            pendingScene = name;
            pendingOperation = operation;
        }

        static void LoadPendingScene() {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            // An unregistered name throws out of Step here; Unity logs an error for a scene it
            // cannot load and carries on.
            if (!builders.TryGetValue(name, out Action build)) {
                throw new InvalidOperationException("No scene is registered as '" + name + "'.");
            }
            foreach (GameObject go in objects) {
                MarkDestroyed(go);
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            destroys.Clear();
            MonoBehaviour.ForgetAll();
            Physics.ForgetTouching();
            sceneName = name;
            build();
            if (operation != null) {
                operation.isDone = true;
            }
        }

        internal static void Register(Component c) {
            if (c is MonoBehaviour behaviour) {
                behaviours.Add(behaviour);
            } else if (c is Collider collider) {
                colliders.Add(collider);
            }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void SendAll(string message) {
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                MethodInfo m = FindMethod(b.GetType(), message, 0);
                if (m != null && b.started && Runs(b)) {
                    Call(m, b);
                }
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args) {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m != null) {
                Call(m, b, args);
            }
        }

        /// <summary>
        /// The script's own method of that name and number of parameters, private ones included.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount) {
            if (!methods.TryGetValue((type, name, parameterCount), out MethodInfo found)) {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
                }
                methods[(type, name, parameterCount)] = found;
            }
            return found;
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(MethodInfo m, object target, params object[] args) {
            try {
                m.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e) => Console.Error.WriteLine(e);

        internal static void Awake(MonoBehaviour b) {
            if (!b.awoken) {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// Awake for the behaviours of an object, and its children, that are now active in the
        /// scene and were not awoken yet.
        /// </summary>
        internal static void AwakeTree(GameObject go) {
            if (go.isAsset || go.destroyed || !go.activeInHierarchy) {
                return;
            }
            foreach (Component c in go.components.ToArray()) {
                if (c is MonoBehaviour b) {
                    Awake(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                AwakeTree(child.gameObject);
            }
        }

        internal static void DestroyLater(Object target, float t) {
            if (!(target is null) && !target.destroyed) {
                destroys.Add((target, now + t));
            }
        }

        static void DestroyDue() {
            List<(Object target, double due)> due = destroys.Where(d => now + Eps >= d.due).ToList();
            if (due.Count == 0) {
                return;
            }
            destroys.RemoveAll(d => now + Eps >= d.due);
            foreach ((Object target, double _) in due) {
                if (target is GameObject go && !go.isAsset && !go.destroyed) {
                    go.transform.Link(null);
                    MarkDestroyed(go);
                } else if (target is Component c && !(c is Transform) && !c.gameObject.isAsset) {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        /// <summary>
        /// Only marks objects as destroyed: no OnDisable or OnDestroy is sent, whereas Unity sends
        /// both to the scripts of a destroyed object.
        /// </summary>
        static void MarkDestroyed(GameObject go) {
            go.destroyed = true;
            foreach (Component c in go.components) {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children) {
                MarkDestroyed(child.gameObject);
            }
        }
    }

    public static class Time {
        /// <summary>
        /// Fixed at one step in this stub; in Unity it is the measured time of the last frame and
        /// varies.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public static class Input {
        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    public enum TouchPhase {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public static class Screen {
        /// <summary>
        /// Fixed numbers here; Unity reports the size of the actual display or window.
        /// </summary>
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class Application {
        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, else a per-user folder; read each time and
        /// created when missing.
        /// </summary>
        public static string persistentDataPath {
            get {
                // Unity reads no environment variable for this path; it derives the folder from
                // the platform and the project's settings.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Debug {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
