// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, MeshFilter, Sprite): they hold materials, meshes and sprites, and draw nothing.
namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        // A renderer without materials gets blank ones (the scene's art is not shipped): one, or on
        // a placeholder object five, the most material slots the game's scripts use.
        public Material material
        {
            get { return materials[0]; }
            set { shared = new Material[] { value }; }
        }
        public Material[] materials
        {
            get
            {
                if (shared.Length == 0)
                {
                    shared = new Material[gameObject.m_placeholder ? 5 : 1];
                    for (int i = 0; i < shared.Length; i++) shared[i] = new Material();
                }
                return (Material[])shared.Clone();
            }
            set { shared = value ?? new Material[0]; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }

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
