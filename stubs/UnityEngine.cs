// Stands in for the Unity engine (UnityEngine): not the engine, a plain replacement with the members
// the game's scripts call. EngineLoop is the host's handle: it runs the frames and loads the scenes
// that a host builds from the game's components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, and anything else fails the cast; Unity also
            // clones from a component and returns the matching component of the copy.
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        public static void Destroy(Object o)
        {
            // A GameObject is taken down at once and other objects are ignored; Unity also
            // destroys components and delays destruction until the end of the frame.
            if (o is GameObject go) go.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        internal virtual Component CloneFor(GameObject owner)
        {
            // Fields are copied shallowly, so a reference into the cloned hierarchy still points
            // at the original; Unity's Instantiate remaps such references to the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal virtual void Activated() { }

        internal virtual void Deactivated() { }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value) Activated(); else Deactivated();
                }
            }
        }

        internal bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            EngineLoop.coroutines.Add(c);
            EngineLoop.Step(c);
            return c;
        }

        private MethodInfo Method(string methodName)
        {
            string key = GetType().FullName + "." + methodName;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            return method;
        }

        /// <summary>Calls a message method by name as the engine does; a throw is logged, not passed on.</summary>
        internal bool Call(string methodName)
        {
            MethodInfo method = Method(methodName);
            if (method == null) return false;
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }

        internal override void Activated()
        {
            // Awake waits here until the script is enabled, since disabled behaviours are never
            // activated; Unity calls Awake on a disabled script once its GameObject is active.
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled) Call("OnEnable");
        }

        internal override void Deactivated()
        {
            // Coroutines stop here even when only the script is disabled; Unity stops them only
            // when the GameObject goes inactive or the script is destroyed.
            EngineLoop.coroutines.RemoveAll(c => c.owner == this);
            Call("OnDisable");
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a new GameObject has a plain
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && !(component is Behaviour b && !b.enabled)) component.Activated();
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            // Inactive children are searched too; Unity's default returns a component only from an
            // active GameObject.
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>())
                .FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy) Propagate(value);
        }

        private void Propagate(bool nowActive)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (nowActive) c.Activated(); else c.Deactivated();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active) child.gameObject.Propagate(nowActive);
            }
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= b.Call(methodName);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal IEnumerable<Component> Components { get { return components; } }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : string.Empty));
            copy.active = parent != null && active;
            copy.transform.parent = parent;
            ((RectTransform)copy.transform).CopyFrom((RectTransform)transform);
            foreach (Component c in components.Where(c => c != transform))
            {
                copy.components.Add(c.CloneFor(copy));
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Clone(copy.transform);
            }
            if (parent == null) copy.SetActive(active);
            return copy;
        }

        internal void Destroy()
        {
            SetActive(false);
            transform.parent = null;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Destroy();
            EngineLoop.objects.Remove(this);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>The stand-in keeps no nested spaces: a position is the same locally and in the world.</summary>
        public Vector3 position { get; set; }

        public Vector3 localPosition { get { return position; } set { position = value; } }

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

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        /// <summary>
        /// The rect comes from the two offsets alone; in Unity it also depends on the anchors, the
        /// parent's size and the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(offsetMin.x, offsetMin.y, offsetMax.x - offsetMin.x, offsetMax.y - offsetMin.y); } }

        internal void CopyFrom(RectTransform other)
        {
            position = other.position;
            offsetMin = other.offsetMin;
            offsetMax = other.offsetMax;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static float Round(float f) { return (float)Math.Round(f); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1400;

        public static int height { get; set; } = 800;
    }

    public static class Debug
    {
        /// <summary>What the scripts logged, and every error a frame caught, for the host to show.</summary>
        public static readonly List<string> messages = new List<string>();
        public static readonly List<string> errors = new List<string>();

        public static void Log(object message) { messages.Add("" + message); }

        public static void LogError(object message) { errors.Add("" + message); }

        public static void LogException(Exception e) { errors.Add(e.ToString()); }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset is read from the Resources folder beside the program; a Sprite is a
        /// blank placeholder named by its path, since the game's art is not in the project.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The names of the sources started since the host last looked.</summary>
        public static readonly List<string> played = new List<string>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, since nothing runs out here; in Unity it turns
            // false when the clip ends.
            isPlaying = true;
            played.Add(name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public bool wordWrap;

        /// <summary>Without fonts, a character is taken as half the font size wide.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 14;
            return new Vector2(content.text.Length * size * 0.5f, size);
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float until;

        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string level;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone { get; internal set; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;

        public static string loadedLevelName { get; internal set; }

        public static bool quitRequested { get; private set; }

        internal static AsyncOperation pending;

        public static void LoadLevel(string name) { pending = new AsyncOperation { level = name }; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return pending;
        }

        public static void Quit() { quitRequested = true; }
    }

    public enum KeyCode { Escape, Home, Menu }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return 0; } }

        /// <summary>The host's click: the mouse goes down at a screen point in the next frame.</summary>
        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            mouseDown = true;
        }

        internal static void EndFrame() { mouseDown = false; }

        /// <summary>
        /// Only the left button ever goes down here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>
        /// No key is ever held in this stub, while Unity reports the keyboard's state.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }

        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Behaviour
    {
        /// <summary>The box around the object's position that a click hits.</summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera looks straight down: screen x and y are the world's x and z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, transform.position.y, position.y), direction = new Vector3(0, -1, 0) };
        }

        public Vector3 WorldToScreenPoint(Vector3 world) { return new Vector3(world.x, world.z, 0); }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // Only a box in x and z around each active object's position is tested, and the
            // highest object wins. For the camera's downward ray this takes the place of Unity's
            // nearest hit along the ray, and the ray's direction is ignored.
            foreach (GameObject go in EngineLoop.objects.Where(o => o.activeInHierarchy).OrderByDescending(o => o.transform.position.y))
            {
                Collider c = go.GetComponent<Collider>();
                Vector3 p = go.transform.position;
                if (c != null && c.enabled && Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.z - p.z) <= c.size.z / 2)
                {
                    hit.collider = c;
                    return true;
                }
            }
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;

        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;

        public Vector3 velocity { get; private set; }

        public bool hasPath { get; private set; }

        /// <summary>
        /// A path is never pending here; in Unity it can stay pending for some frames after
        /// SetDestination.
        /// </summary>
        public bool pathPending { get { return false; } }

        public float remainingDistance { get { return hasPath ? (target - transform.position).magnitude : 0f; } }

        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }

        public bool SetDestination(Vector3 destination)
        {
            target = destination;
            hasPath = enabled;
            return hasPath;
        }

        internal override void Deactivated()
        {
            hasPath = false;
            velocity = new Vector3();
        }

        /// <summary>Goes in a straight line to the destination at its speed.</summary>
        internal void Move(float deltaTime)
        {
            if (!hasPath) return;
            Vector3 way = target - transform.position;
            float step = speed * deltaTime;
            if (way.magnitude <= Math.Max(step, 0.001f))
            {
                transform.position = target;
                hasPath = false;
                velocity = new Vector3();
            }
            else
            {
                velocity = way * (speed / way.magnitude);
                transform.position = transform.position + way * (step / way.magnitude);
            }
        }
    }

    public class AnimationClip : Object { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        private readonly Dictionary<string, string> states = new Dictionary<string, string>();
        private string state;
        private float timeInState;

        /// <summary>The controller asset's part, set by the scene: the state it starts in, the
        /// state a parameter's value leads to, and how long one run of a state's clip takes.</summary>
        public string defaultState = "Default";
        public float clipLength = 1f;

        public void SetState(string parameter, int value, string stateName) { states[parameter + "=" + value] = stateName; }

        public int GetInteger(string name) { return parameters.TryGetValue(name, out int v) ? v : 0; }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            // The state changes at once and from any state; Unity's Animator follows the
            // controller's transitions, which take effect on its next update and may blend.
            if (states.TryGetValue(name + "=" + value, out string next) && next != CurrentState)
            {
                state = next;
                timeInState = 0;
            }
        }

        private string CurrentState { get { return state ?? defaultState; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = CurrentState, normalizedTime = timeInState / clipLength };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = CurrentState } } };
        }

        internal override void Activated()
        {
            parameters.Clear();
            state = null;
            timeInState = 0;
        }

        internal void Advance(float deltaTime) { timeInState += deltaTime; }
    }

    /// <summary>
    /// The Animator here never calls these, so overrides never run; Unity calls them as states are
    /// entered, updated and left.
    /// </summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; Unity adds the required component when this class is added to
        /// a GameObject.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    /// <summary>The host's handle on the stand-in: it builds scenes and runs frames as the engine would.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Action> uiEvents = new List<Action>();

        /// <summary>Builds the scene of a name; called whenever a script loads a level.</summary>
        public static Action<string> sceneBuilder;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>A UI event (a button's click) for the next frame: it runs after Start, as the
        /// event system's does, and a throw is logged.</summary>
        public static void Post(Action uiEvent) { uiEvents.Add(uiEvent); }

        /// <summary>Ends every object of the scene and builds the scene of the name.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) go.Destroy();
            objects.Clear();
            coroutines.Clear();
            uiEvents.Clear();
            Application.loadedLevelName = name;
            if (sceneBuilder != null) sceneBuilder(name);
        }

        /// <summary>One frame: Start once, Update, coroutines, agents and animators, LateUpdate, OnGUI,
        /// then a level a script asked for.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Behaviours<MonoBehaviour>().Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (Action uiEvent in uiEvents.ToArray())
            {
                uiEvents.Remove(uiEvent);
                try
                {
                    uiEvent();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Send("Update");
            foreach (Coroutine c in coroutines.ToArray()) Step(c);
            foreach (NavMeshAgent agent in Behaviours<NavMeshAgent>()) agent.Move(deltaTime);
            foreach (Animator animator in Behaviours<Animator>()) animator.Advance(deltaTime);
            Send("LateUpdate");
            Send("OnGUI");
            Input.EndFrame();
            AsyncOperation level = Application.pending;
            if (level != null && level.allowSceneActivation)
            {
                Application.pending = null;
                LoadScene(level.level);
                level.isDone = true;
            }
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours<MonoBehaviour>().Where(b => b.started))
            {
                if (b.isActiveAndEnabled) b.Call(message);
            }
        }

        private static List<T> Behaviours<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>())
                .Where(b => b.enabled).ToList();
        }

        internal static void Step(Coroutine c)
        {
            object current = c.routine.Current;
            if (current is WaitForSeconds wait && Time.time < wait.until) return;
            if (current is AsyncOperation op && !op.isDone) return;
            try
            {
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Debug.LogException(e);
            }
        }
    }
}
