/*
 * Paints brush stamps into a render texture that a material samples as "_DrawTex". It also tracks
 * how much of the surface has been covered. DrawPoint casts a ray, and when the ray hits this
 * object's non-convex MeshCollider it converts the hit UV to pixels, stamps the brush, and marks a
 * coarse grid cell as filled. IsFinishDraw compares the filled-cell fraction with a threshold.
 * Awake's order matters: the material is fetched before the board exists, and CreateBoard then
 * binds the new texture to it. The Save methods copy the blended result out to a Texture2D and can
 * load one back in.
 */
using UnityEngine;
[RequireComponent(typeof(MeshCollider))]
public class HairCanvas : MonoBehaviour
{
    public Color DrawColor = Color.white;

    protected Texture mNoneTexture = null;
    protected Material mPaintMat = null;

    public RenderTexture mRenderTexture = null;
    protected Vector2 mTileLocationSize = new Vector2(0f, 0f);
    public int TextureWide = 256;
    public int TextureHeight = 256;
    /// <summary>
    /// Size in pixels of one coverage cell. Integer division sets the grid, so 256/50 gives 5×5,
    /// which is 25 cells.
    /// </summary>
    public int FillTileSpace = 50;
    protected int mFillNumU = 0;
    protected int mFillNumV = 0;
    public float FillRate = 1f;
    /// <summary>
    /// One flag per coverage cell, row-major by v then u. mCurFillCount counts how many flags are
    /// true.
    /// </summary>
    protected bool[] mFillSign = null;
    protected int mCurFillCount = 0;
    public string PaintShader = "Custom/DrawHair";

    protected Material mCanvasMaterial = null;


    public Color ClearColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public Texture PaintBrush;

    public Material CanvasMaterial
    {
        get { return mCanvasMaterial; }
        // Setting the material binds the current render texture to it right away. During Awake
        // that texture is still null, and CreateBoard binds the real one afterwards.
        set
        {
            mCanvasMaterial = value;
            mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
        }
    }

    void Awake()
    {
        // GetComponent<Renderer>().material returns this renderer's own material instance, so
        // shader flags set here do not reach other objects.
        SetDefaultCanvasMaterial();
        CreateBoard();
        CreateNoneTexture();
        CreateFilledSign();
        SetPaintBrushShader(PaintShader);
        Clear();
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Releases the GPU texture and destroys the object. It is called from OnDestroy.
    /// </summary>
    void Destroy()
    {
        mRenderTexture.Release();
        Destroy(mRenderTexture);
        mNoneTexture = null;
        mRenderTexture = null;
    }

    protected void CreateFilledSign()
    {
        mFillNumU = TextureWide / FillTileSpace;
        mFillNumV = TextureHeight / FillTileSpace;
        mFillSign = new bool[mFillNumU * mFillNumV];
        for (int i = 0; i < mFillSign.Length; ++i)
        {
            mFillSign[i] = false;
        }
        // Cell size in UV units. With 5 cells per axis each cell spans 0.2.
        mTileLocationSize = new Vector2(1f / mFillNumU, 1f / mFillNumV);
    }

    protected void CreateNoneTexture()
    {
        mNoneTexture = Resources.Load<Texture>("Textures/none_texture");
        if(PaintBrush == null)
            PaintBrush = Resources.Load<Texture>("Effect/Texture/Brush 1");
    }

    public void CreateBoard()
    {
        mRenderTexture = new RenderTexture(TextureWide, TextureHeight, 16, RenderTextureFormat.ARGB32);
        mRenderTexture.Create();

        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
        }
    }

    protected void ClearTexture(RenderTexture rtt, Color color)
    {
        RenderTexture tempRT = RenderTexture.active;
        RenderTexture.active = rtt;

        // Draws the "none" texture over the whole target through the "LBShader/CoverDest" material
        // tinted with the clear colour. The previously active render texture is restored at the
        // end.
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, rtt.width, rtt.width, 0);
        Material mat = new Material(Shader.Find("LBShader/CoverDest"));
        mat.color = color;
        Graphics.DrawTexture(new Rect(0f, 0f, rtt.width, rtt.width), mNoneTexture, mat);

        GL.PopMatrix();

