// Stands in for NGUI's UIAtlas: a material and the list of the sprites cut from its texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial { get { return material; } set { material = value; } }

    public Texture texture { get { return material != null ? material.mainTexture : null; } }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in mSprites)
            if (s != null && s.name == name) return s;
        return null;
    }
}

/// <summary>Stands in for NGUI's UISpriteData: one sprite's place and padding in its atlas.</summary>
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}
