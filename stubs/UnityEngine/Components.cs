// Stand-in for UnityEngine's assets and built-in components: they store what they are given
// (a clip played, a state played, a volume, a force). No sound or drawing; 2D bodies integrate
// AddForce/AddTorque while simulated, and Physics2D.Raycast hits BoxCollider2D areas.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public virtual string text { get { return content; } }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(true))
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // Screen and world coordinates are the same here.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { Play(stateName, -1); }
        /// <summary>
        /// The layer argument is ignored, so only the state name is recorded. Unity plays the state
        /// on the given layer, and -1 means the first layer that has that state.
        /// </summary>
        public void Play(string stateName, int layer) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public int timeSamples;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; timeSamples = 0; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// The clip is only recorded and volumeScale is ignored. In Unity, volumeScale scales the
        /// one-shot's loudness.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioReverbZone : Behaviour
    {
        public int room = -1000;
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        float emissionRate = 10f;

        public bool enableEmission { get { return emitting; } set { emitting = value; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
            public float rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;
        Vector2 force;
        float torque;

        float angle;

        // As in Unity, the body's angle is not wrapped to [0,360): it follows the transform's z the short way.
        public float rotation
        {
            get { angle += Mathf.DeltaAngle(angle, transform.eulerAngles.z); return angle; }
            set { angle = value; Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }

        public void AddForce(Vector2 f) { force = force + f; }
        public void AddTorque(float t) { torque += t; }

        internal void Step(float dt)
        {
            if (!simulated) return;
            // Step applies neither drag, angularDrag nor gravity. Unity damps velocity by drag and
            // adds gravity scaled by the body's gravityScale.
            velocity = velocity + force * (dt / mass);
            // Torque is divided by mass here. In Unity, angular acceleration is torque divided by
            // the body's rotational inertia.
            angularVelocity += torque * dt / mass;
            force = Vector2.zero;
            torque = 0f;
            transform.position = transform.position + (Vector3)(velocity * dt);
            rotation = rotation + angularVelocity * dt;
        }
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class HingeJoint2D : Behaviour
    {
        public bool useLimits;
        public JointAngleLimits2D limits;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Transform transform;
        public BoxCollider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.transform != null; }
    }

    public static class Physics2D
    {
        // Hits the active collider, centred on its object, that holds the point; the nearest in z wins.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) continue;
                Vector3 p = go.transform.position;
                // The direction argument is never used, and the collider's offset, rotation and
                // scale are ignored. Unity casts from the origin along the direction.
                if (System.Math.Abs(origin.x - p.x) > box.size.x / 2f || System.Math.Abs(origin.y - p.y) > box.size.y / 2f || p.z >= best) continue;
                best = p.z;
                hit = new RaycastHit2D { point = origin, transform = go.transform, collider = box };
            }
            return hit;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.SceneObjects(true))
                if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body) body.Step(dt);
        }
    }
}
