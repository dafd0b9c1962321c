// Part of the stand-in for the Unity engine: colliders, layers and ray casts (a collider is a box in its object's space).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's layers, ray casts and 2D point tests by checking the enabled colliders of
    /// active objects, each as a box in its object's local space.
    /// </summary>
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        int mask;
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        // The project's own layers are numbered from 8 in the order they are first named.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = 8 + layers.Count - 5;
                if (layer > 31) return -1;
                layers[layerName] = layer;
            }
            return layer;
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    /// <summary>
    /// Holds only the collider and distance here, while Unity's RaycastHit also gives point and
    /// normal.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool LocalBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

        // The distance along the ray to where it enters the box, if it does. A ray that starts inside hits at 0: the
        // host's placeholder objects all sit at the camera's position, so a tap would miss them all otherwise.
        internal bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            if (!LocalBox(out var min, out var max)) return false;
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return false; continue; }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmin > tmax || tmax < 0f) return false;
            // Unity's Physics.Raycast does not report a collider that contains the ray's origin.
            distance = Math.Max(tmin, 0f);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override bool LocalBox(out Vector3 min, out Vector3 max)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
            return true;
        }
    }

    // Stands as the box around the vertices of the object's mesh.
    public class MeshCollider : Collider
    {
        /// <summary>
        /// A ray through an empty corner of this box counts as a hit here, whereas Unity tests the
        /// mesh itself.
        /// </summary>
        internal override bool LocalBox(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            var filter = GetComponent<MeshFilter>();
            if (filter == null || filter.mesh == null || filter.mesh.vertices.Length == 0) return false;
            min = max = filter.mesh.vertices[0];
            foreach (var v in filter.mesh.vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            return true;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            var hits = RaycastAll(ray, maxDistance, layerMask);
            if (hits.Length == 0) return false;
            hitInfo = hits[0];
            return true;
        }

        // Sorted nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Object.allGameObjects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                    if (c is Collider col && col.enabled && col.Intersect(ray, out float d) && d <= maxDistance)
                        hits.Add(new RaycastHit { collider = col, distance = d });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool OverlapPoint(Vector2 point)
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return ((Vector2)transform.position - point).magnitude <= r;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var go in Object.allGameObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.enabled && col.OverlapPoint(point)) return col;
            }
            return null;
        }
    }
}
