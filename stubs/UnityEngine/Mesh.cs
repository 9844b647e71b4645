// Stand-in for Unity's Mesh: vertex, triangle and uv data kept for real, bounds from the vertices.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }

        // Setting the vertices recalculates the bounds, as Unity does.
        public Vector3[] vertices { get { return verts; } set { verts = value ?? new Vector3[0]; RecalculateBounds(); } }

        void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            var b = new Bounds(verts[0], Vector3.zero);
            foreach (Vector3 v in verts) b.Encapsulate(v);
            bounds = b;
        }

        internal void CopyTo(Mesh other)
        {
            other.verts = (Vector3[])verts.Clone();
            other.triangles = (int[])triangles.Clone();
            other.uv = (Vector2[])uv.Clone();
            other.uv2 = (Vector2[])uv2.Clone();
            other.bounds = bounds;
        }
    }
}
