/*
 * Paints brush stamps into a render texture that this object's renderer material samples as
 * "_DrawTex", and tracks how much of the surface has been painted. Awake takes the renderer's
 * material, loads textures, creates the render texture and a coarse grid of fill flags, then
 * builds the brush material; Start clears the canvas. DrawPoint raycasts, stamps at each hit on
 * this object's own non-convex mesh collider using its second UV set, and marks the grid cell it
 * hit. IsFinishDraw compares the marked fraction with a threshold, and SaveResultToTexture
 * composites the canvas textures into a caller's Texture2D.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween;


[RequireComponent (typeof(MeshCollider))]
public class CurHair : MonoBehaviour {
    protected RenderTexture mRenderTexture;
    protected Texture mNoneTexture;
    protected Material mPaintMat;


    public int TextureWith = 256;
    public int TextureHeigth = 256;

    /// <summary>
    /// Pixel size of one fill-grid cell: a 256 texture with 50 gives 256/50 = 5 cells per axis, 25
    /// in all, with the remainder dropped. It must be positive and no larger than either texture
    /// side, or the grid has no cells.
    /// </summary>
    public int FillTileSpace = 50;
    protected int mFillNumU;
    protected int mFillNumV;
    /// <summary>
    /// Cell size in UV units, 1/5 = 0.2 with the defaults.
    /// </summary>
    protected Vector2 mTileLocationSize = new Vector2(0, 0);
    protected bool[] mFillSign;
    /// <summary>
    /// Number of set flags in mFillSign, so it never exceeds the flag count.
    /// </summary>
    protected int mCurFillCount = 0;

    protected Material mCanvasMaterial;
	public Material CanvasMaterial
	{
		get{return mCanvasMaterial;}
		
		// Binds the current render texture to the new material, so the value must not be null.
		set
		{
			mCanvasMaterial = value;
			mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
			mCanvasMaterial.SetFloat("_BeginDraw", 1);
		}
	}


    public Texture PaintBrush;
    public float FillRate = 1;
    public string PaintShader = "LBShader/Draw Texture";
    public Color ClearColor = new Color(0, 0, 0, 0);

    // Use this for initialization

    void Awake()
    {
        SetDefaultCanvasMaterial();
        CreateNoneTexture();
        // The CanvasMaterial setter has already run from SetDefaultCanvasMaterial while the render
        // texture was still null, so CreateBoard binds "_DrawTex" again once the texture exists.
        CreateBoard();
        CreateFilledSign();
        SetPaintBrushShader(PaintShader);
    }

    void Start()
    {
		Clear ();
    }

    void OnDestroy()
    {
        mRenderTexture.Release();
        Destroy(mRenderTexture);
        mNoneTexture = null;
        mRenderTexture = null;
    }


    protected void CreateFilledSign()
    {
        mFillNumU = TextureWith / FillTileSpace;
        mFillNumV = TextureHeigth / FillTileSpace;
        mFillSign = new bool[mFillNumU * mFillNumV];
        for (int i = 0; i < mFillSign.Length; i++)
            mFillSign[i] = false;
        mTileLocationSize = new Vector2(1.0f / mFillNumU, 1.0f / mFillNumV);
    }

    protected void CreateNoneTexture()
    {
        mNoneTexture = Resources.Load<Texture>("Textures/none_texture");

        if (PaintBrush == null)
        {
            PaintBrush = Resources.Load<Texture>("Effect/Texture/Brush");
        }

    }


    protected void CreateBoard()
    {
        mRenderTexture = new RenderTexture(TextureWith, TextureHeigth, 16, RenderTextureFormat.ARGB32);
        mRenderTexture.Create();
        if(mCanvasMaterial!=null)
	        mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
		if(mCanvasMaterial!=null)
	        mCanvasMaterial.SetFloat("_BeginDraw", 1);
    }

    public void ClearTexture(RenderTexture rtt, Color color)
    {
        // The active render texture is saved and restored so other rendering isn't redirected to
        // the canvas.
        RenderTexture temp = RenderTexture.active;

        RenderTexture.active = rtt;
        GL.PushMatrix();
        // Bottom is the texture size and top is 0, so rect y grows downward from the top-left
        // corner.
        GL.LoadPixelMatrix(0, rtt.width, rtt.width, 0);
        // The canvas is reset by drawing mNoneTexture over the whole target with a CoverDest
        // material tinted by color.
        Material temp_mat = new Material(Shader.Find("LBShader/CoverDest"));
        temp_mat.color = color;
        Graphics.DrawTexture(new Rect(0, 0, rtt.width, rtt.width), mNoneTexture, temp_mat);
        GL.PopMatrix();

        RenderTexture.active = temp;
    }


    /// <summary>
    /// Centers a stamp of src scaled by scale on posInPixel: a 64x64 brush at scale 0.5 becomes a
    /// 32x32 rect starting 16 pixels left of and above the point.
    /// </summary>
    protected void RenderToTexture(RenderTexture dest, Texture src, Vector2 posInPixel, Color color, Vector2 scale)
    {
        Vector2 size;
        size.x = scale.x * src.width;
        size.y = scale.y * src.height;

        RenderTexture temp = RenderTexture.active;
        mPaintMat.color = color;
        RenderTexture.active = dest;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, dest.width, dest.height, 0);
        Graphics.DrawTexture(new Rect(posInPixel.x - size.x / 2, posInPixel.y - size.y / 2, size.x, size.y), src, mPaintMat);
        GL.PopMatrix();

        RenderTexture.active = temp;
    }

    public void SetDefaultCanvasMaterial()
    {
        CanvasMaterial = GetComponent<Renderer>().material;
    }

    public void SetPaintBrushShader(string name)
    {
        mPaintMat = new Material(Shader.Find(name));
    }

    public bool DrawPoint(Vector3 worldPos, Color color, Vector2 scale)
    {
        Debug.Log("2#");
        // Needs a main camera; the ray runs from it through worldPos.
        Ray ray = new Ray( Camera.main.transform.position,( worldPos - Camera.main.transform.position).normalized );
        return DrawPoint(ray, color, scale);
    }

    /// <summary>
    /// Returns true if any hit along the ray was on this object's mesh collider.
    /// </summary>
    public bool DrawPoint(Ray ray, Color color, Vector2 scale)
    {
        Debug.Log("3#");
        RaycastHit[] hits;
        bool findAny = false;
        hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];
            MeshCollider meshCollider = hit.collider as MeshCollider;

            // Unity only fills texture coordinates for non-convex MeshColliders, so other
            // colliders and other objects are skipped.
            if (meshCollider == null || meshCollider.gameObject != gameObject || meshCollider.convex)
                continue;
            findAny = true;
            Vector2 pixelPos = hit.textureCoord2;
            // V is flipped to match the top-down pixel matrix: uv (0.25, 0.75) on 256x256 lands at
            // pixel (64, 64).
            RenderToTexture(mRenderTexture, PaintBrush, new Vector2(pixelPos.x * TextureWith, (1.0f - pixelPos.y) * TextureHeigth), color, scale);
			Debug.Log("CurHair");
            // The grid uses unflipped UVs: uv (0.25, 0.75) with 0.2 cells gives U 1, V 3 and index
            // 3*5+1 = 16.
            int tilePosU = (int)(pixelPos.x / mTileLocationSize.x);
            int tilePosV = (int)(pixelPos.y / mTileLocationSize.y);
            int locatioin = tilePosV * mFillNumU + tilePosU;
            // Each cell is counted once, so painting the same area again does not raise the rate.
            if (!mFillSign[locatioin])
            {
                mFillSign[locatioin] = true;
                mCurFillCount++;
            }
            Debug.DrawLine(ray.origin, hit.point, Color.red, 1.0f);
        }

        return findAny;
    }


    /// <summary>
    /// Stamps red at full brush size straight from a UV, with no raycast and no fill tracking, so
    /// it never moves IsFinishDraw.
    /// </summary>
    public bool Draw(Vector2 uv)
    {
        RenderToTexture(mRenderTexture, PaintBrush, new Vector2(uv.x * TextureWith, (1.0f - uv.y) * TextureHeigth), Color.red, Vector2.one);
        return true;

    }

    public bool IsFinishDraw()
    {
        Debug.Log("Draw Rate:" + (float)mCurFillCount / (float)mFillSign.Length);
        // 20 marked cells of 25 give 0.8; with the default FillRate of 1 every cell must be
        // marked.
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
            mCanvasMaterial.SetFloat("_IsBlendToTarget", 1);
    }

    /// <summary>
    /// Resets both the painted pixels and the fill progress; ClearDrawRender below wipes only the
    /// pixels.
    /// </summary>
    public void Clear()
    {
        if (mRenderTexture)
            ClearTexture(mRenderTexture, ClearColor);

        if (mFillSign != null)
            for (int i = 0; i < mFillSign.Length; i++)
                mFillSign[i] = false;
		mCurFillCount = 0;
	}
	
	public void ClearDrawRender()
	{
		if(mRenderTexture)
			ClearTexture(mRenderTexture,ClearColor);
	}

	public void SetTargetTexture(string path)
	{
		if(mCanvasMaterial!=null)
			mCanvasMaterial.SetTexture("_TargetTex", Resources.Load<Texture>(path));
	}

    public void SetOriginTexture(string path)
    {
        if (mCanvasMaterial != null)
            mCanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>(path));
    }

	/// <summary>
	/// Needs a canvas material with "_MainTex" set; the result is read at that texture's size into
	/// savedTexture, which must be at least that large. The reference itself is not reassigned.
	/// </summary>
	public void SaveResultToTexture(ref Texture2D savedTexture)
	{
		Material material = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));
		material.SetTexture("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
		material.SetTexture("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
		material.SetTexture("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
		material.SetFloat("_BeginDraw", 1);
		
		Texture tex = mCanvasMaterial.GetTexture("_MainTex");
		RenderTexture temp = RenderTexture.active;
		RenderTexture renderTex = new RenderTexture(tex.width, tex.height, 0, RenderTextureFormat.ARGB32);
		renderTex.Create();
		RenderTexture.active = renderTex;
		GL.PushMatrix();
		GL.LoadPixelMatrix(0, renderTex.width, renderTex.height, 0);
		Graphics.DrawTexture(new Rect(0, 0, tex.width, tex.height), tex, material);
		GL.PopMatrix();
		
		Texture2D newTexture = savedTexture;
		// ReadPixels copies from the active render texture, so it must run before the previous
		// target is restored.
		newTexture.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
		newTexture.Apply();
		
		RenderTexture.active = temp;
		// The temporary render texture and material are freed on each call.
		renderTex.Release();
		Destroy(renderTex);
		Destroy(material);
	}
}
