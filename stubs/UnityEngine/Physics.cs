// Stand-in for Unity's Physics queries (Raycast, RaycastAll, OverlapSphere) over the colliders' shapes, with RaycastHit and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Vector2 textureCoord { get; set; }
        public Vector2 textureCoord2 { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

        // Every hit collider once, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                RaycastHit hit;
                MeshCollider mc = c as MeshCollider;
                bool found = mc != null && mc.sharedMesh != null && mc.sharedMesh.triangles.Length >= 3
                    ? HitMesh(ray, mc, out hit) : HitBox(ray, c.bounds, out hit);
                if (found && hit.distance <= maxDistance) { hit.collider = c; hits.Add(hit); }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, ~0); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var found = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
                {
                    Bounds b = c.bounds;
                    // The sphere is tested against the nearest point of each collider's bounds box
                    // rather than its shape, so a sphere near a corner of a sphere collider's
                    // bounds can count as overlapping where Unity would not.
                    if ((Vector3.Max(b.min, Vector3.Min(b.max, position)) - position).sqrMagnitude <= radius * radius) found.Add(c);
                }
            return found.ToArray();
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        // Slab test; a ray that starts inside the box does not hit it, as in Unity.
        static bool HitBox(Ray ray, Bounds b, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float tmin = 0f, tmax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, min = b.min, max = b.max;
            int axisHit = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis]) return false;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; axisHit = axis; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (axisHit < 0) return false;
            hit.distance = tmin;
            hit.point = ray.GetPoint(tmin);
            return true;
        }

        // Nearest triangle of the mesh in world space (Moller-Trumbore), with the uv at the hit point.
        static bool HitMesh(Ray ray, MeshCollider c, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Mesh m = c.sharedMesh;
            Vector3[] v = m.vertices;
            int[] tri = m.triangles;
            Vector2[] uv = m.uv, uv2 = m.uv2;
            Transform t = c.transform;
            float best = float.PositiveInfinity;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = t.TransformPoint(v[tri[i]]), b = t.TransformPoint(v[tri[i + 1]]), p = t.TransformPoint(v[tri[i + 2]]);
                Vector3 e1 = b - a, e2 = p - a, q = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, q);
                // Both faces of a triangle are hit here, because det is compared by its absolute
                // value. Unity's default (Physics.queriesHitBackfaces false) skips back faces of
                // mesh colliders.
                if (Math.Abs(det) < 1e-12f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, q) / det;
                if (u < 0f || u > 1f) continue;
                Vector3 r = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, r) / det;
                if (w < 0f || u + w > 1f) continue;
                float dist = Vector3.Dot(e2, r) / det;
                if (dist < 0f || dist >= best) continue;
                best = dist;
                hit.distance = dist;
                hit.point = ray.GetPoint(dist);
                if (uv.Length == v.Length) hit.textureCoord = uv[tri[i]] * (1f - u - w) + uv[tri[i + 1]] * u + uv[tri[i + 2]] * w;
                if (uv2.Length == v.Length) hit.textureCoord2 = uv2[tri[i]] * (1f - u - w) + uv2[tri[i + 1]] * u + uv2[tri[i + 2]] * w;
            }
            return best < float.PositiveInfinity;
        }

        // Axis-aligned world bounds of a local box under a transform.
        internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            var b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
            return b;
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers and the project's own NGUI layer, 8 (SpringTransfromObj tells UI by it);
        // the project's layer settings are not shipped.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "NGUI" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
