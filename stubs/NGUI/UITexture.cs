// Stands in for NGUI's UITexture: a widget showing a whole texture, or a part of it by uvRect.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture
    {
        get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
        set { mTexture = value; }
    }

    public override Material material { get { return mMat; } set { mMat = value; } }

    public Rect uvRect { get { return mRect; } set { mRect = value; } }

    /// <summary>Snaps to whole pixels and, for simple and filled textures, takes the size of the shown part.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex != null && (type == Type.Simple || type == Type.Filled))
            SetDimensions(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
    }
}
