// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use.
// There is no renderer, physics simulation, sound device or animation data here. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>No sound device: the clip's name is recorded for the host.</summary>
        public void PlayOneShot(AudioClip clip) => Player.Sounds.Add(clip.name);
    }

    /// <summary>A pinhole camera over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        float PixelsPerUnit => Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + PixelsPerUnit * p.x / p.z, Screen.height / 2f + PixelsPerUnit * p.y / p.z, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation *
            new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, 1f));
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract bool Raycast(Ray ray, float maxDistance, out RaycastHit hit);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        // The ray in the box's own frame, where the box is center ± size / 2; the ray's parameter
        // stays the world distance.
        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 scale = transform.lossyScale;
            Vector3 origin = Vector3.Div(inverse * (ray.origin - transform.position), scale) - center;
            Vector3 direction = Vector3.Div(inverse * ray.direction, scale);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float half = size[i] / 2f;
                if (MathF.Abs(direction[i]) < 1e-9f)
                {
                    if (MathF.Abs(origin[i]) > half)
                        return false;
                    continue;
                }
                float t1 = (-half - origin[i]) / direction[i], t2 = (half - origin[i]) / direction[i];
                if (MathF.Min(t1, t2) > near)
                {
                    near = MathF.Min(t1, t2);
                    normal = Vector3.zero;
                    normal[i] = -MathF.Sign(direction[i]);
                }
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            if (near > far || near < 0f || near > maxDistance)
                return false;
            hit = new RaycastHit
            {
                point = ray.origin + near * ray.direction,
                normal = (transform.rotation * Vector3.Div(normal, scale)).normalized,
                distance = near,
                collider = this
            };
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>Every active collider the ray meets within the distance, in no set order.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Player.FindAll<Collider>())
                if (c.enabled && c.Raycast(ray, maxDistance, out RaycastHit hit))
                    hits.Add(hit);
            return hits.ToArray();
        }
    }

    /// <summary>No simulation: a body stays where it is.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public void WakeUp() { }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>With no clip data, it holds the transforms under it at the pose they had when it
    /// woke, every frame after Update, as a playing clip writes them.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly List<(Transform t, Vector3 position, Quaternion rotation)> pose = new List<(Transform, Vector3, Quaternion)>();
        internal AnimationState playing;

        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };

        public void CrossFade(string animation, float fadeLength) => playing = this[animation];

        void Awake()
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
                if (t != transform)
                    pose.Add((t, t.localPosition, t.localRotation));
        }

        internal void Sample()
        {
            foreach ((Transform t, Vector3 position, Quaternion rotation) in pose)
            {
                t.localPosition = position;
                t.localRotation = rotation;
            }
        }
    }

    /// <summary>Calls into Java do nothing off Android.</summary>
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
        public void CallStatic(string methodName, params object[] args) { }
    }
}
