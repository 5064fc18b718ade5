// Stand-in for the Unity engine's runtime (UnityEngine): the frame loop a Unity player runs. The host
// (example/, tests/) builds a scene's objects, then calls Step for each frame; Unity's messages are sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> s_Built = new List<GameObject>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// Called by SceneManager.LoadScene with the build index, for the host to build that scene.
        public static Action<int> SceneBuilder;

        /// The build index of the scene last loaded through SceneManager.LoadScene, -1 before any.
        public static int LoadedScene { get; internal set; } = -1;

        /// Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        /// Forgets every object, coroutine and setting, as a fresh start of the player.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            s_Built.Clear();
            s_Routines.Clear();
            SceneBuilder = null;
            LoadedScene = -1;
            QuitRequested = false;
            Time.Reset();
            Input.touches = new Touch[0];
            AudioListener.volume = 1f;
            PlayerPrefs.DeleteAll();
        }

        /// Takes a built object out of the scene, as a prefab asset: never woken, updated or found.
        public static T Prefab<T>(T prefab) where T : Object
        {
            GameObject go = prefab is GameObject g ? g : ((Component)(Object)prefab).gameObject;
            var all = new List<GameObject>();
            GameObject.Collect(go, all);
            foreach (GameObject o in all)
            {
                objects.Remove(o);
                s_Built.Remove(o);
            }
            return prefab;
        }

        /// One frame of dt seconds: wakes what was built, then Start, FixedUpdate and the rigidbodies,
        /// Update, the coroutines and LateUpdate.
        public static void Step(float dt)
        {
            Time.frameCount++;
            AwakenBuilt(null);
            Time.realtimeSinceStartup += dt;
            // dt is used as given, with no cap like Unity's Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) behaviours.Add(mb);
                }
            }

            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && Runs(mb, false))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            if (Time.deltaTime > 0f)
            {
                // Here FixedUpdate runs once per frame with the frame's delta, whereas Unity runs
                // it at its fixed timestep, zero or more times per frame.
                Broadcast(behaviours, "FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                {
                    Rigidbody body = go.GetComponent<Rigidbody>();
                    if (body == null || !go.activeInHierarchy) continue;
                    if (body.useGravity) body.velocity += Physics.gravity * Time.deltaTime;
                    go.transform.position += body.velocity * Time.deltaTime;
                }
            }

            Broadcast(behaviours, "Update");

            foreach (Routine r in s_Routines.ToArray())
            {
                if (!s_Routines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) s_Routines.Remove(r);
                else if (r.frame < Time.frameCount && Time.time >= r.resumeAt && !Advance(r)) s_Routines.Remove(r);
            }

            Broadcast(behaviours, "LateUpdate");
        }

        /// Quits the player: OnApplicationQuit on every running behaviour.
        public static void Quit()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnApplicationQuit");
                }
            }
        }

        static void Broadcast(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Runs(mb, true)) Send(mb, message);
            }
        }

        static bool Runs(MonoBehaviour mb, bool started)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && (mb.started || !started);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            s_Built.Add(go);
        }

        internal static bool IsBuilding(GameObject go) { return s_Built.Contains(go); }

        /// Awake then OnEnable on the built objects that are active (only the given ones if any).
        internal static void AwakenBuilt(List<GameObject> only)
        {
            foreach (GameObject go in (only ?? s_Built).ToArray())
            {
                s_Built.Remove(go);
                if (!go.destroyed && go.activeInHierarchy && !go.live) Enable(go);
            }
        }

        internal static void Enable(GameObject go)
        {
            go.live = true;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && !go.destroyed) Wake(mb);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Disable(GameObject go)
        {
            go.live = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopCoroutines(mb);
                if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            if (go.live) Disable(go);
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.SetParent(null, true);
            objects.Remove(go);
            s_Built.Remove(go);
        }

        /// <summary>
        /// The old objects are destroyed and the next scene is built at once, whereas Unity's
        /// SceneManager.LoadScene finishes loading on the next frame.
        /// </summary>
        internal static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.keep) Destroy(go);
            }
            LoadedScene = index;
            SceneBuilder?.Invoke(index);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, routine = routine };
            if (Advance(r)) s_Routines.Add(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) { s_Routines.RemoveAll(r => r.owner == owner); }

        static bool Advance(Routine r)
        {
            if (!r.routine.MoveNext()) return false;
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays a routine here. Any other yielded value, such as
            // WaitForEndOfFrame or a nested coroutine, resumes on the next frame after Update,
            // whereas Unity waits for those.
            r.resumeAt = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }

        internal static void Send(MonoBehaviour mb, string message) { Call(mb, message, new object[0]); }

        /// Calls the named method, private ones too, declared on the component's class or a base class.
        internal static void Call(Component c, string name, object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!s_Methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == args.Length) method = m;
                    }
                }
                s_Methods[key] = method;
            }
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
