// Stand-in for Unity's colliders (Collider, BoxCollider, MeshCollider): shapes that Physics queries test; no simulation.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // World-space axis-aligned bounds of the shape.
        public Bounds bounds { get { Bounds b = LocalBounds(); return Physics.WorldBounds(transform, b.center, b.size); } }

        internal abstract Bounds LocalBounds();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBounds() { return new Bounds(center, size); }
    }

    public class MeshCollider : Collider
    {
        Mesh mesh;
        public bool convex { get; set; }

        // Unset, it takes the mesh of the object's MeshFilter or SkinnedMeshRenderer, as Unity does when it is added.
        public Mesh sharedMesh
        {
            get
            {
                if (mesh == null)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    SkinnedMeshRenderer skin = GetComponent<SkinnedMeshRenderer>();
                    mesh = filter != null ? filter.sharedMesh : skin != null ? skin.sharedMesh : null;
                }
                return mesh;
            }
            set { mesh = value; }
        }

        internal override Bounds LocalBounds()
        {
            Mesh m = sharedMesh;
            return m != null && m.vertices.Length > 0 ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
        }
    }
}
