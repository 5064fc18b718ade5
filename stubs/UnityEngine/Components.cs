// Stand-in for the Unity engine's runtime (UnityEngine): the built-in components these scripts use.
// Collisions and triggers are not detected: the host sends OnCollisionEnter / OnTriggerEnter itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    /// Moved by Host.Step by its velocity and, with useGravity, Physics.gravity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        /// Unity's default force mode: the force acts for one fixed time step.
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class PhysicMaterial : Object
    {
        public float bounciness;
    }

    public class Collider : Component
    {
        PhysicMaterial m_Material = new PhysicMaterial();
        Collider m_MaterialOwner;

        public bool enabled = true;

        /// This collider's own copy of its material, as Unity's material property makes one.
        public PhysicMaterial material
        {
            get
            {
                if (m_MaterialOwner != this)
                {
                    m_Material = new PhysicMaterial { bounciness = m_Material.bounciness };
                    m_MaterialOwner = this;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_MaterialOwner = this;
            }
        }
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class TrailRenderer : Component
    {
        public bool enabled;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    /// Keeps the parameters and triggers it is set; a set trigger reads true until reset.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void Rebind() { m_Parameters.Clear(); }
    }

    public class AudioClip : Object
    {
        public string name;

        /// Seconds; the host sets it.
        public float length;
    }

    /// Keeps the clips it played; isPlaying stays true until the last one has run its length.
    public class AudioSource : Behaviour
    {
        float m_PlayingUntil;

        public AudioClip clip;
        public float volume = 1f;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get { return Time.realtimeSinceStartup < m_PlayingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            m_PlayingUntil = System.Math.Max(m_PlayingUntil, Time.realtimeSinceStartup + clip.length);
        }

        public void Play() { PlayOneShot(clip); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
