// Stand-in for the Unity engine: the 2D body, collider, sprite, animator, sound and camera parts.
// No physics engine, renderer, animation clips or sound output: the host reports collisions and
// animation events itself.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A body with no gravity: forces change its velocity, the fixed step moves it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force) => velocity = velocity + force * Time.fixedDeltaTime;
        public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime;

        internal void Simulate(float dt)
        {
            transform.position = transform.position + (Vector3)velocity * dt;
            transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    /// <summary>Keeps the parameters that the scripts set; no clip plays.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => bools[name] = true;
        public IEnumerable<string> TrueBools() { foreach (var p in bools) if (p.Value) yield return p.Key; }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Animator)base.CloneFor(owner);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute, playOnAwake = true;
        bool playing;
        /// <summary>A source plays only while its object is active.</summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        /// <summary>Becoming active starts the source if it plays on awake, else leaves it stopped.</summary>
        void OnEnable() => playing = playOnAwake;
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                    if (o.activeInHierarchy && o.CompareTag("MainCamera") && o.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        /// <summary>A plain mapping: a screen point is the same world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
