// Stand-in for the Unity engine's runtime (UnityEngine, UnityEngine.SceneManagement): time, input, scenes,
// saved preferences and JSON, each kept plainly in memory or handed on to .NET.
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public static class Application
    {
        /// The folder the host sets for saved files.
        public static string persistentDataPath { get; set; } = System.IO.Path.GetTempPath();

        public static void Quit() { Host.QuitRequested = true; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// Returns what the host set.
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static Vector3 mousePosition { get; set; }
        public static int mouseButtonDown = -1, mouseButtonUp = -1;

        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// The stored value holds one button, so only one button can report a press in a frame,
        /// whereas Unity reports each button pressed that frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
        public static bool GetMouseButtonUp(int button) { return mouseButtonUp == button; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs so
        /// they last between runs.
        /// </summary>
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { s_Ints[key] = value; }
        public static void DeleteAll() { s_Ints.Clear(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    /// Hands on to System.Text.Json: public fields and [SerializeField] fields, enums as numbers.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFields } }
        };

        static void SerializedFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Public fields marked NonSerialized, and readonly fields, are still written and
                // read here, whereas Unity's JsonUtility leaves both out.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                JsonPropertyInfo property = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                property.Get = f.GetValue;
                property.Set = f.SetValue;
                info.Properties.Add(property);
            }
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// Destroys every object not kept by DontDestroyOnLoad, records the index and asks the host to build it.
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    /// Plans a straight path: desiredVelocity points at the destination at its speed. It does not move its
    /// transform itself (the character it drives does).
    public class NavMeshAgent : Behaviour
    {
        bool m_HasPath;
        Vector3 m_Destination;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void ResetPath() { m_HasPath = false; }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_HasPath) return Vector3.zero;
                Vector3 way = m_Destination - transform.position;
                way.y = 0f;
                return way.normalized * speed;
            }
        }
    }
}
