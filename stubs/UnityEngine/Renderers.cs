// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, MeshFilter, Sprite): they hold materials and meshes, and draw nothing.
namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value ?? new Material[0]; } }

        // The first use of material(s) gives this renderer its own copies, as Unity does. A renderer
        // without materials gets blank ones (the scene's art is not shipped): one, or on a
        // placeholder object five, the most material slots the game's scripts use.
        public Material material
        {
            get { return materials[0]; }
            set { shared = new Material[] { value }; instanced = true; }
        }
        public Material[] materials
        {
            get
            {
                if (shared.Length == 0)
                {
                    shared = new Material[gameObject.m_placeholder ? 5 : 1];
                    for (int i = 0; i < shared.Length; i++) shared[i] = new Material();
                    instanced = true;
                }
                if (!instanced)
                {
                    for (int i = 0; i < shared.Length; i++)
                        if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set { shared = value ?? new Material[0]; instanced = true; }
        }

        // World bounds of the mesh, or a unit box at the object's place when there is no mesh.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = RenderedMesh();
                Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                return Physics.WorldBounds(transform, local.center, local.size);
            }
        }

        internal virtual Mesh RenderedMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }

        internal override Mesh RenderedMesh() { return sharedMesh; }

        // With no skinning here the baked mesh is the shared mesh as it stands.
        public void BakeMesh(Mesh mesh) { if (sharedMesh != null) sharedMesh.CopyTo(mesh); }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshFilter : Component
    {
        Mesh instance;
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            get
            {
                if (instance == null || instance != sharedMesh)
                {
                    instance = new Mesh();
                    if (sharedMesh != null) sharedMesh.CopyTo(instance);
                    sharedMesh = instance;
                }
                return instance;
            }
            set { sharedMesh = instance = value; }
        }
    }
}
