// Stand-in for Unity's Graphics and GL: nothing is drawn; Blit copies pixels between textures.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }

        public static void Blit(Texture source, RenderTexture dest) { Copy(source, dest); }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { Copy(source, dest); }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { Copy(source, dest); }

        // A null destination is the screen, which keeps no pixels here. The source is scaled to the destination.
        static void Copy(Texture source, Texture dest)
        {
            if (source == null || dest == null || source.w == 0 || source.h == 0) return;
            for (int y = 0; y < dest.h; y++)
                for (int x = 0; x < dest.w; x++)
                    dest.pixels[y * dest.w + x] = source.pixels[(y * source.h / dest.h) * source.w + x * source.w / dest.w];
        }
    }

    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }
}
