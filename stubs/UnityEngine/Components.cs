// Stand-in for Unity's built-in components: an orthographic Camera on a 1920x1080 screen, box
// colliders with Physics/Physics2D raycasts, CanvasGroup, AudioSource and blank AudioClips.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is fixed at 1920x1080 and the camera always projects orthographically, unlike
        /// Unity, which uses the real screen size and also has perspective cameras. Example:
        /// orthographicSize 5 gives 1080 / 10 = 108 pixels per world unit.
        /// </summary>
        const float W = 1920, H = 1080;
        public float orthographicSize { get; set; } = 5;
        float Ppu => H / (2 * orthographicSize);

        public static Camera main
        {
            get
            {
                foreach (var g in Loop.objects)
                    if (g.tag == "MainCamera" && g.InScene && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        // Screen z is the world distance from the camera; rays go along +z from the camera's plane.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            // The camera's rotation is ignored here, unlike Unity, where the screen axes follow
            // the camera's orientation.
            return new Vector3((p.x - c.x) * Ppu + W / 2, (p.y - c.y) * Ppu + H / 2, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            return new Vector3(c.x + (s.x - W / 2) / Ppu, c.y + (s.y - H / 2) / Ppu, c.z + s.z);
        }
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        // Hits the nearest active scene BoxCollider whose box (world units) the ray crosses.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            foreach (var g in Loop.objects)
            {
                if (!g.InScene || !g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                {
                    if (!(c is BoxCollider b) || !b.enabled || b.dead) continue;
                    // The box ignores the object's rotation and scale, unlike Unity, where a
                    // BoxCollider turns and scales with its transform; only BoxColliders can be
                    // hit.
                    Vector3 o = ray.origin, d = ray.direction, lo = g.transform.position + b.center - b.size * 0.5f, hi = lo + b.size;
                    if (Box.Cross(new[] { o.x, o.y, o.z }, new[] { d.x, d.y, d.z }, new[] { lo.x, lo.y, lo.z }, new[] { hi.x, hi.y, hi.z }, out float t)
                        && (hit.collider is null || t < hit.distance))
                        hit = new RaycastHit { collider = b, point = o + d * t, distance = t };
                }
            }
            return !(hit.collider is null);
        }
    }

    public static class Physics2D
    {
        // A zero direction picks the BoxCollider2D under the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = default(RaycastHit2D);
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (len > 0) direction = new Vector2(direction.x / len, direction.y / len);
            foreach (var g in Loop.objects)
            {
                if (!g.InScene || !g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                {
                    if (!(c is BoxCollider2D b) || !b.enabled || b.dead) continue;
                    Vector3 p = g.transform.position;
                    float lx = p.x + b.offset.x - b.size.x / 2, ly = p.y + b.offset.y - b.size.y / 2;
                    if (Box.Cross(new[] { origin.x, origin.y }, new[] { direction.x, direction.y }, new[] { lx, ly }, new[] { lx + b.size.x, ly + b.size.y }, out float t)
                        && (hit.collider is null || t < hit.distance))
                        hit = new RaycastHit2D { collider = b, point = new Vector2(origin.x + direction.x * t, origin.y + direction.y * t), distance = t };
                }
            }
            return hit;
        }
    }

    static class Box
    {
        // Slab test: the ray from o along d enters the box lo..hi at distance t >= 0.
        internal static bool Cross(float[] o, float[] d, float[] lo, float[] hi, out float t)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < o.Length; i++)
            {
                if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far;
        }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false when the
        /// clip finishes playing.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class LineRenderer : Component { }
}
