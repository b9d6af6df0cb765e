// Stand-in for the Unity engine: Engine plays the Unity player's part. It keeps the live objects,
// wakes components as their objects become active, runs the frames (FixedUpdate, the Rigidbody2D
// step, Update, OnGUI) and takes the host's input.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool inFixedUpdate;

        /// <summary>The live objects, for the host to look up.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Destroys every object and puts time and input back as at launch.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            Time.timeScale = 1;
            Input.Reset();
            GUI.labels.Clear();
        }

        /// <summary>
        /// Runs one frame of 0.02 s: pending Starts, FixedUpdate (not while the time scale is 0),
        /// the Rigidbody2D step, Update and OnGUI; then the frame's key and touch changes end.
        /// </summary>
        public static void Step()
        {
            foreach (Component c in Live()) if (!c.started) { c.started = true; Call(c, "Start"); }
            if (Time.timeScale > 0)
            {
                inFixedUpdate = true;
                try
                {
                    foreach (Component c in Live()) if (c.started) Call(c, "FixedUpdate");
                    foreach (Component c in Live()) if (c is Rigidbody2D rb) rb.Simulate(Time.fixedDeltaTime);
                }
                finally { inFixedUpdate = false; }
            }
            foreach (Component c in Live()) if (c.started) Call(c, "Update");
            GUI.labels.Clear();
            foreach (Component c in Live()) if (c.started) Call(c, "OnGUI");
            Input.EndFrame();
        }

        /// <summary>The enabled behaviours and other components of active objects, taken once so
        /// that what a call switches on waits for the next pass.</summary>
        static List<Component> Live()
        {
            var live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (!(c is Behaviour b) || b.enabled) live.Add(c);
            return live;
        }

        /// <summary>An object has just become active in the hierarchy: each component of it and of
        /// its active children wakes (once) and is enabled, parents before children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy && !c.destroyed) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
        }

        static void Call(Component c, string message)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(type, message)] = m;
            }
            if (m != null) Invoke(m, c, null);
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        public static void KeyDown(KeyCode key) => Input.Press(key, true);
        public static void KeyUp(KeyCode key) => Input.Press(key, false);

        /// <summary>One finger: Began, Moved or Ended at a screen point; between changes it is held.</summary>
        public static void Touch(TouchPhase phase, Vector2 position) => Input.SetTouch(phase, position);

        /// <summary>Whether the pointer is over a UI element, as the EventSystem answers.</summary>
        public static bool pointerOverUI;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime => 0.02f;
        public static float unscaledDeltaTime => 0.02f;
        public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : 0.02f * timeScale;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch? touch;
        static bool mouseUp;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => touch ?? throw new ArgumentException("Index out of bounds.");

        /// <summary>A touch drives mouse button 0 at its point, as on a phone.</summary>
        public static bool GetMouseButton(int button) => button == 0 && touch.HasValue && touch.Value.phase != TouchPhase.Ended;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static Vector3 mousePosition { get; private set; }

        internal static void Press(KeyCode key, bool pressed) => (pressed ? down : up).Add(key);

        internal static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touch = new Touch { position = position, phase = phase };
            mousePosition = position;
            mouseUp = phase == TouchPhase.Ended;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseUp = false;
            if (touch?.phase == TouchPhase.Ended) touch = null;
            else if (touch.HasValue) touch = new Touch { position = touch.Value.position, phase = TouchPhase.Stationary };
        }

        internal static void Reset()
        {
            EndFrame();
            touch = null;
            Engine.pointerOverUI = false;
        }
    }
}
