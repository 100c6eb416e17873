// The engine stand-in: a plain replacement for the Unity engine, which can't be had here. It holds
// the types and members of namespace UnityEngine that the game's scripts and stubs/ call, each doing
// its real work, and the Host class through which the example and the tests drive it: frames, scenes,
// input, platform, screen size and app pause. It draws nothing, simulates no physics and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: what a player or the editor would give the engine.
    /// </summary>
    public static class Host
    {
        public static Vector3 MousePosition;
        public static readonly HashSet<string> HeldButtons = new HashSet<string>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static RuntimePlatform Platform;
        public static string AbsoluteURL;
        public static float ScreenWidth, ScreenHeight;
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<GameObject> s_PendingDestroy = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, bool>> s_PendingLoads = new List<KeyValuePair<string, bool>>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, object> s_Prefs = new Dictionary<string, object>();
        internal static HashSet<string> s_LastHeld = new HashSet<string>(), s_ButtonsDown = new HashSet<string>();
        internal static List<MonoBehaviour> s_PendingAwake;
        internal static string s_LoadedLevelName;
        internal static float s_TimeScale, s_DeltaTime, s_Time;
        internal static readonly System.Random s_Random = new System.Random();

        static Host()
        {
            Reset();
        }

        /// <summary>
        /// Starts afresh: no objects, scenes, prefs, input or pending loads.
        /// </summary>
        public static void Reset()
        {
            s_Objects.Clear();
            s_PendingDestroy.Clear();
            s_PendingLoads.Clear();
            s_Scenes.Clear();
            s_Prefs.Clear();
            HeldButtons.Clear();
            Touches.Clear();
            s_LastHeld.Clear();
            s_ButtonsDown.Clear();
            MousePosition = Vector3.zero;
            Platform = RuntimePlatform.WindowsPlayer;
            AbsoluteURL = string.Empty;
            ScreenWidth = 1024.0f;
            ScreenHeight = 768.0f;
            QuitRequested = false;
            s_LoadedLevelName = string.Empty;
            s_TimeScale = 1.0f;
            s_DeltaTime = s_Time = 0.0f;
        }

        /// <summary>
        /// Registers the code that builds the scene of a level, as the editor's scene file would.
        /// </summary>
        public static void AddScene(string levelName, Action build)
        {
            s_Scenes[levelName] = build;
        }

        /// <summary>
        /// An object kept out of the scene, for Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.m_Prefab = true;
            return prefab;
        }

        /// <summary>
        /// One frame of the given length: Start, Update, then the frame's destroys and loads.
        /// </summary>
        public static void Step(float seconds)
        {
            s_ButtonsDown = new HashSet<string>(HeldButtons);
            s_ButtonsDown.ExceptWith(s_LastHeld);
            s_LastHeld = new HashSet<string>(HeldButtons);
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += s_DeltaTime;

            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && !behaviour.m_Started && behaviour.gameObject.IsLive)
                {
                    behaviour.m_Started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.m_Started && behaviour.gameObject.IsLive)
                {
                    Call(behaviour, "Update");
                }
            }

            DestroyPending();
            while (s_PendingLoads.Count > 0)
            {
                KeyValuePair<string, bool> load = s_PendingLoads[0];
                s_PendingLoads.RemoveAt(0);
                LoadNow(load.Key, load.Value);
                DestroyPending();
            }
        }

        /// <summary>
        /// The app is sent to the background (true) or brought back (false).
        /// </summary>
        public static void PauseApp(bool pause)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                Call(behaviour, "OnApplicationPause", pause);
            }
        }

        /// <summary>
        /// Two objects touch: each gets OnCollisionEnter with the other.
        /// </summary>
        public static void Collide(GameObject first, GameObject second)
        {
            first.SendMessage("OnCollisionEnter", new Collision(second), SendMessageOptions.DontRequireReceiver);
            second.SendMessage("OnCollisionEnter", new Collision(first), SendMessageOptions.DontRequireReceiver);
        }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in s_Objects)
            {
                if (gameObject.IsLive)
                {
                    foreach (Component component in gameObject.m_Components)
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviours.Add(behaviour);
                        }
                    }
                }
            }
            return behaviours;
        }

        /// <summary>
        /// Calls the named method of the behaviour, whatever its access; false when it has none.
        /// </summary>
        internal static bool Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        /// <summary>
        /// Awakes and enables a new behaviour now, or once the scene being built is complete.
        /// </summary>
        internal static void Awake(MonoBehaviour behaviour)
        {
            if (s_PendingAwake != null)
            {
                s_PendingAwake.Add(behaviour);
            }
            else if (behaviour.gameObject.IsLive)
            {
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
        }

        internal static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.m_Destroyed)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.m_Children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            // Destroyed behaviours get OnDisable here but never OnDestroy, which Unity also calls.
            foreach (Component component in gameObject.m_Components)
            {
                if (component is MonoBehaviour behaviour && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable");
                }
                component.m_Destroyed = true;
            }
            gameObject.m_Destroyed = true;
            gameObject.transform.parent = null;
            s_Objects.Remove(gameObject);
        }

        private static void DestroyPending()
        {
            foreach (GameObject gameObject in s_PendingDestroy.ToArray())
            {
                DestroyNow(gameObject);
            }
            s_PendingDestroy.Clear();
        }

        private static void LoadNow(string levelName, bool additive)
        {
            List<MonoBehaviour> survivors = null;
            if (!additive)
            {
                foreach (GameObject gameObject in s_Objects.ToArray())
                {
                    if (gameObject.transform.parent == null && !gameObject.m_DontDestroyOnLoad && !gameObject.m_Prefab)
                    {
                        DestroyNow(gameObject);
                    }
                }
                // A name with no registered scene still clears the old scene and becomes the
                // loaded level name, with nothing built; Unity instead reports that the level is
                // not in the build and loads nothing.
                s_LoadedLevelName = levelName;
                survivors = LiveBehaviours();
            }

            Action build;
            if (s_Scenes.TryGetValue(levelName, out build))
            {
                s_PendingAwake = new List<MonoBehaviour>();
                build();
                List<MonoBehaviour> built = s_PendingAwake;
                s_PendingAwake = null;
                foreach (MonoBehaviour behaviour in built)
                {
                    Awake(behaviour);
                }
            }

            if (survivors != null)
            {
                // The index is the name's place among the registered scene names, or -1 for a name
                // never registered, not Unity's build settings index.
                int levelIndex = new List<string>(s_Scenes.Keys).IndexOf(levelName);
                foreach (MonoBehaviour behaviour in survivors)
                {
                    if (behaviour.gameObject.IsLive)
                    {
                        Call(behaviour, "OnLevelWasLoaded", levelIndex);
                    }
                }
            }
        }
    }

    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_Destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Copies the object (or a component's object), children and components too, into the scene.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Clone(source);
            AwakeAll(copy);
            if (original is GameObject)
            {
                return copy;
            }
            return copy.m_Components[source.m_Components.IndexOf((Component)original)];
        }

        /// <summary>
        /// Removes the object, with its children, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed: a component throws an invalid cast here, while
            // Unity destroys just that component.
            Host.s_PendingDestroy.Add((GameObject)obj);
        }

        /// <summary>
        /// A component is rejected by the cast here, while Unity keeps the component's object
        /// across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).m_DontDestroyOnLoad = true;
        }

        private static GameObject Clone(GameObject source)
        {
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.m_Rotation = source.transform.m_Rotation;
            foreach (Component component in source.m_Components)
            {
                Component copied = component is Transform ? copy.transform : copy.Add(component.GetType(), false);
                // Only public fields are copied, and by reference, so a copy shares arrays and
                // nested objects with its source and gets no private serialized fields; Unity
                // copies the serialized data, so the copy's arrays are its own.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(copied, field.GetValue(component));
                }
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)copied).m_Enabled = behaviour.m_Enabled;
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                Clone(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }

        private static void AwakeAll(GameObject gameObject)
        {
            foreach (Component component in gameObject.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Host.Awake(behaviour);
                }
            }
            foreach (Transform child in gameObject.transform.m_Children.ToArray())
            {
                AwakeAll(child.gameObject);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Prefab;
        internal bool m_DontDestroyOnLoad;
        private static readonly Dictionary<string, Type> s_ComponentTypes = new Dictionary<string, Type>();

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform), false);
            Host.s_Objects.Add(this);
        }

        /// <summary>
        /// In the scene: neither destroyed nor under a prefab.
        /// </summary>
        internal bool IsLive
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return !m_Destroyed && !root.gameObject.m_Prefab;
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, and FindWithTag gives null, where Unity
            // throws.
            return Host.s_Objects.FindAll(gameObject => gameObject.IsLive && gameObject.tag == tag).ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T), true);
        }

        public Component AddComponent(string className)
        {
            Type type;
            if (!s_ComponentTypes.TryGetValue(className, out type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type candidate in assembly.GetTypes())
                    {
                        if (candidate.Name == className && candidate.IsSubclassOf(typeof(Component)))
                        {
                            type = candidate;
                        }
                    }
                }
                s_ComponentTypes[className] = type;
            }
            return Add(type, true);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)m_Components.Find(component => component is T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Host.Call(behaviour, methodName, value))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Adds a component; public strings and arrays left null start empty, as the engine's
        /// serialization gives them.
        /// </summary>
        internal Component Add(Type type, bool awake)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = this;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
                else if (field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
            m_Components.Add(component);
            if (awake && component is MonoBehaviour behaviour)
            {
                Host.Awake(behaviour);
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                bool changed = m_Enabled != value;
                m_Enabled = value;
                if (changed && this is MonoBehaviour behaviour && gameObject.IsLive)
                {
                    Host.Call(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal System.Numerics.Quaternion m_Rotation = System.Numerics.Quaternion.Identity;
        private Transform m_Parent;

        /// <summary>
        /// A plain field, not composed with the parent's, so children do not move with their parent
        /// as they do in Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (value != null)
                {
                    value.m_Children.Add(this);
                }
            }
        }

        public Vector3 right
        {
            get
            {
                // Uses only this transform's own rotation, not its parents', unlike Unity's
                // world-space right.
                System.Numerics.Vector3 right = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitX, m_Rotation);
                return new Vector3(right.X, right.Y, right.Z);
            }
        }

        /// <summary>
        /// Turns by the given angles in degrees (z, then x, then y) about its own axes.
        /// </summary>
        public void Rotate(Vector3 eulerAngles)
        {
            float toRadians = (float)Math.PI / 180.0f;
            m_Rotation *= System.Numerics.Quaternion.CreateFromYawPitchRoll(eulerAngles.y * toRadians, eulerAngles.x * toRadians, eulerAngles.z * toRadians);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
        public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }
        public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }
        public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? this * (1.0f / length) : zero;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * Math.Clamp(t, 0.0f, 1.0f);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * Math.Clamp(t, 0.0f, 1.0f);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }

        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random
    {
        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : Host.s_Random.Next(min, max);
        }
    }

    public struct Color
    {
        public float a;
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag and makes no sound, and isPlaying stays true until Stop; in
        /// Unity it turns false when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;
        public float pixelWidth { get { return Host.ScreenWidth; } }
        public float pixelHeight { get { return Host.ScreenHeight; } }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        /// <summary>
        /// The object this one collided with.
        /// </summary>
        public GameObject gameObject { get; private set; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color;

        /// <summary>
        /// Whether the screen point, in pixels, lies in the rectangle centred on the position and
        /// sized by the scale, both in fractions of the screen.
        /// </summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 centre = transform.position;
            Vector3 size = transform.localScale;
            // Pixel inset, which Unity adds to the rectangle, is not part of the test here.
            return Math.Abs(screenPosition.x / Host.ScreenWidth - centre.x) <= size.x / 2.0f &&
                   Math.Abs(screenPosition.y / Host.ScreenHeight - centre.y) <= size.y / 2.0f;
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public static class PlayerPrefs
    {
        public static bool HasKey(string key) { return Host.s_Prefs.ContainsKey(key); }
        /// <summary>
        /// Values live in memory only and Host.Reset clears them, whereas Unity keeps player prefs
        /// on disk between runs.
        /// </summary>
        public static void SetInt(string key, int value) { Host.s_Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Host.s_Prefs[key] = value; }
        public static void SetString(string key, string value) { Host.s_Prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0.0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Host.s_Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        WindowsWebPlayer,
        OSXWebPlayer,
        IPhonePlayer,
        Android,
        FlashPlayer
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Host.s_LoadedLevelName; } }
        public static bool isLoadingLevel { get { return Host.s_PendingLoads.Count > 0; } }
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static string absoluteURL { get { return Host.AbsoluteURL; } }

        /// <summary>
        /// Returns nothing here, where Unity returns an AsyncOperation; the load runs at the end of
        /// the current Host.Step, or of the next one when called between steps.
        /// </summary>
        public static void LoadLevelAsync(string levelName) { Host.s_PendingLoads.Add(new KeyValuePair<string, bool>(levelName, false)); }
        public static void LoadLevelAdditiveAsync(string levelName) { LoadLevelAdditive(levelName); }
        public static void LoadLevelAdditive(string levelName) { Host.s_PendingLoads.Add(new KeyValuePair<string, bool>(levelName, true)); }
        /// <summary>
        /// Only prints the address, and ExternalEval only prints the script; Unity opens the URL
        /// and, in a web player, runs the script in the page.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void ExternalEval(string script) { Console.WriteLine("ExternalEval: " + script); }
        /// <summary>
        /// Only sets Host.QuitRequested; Unity closes the player.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Time
    {
        public static float timeScale
        {
            get { return Host.s_TimeScale; }
            set { Host.s_TimeScale = value; }
        }

        public static float deltaTime { get { return Host.s_DeltaTime; } }
        public static float time { get { return Host.s_Time; } }
    }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static int touchCount { get { return Host.Touches.Count; } }

        public static Touch GetTouch(int index) { return Host.Touches[index]; }
        /// <summary>
        /// Any button name is accepted here; Unity throws for one not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return Host.HeldButtons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Host.s_ButtonsDown.Contains(buttonName); }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing to unload: the stand-in keeps no assets.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
