using UnityEngine;

/// <summary>
/// HairCanvas's painting on the UV space of a mesh, used for nails, skin, oil and foam; callers
/// may also clear any render texture, e.g. the one bound to the material's _DrawTex.
/// </summary>
public class XMCanvas : HairCanvas
{
    public new void ClearTexture(RenderTexture rtt, Color color)
    {
        base.ClearTexture(rtt, color);
    }
}