        RenderTexture.active = tempRT;

    }

    protected void RenderToTexture(RenderTexture dest, Texture src, Vector2 posInPixel, Color color, Vector2 scale)
    {
        Vector2 size;
        size.x = scale.x * src.width;
        size.y = scale.y * src.height;

        RenderTexture tempRT = RenderTexture.active;
        mPaintMat.color = color;

        RenderTexture.active = dest;
        GL.PushMatrix();
        // Passing height as bottom and 0 as top makes y grow downward in pixels. DrawPoint flips
        // the UV's v to match.
        GL.LoadPixelMatrix(0, dest.width, dest.height, 0);

        // The brush is centred on the point. With scale (0.5, 0.5) a 64-pixel brush covers 32×32
        // pixels around it.
        Graphics.DrawTexture(new Rect(posInPixel.x - size.x / 2, posInPixel.y - size.y / 2, size.x, size.y), src, mPaintMat);

        GL.PopMatrix();
        RenderTexture.active = tempRT;
    }

    public void RenderToTexture()
    {
        Debug.Log("融合颜色");
        // Stamps the brush once at the top-left corner at its natural size, using ClearColor as
        // the tint.
        RenderToTexture(mRenderTexture, PaintBrush, Vector2.zero, ClearColor, Vector2.one);
    }

    public void SetDefaultCanvasMaterial()
    {
        CanvasMaterial = GetComponent<Renderer>().material;
    }

    public void SetPaintBrushShader(string name)
    {
        mPaintMat = new Material(Shader.Find(name));
    }

    //传入3D世界坐标点
    public bool DrawPoint(Vector3 worldPos, Color color, Vector2 scale)
    {
        // Builds a ray from the main camera through the world point. Only a hit on this object's
        // mesh paints.
        Ray ray = new Ray(Camera.main.transform.position, (worldPos - Camera.main.transform.position).normalized);

        return DrawPoint(ray, color, scale);
    }

    public bool DrawPoint(Ray ray, Color color, Vector2 scale)
    {
        bool isHit = false;
        RaycastHit[] results;

        results = Physics.RaycastAll(ray);
        for (int i = 0; i < results.Length; ++i)
        {
            MeshCollider tempMesh = results[i].collider as MeshCollider;
            if (tempMesh != null)
            {
                // Hits on other mesh colliders along the ray are skipped. Every hit on this
                // object's mesh paints once.
                if (tempMesh.gameObject == this.gameObject)
                {
                    //不为convex的时候，返回模型的uv坐标
                    if (!tempMesh.convex)
                    {
                        //计算碰撞点的uv
                        isHit = true;
                        //计算画布需要画的图片的位置，可以利用uv直接换算
                        Vector2 pixelUV = results[i].textureCoord;

                        // For example, UV (0.53, 0.21) on a 256-pixel board stamps at pixel
                        // (135.68, 202.24).
                        RenderToTexture(mRenderTexture, PaintBrush, new Vector2(pixelUV.x * TextureWide, (1 - pixelUV.y) * TextureHeight), color, scale);

                        // The same example UV gives cell u=2 and v=1, which is index 1×5+2=7. Each
                        // cell counts only once however often it is painted.
                        int fillu = (int)(pixelUV.x / mTileLocationSize.x);
                        int fillv = (int)(pixelUV.y / mTileLocationSize.y);
                        int fillSignIndex = fillv * mFillNumU + fillu;
                        // The length check skips any index that falls past the end of the array.
                        if (fillSignIndex < mFillSign.Length && mFillSign[fillSignIndex] == false)
                        {
                            mFillSign[fillSignIndex] = true;
                            ++mCurFillCount;
                        }

                        Debug.DrawLine(ray.origin, results[i].point, Color.red, 1);
                    }
                }
            }
        }

        return isHit;
    }

    public bool IsFinishDraw()
    {
        Debug.Log("Draw Rate:" + (float)mCurFillCount / (float)mFillSign.Length);
        // For example, 20 of 25 cells gives 0.8, which passes when FillRate is 0.8 or lower.
        return ((float)mCurFillCount / (float)mFillSign.Length) >= FillRate;
    }

    public bool IsFinishDraw(float passingRate)
    {
        Debug.Log("Draw Rate:" + (float)mCurFillCount / (float)mFillSign.Length);
        return ((float)mCurFillCount / (float)mFillSign.Length) >= passingRate;
    }

    public void BlendToTarget()
    {
        if (mCanvasMaterial != null)
        {
            // This only sets a shader flag. The canvas texture and the fill counters stay as they
            // are.
            mCanvasMaterial.SetFloat("_IsBlendToTarget", 1);
        }

    }

    public void Clear()
    {
        // Clear also resets the coverage grid and the count. ClearDrawRender below wipes only the
        // pixels, so the progress is kept.
        if (mRenderTexture)
        {
            ClearTexture(mRenderTexture, ClearColor);
        }
        if (mFillSign != null)
        {
            for (int i = 0; i < mFillSign.Length; ++i)
            {
                mFillSign[i] = false;
            }
        }
        mCurFillCount = 0;
    }

    public void ClearDrawRender()
    {
        if (mRenderTexture)
        {
            ClearTexture(mRenderTexture, ClearColor);
        }
    }

    public void SetTargetTexture(string path)
    {
        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetTexture("_TargetTex", Resources.Load<Texture>(path));
        }
    }

    public void SetOriginTexture(string path)
    {
        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>(path));
        }
    }

    //将橡皮擦后的结果保存成新的texture
    //将渲染出来的写到texture2D上
    //被渲染的材质要是非压缩的，仅仅是标准大小的，至少是RGB24位
    public void SaveResultToTexture(ref Texture2D savedTexture)
    {
        // Renders the canvas material's three textures through "Custom/CanvasCleanEffectSave" into
        // a temporary render texture the size of the draw texture.
        Material tempMat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));
        tempMat.SetTexture("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
        tempMat.SetTexture("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
        tempMat.SetTexture("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
        tempMat.SetFloat("_BeginDraw", 1);

        Texture drawTexture = mCanvasMaterial.GetTexture("_DrawTex");

        RenderTexture tempRT = RenderTexture.active;
        RenderTexture renderTexture = new RenderTexture(drawTexture.width, drawTexture.height, 0, RenderTextureFormat.ARGB32);
        renderTexture.Create();
        RenderTexture.active = renderTexture;

        GL.PushMatrix();
        GL.LoadPixelMatrix(0, renderTexture.width, renderTexture.height, 0);


        Graphics.DrawTexture(new Rect(0f, 0f, drawTexture.width, drawTexture.height), drawTexture, tempMat);



        GL.PopMatrix();

        Texture2D tempTexture2d = savedTexture;
        // ReadPixels copies from the active render texture into the caller's texture, so that
        // texture must be at least as large. The caller's texture is filled in place and is not
        // replaced.
        tempTexture2d.ReadPixels(new Rect(0f, 0f, renderTexture.width, renderTexture.height), 0, 0);
        tempTexture2d.Apply();

        RenderTexture.active = tempRT;
        renderTexture.Release();
        Destroy(renderTexture);

        Destroy(tempMat);
    }

    public void SaveTextureToRenderTexture(Texture2D saveTexture)
    {
        Texture2D tempTex2d = new Texture2D(saveTexture.width, saveTexture.height, TextureFormat.RGBA32, false);
        // Round-tripping through PNG gives an uncompressed RGBA32 copy that can be drawn from any
        // source texture.
        tempTex2d.LoadImage(saveTexture.EncodeToPNG());
        tempTex2d.Apply();

        Debug.Log("TextureToRenderTexture:" + saveTexture.name);
        // A new board replaces mRenderTexture and is rebound to the canvas material below. The
        // coverage grid is not touched.
        mRenderTexture = new RenderTexture(TextureWide, TextureHeight, 16, RenderTextureFormat.ARGB32);
        mRenderTexture.Create();
        RenderTexture.active = mRenderTexture;
        RenderTexture tempRT = RenderTexture.active;

        RenderTexture.active = mRenderTexture;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, mRenderTexture.width, mRenderTexture.width, 0);
        Material mat = new Material(Shader.Find("LBShader/CoverDest"));
        Graphics.DrawTexture(new Rect(0f, 0f, mRenderTexture.width, mRenderTexture.width), tempTex2d, mat);

        GL.PopMatrix();

        RenderTexture.active = tempRT;

        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
        }
    }

}
