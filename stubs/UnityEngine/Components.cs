// Stand-in for the Unity components the scripts use: colliders and raycasts, trigger contacts,
// Rigidbody, the top-down main camera, Animator clips with end events, renderers, materials,
// textures, sprites and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Works { get { return enabled && !destroyed && gameObject.IsLive && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Min and Max ignore the transform's rotation and scale, so the box stays axis-aligned at
        /// its local size; Unity sizes and turns a BoxCollider with its transform.
        /// </summary>
        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity;
    }

    public static class Physics
    {
        internal static Dictionary<(int, int), (BoxCollider, BoxCollider)> contacts = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders()
        {
            return Engine.objects.SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.Works).ToList();
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 a0 = a.Min, a1 = a.Max, b0 = b.Min, b1 = b.Max;
            const float e = 1e-4f;
            return a0.x < b1.x - e && b0.x < a1.x - e && a0.y < b1.y - e && b0.y < a1.y - e && a0.z < b1.z - e && b0.z < a1.z - e;
        }

        /// <summary>A Rigidbody's collider that starts or stops overlapping another sends
        /// OnTriggerEnter or OnTriggerExit to both objects.</summary>
        internal static void Step()
        {
            List<BoxCollider> all = Colliders();
            var now = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();
            // Any overlap of a Rigidbody's box with another box counts here; Unity sends trigger
            // messages only when one of the two colliders is a trigger, and reports solid overlaps
            // through OnCollisionEnter instead.
            foreach (BoxCollider body in all.Where(c => c.GetComponent<Rigidbody>() != null))
                foreach (BoxCollider other in all)
                    if (other.gameObject != body.gameObject && Overlap(body, other))
                        now[(Math.Min(body.id, other.id), Math.Max(body.id, other.id))] = (body, other);
            foreach (var pair in now.Where(p => !contacts.ContainsKey(p.Key)).ToList())
            {
                pair.Value.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Value.Item2);
                pair.Value.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Value.Item1);
            }
            foreach (var pair in contacts.Where(p => !now.ContainsKey(p.Key)).ToList())
                if (pair.Value.Item1.Works && pair.Value.Item2.Works)
                {
                    pair.Value.Item1.gameObject.SendMessage("OnTriggerExit", pair.Value.Item2);
                    pair.Value.Item2.gameObject.SendMessage("OnTriggerExit", pair.Value.Item1);
                }
            contacts = now;
        }

        /// <summary>The nearest working box collider that the ray passes.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (BoxCollider c in Colliders())
            {
                // near starts at zero, so a ray that begins inside a box hits it; Unity's Raycast
                // does not detect colliders that contain the ray's origin.
                float near = 0, far = maxDistance;
                Vector3 min = c.Min, max = c.Max;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    // Only collider is set; Unity's RaycastHit also carries the point, normal and
                    // distance.
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A fixed top-down view: screen x,y is world x,z.</summary>
    public class Camera : Behaviour
    {
        const float height = 100;
        static readonly Camera top = new Camera();
        public float aspect = 1.5f;

        public static Camera main { get { return top; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, height, position.y), new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x, position.z, height - position.y);
        }
    }

    /// <summary>A clip of the Animator: at its end the event method is sent to the Animator's object.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public string endEvent;
    }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal AnimationClip playing;
        float time;

        void Start()
        {
            if (clips.Count > 0) Play(clips[0].name, 0, 0);
        }

        void Update()
        {
            if (playing == null) return;
            time += Time.deltaTime;
            if (time < playing.length - 1e-4f) return;
            AnimationClip ended = playing;
            playing = null;
            if (ended.endEvent != null) gameObject.SendMessage(ended.endEvent);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playing = clips.FirstOrDefault(c => c.name == stateName);
            time = playing == null ? 0 : normalizedTime * playing.length;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    /// <summary>A blank placeholder texture with a name.</summary>
    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored here; a Unity Texture2D keeps them.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite { textureRect = rect, name = texture.name };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Pause, whereas Unity sets it false once a non-looping
            // clip ends.
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }
}
