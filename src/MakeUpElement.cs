/*
 * Pairs a GameObject with a Texture2D and an isSaved flag that starts false; the one-argument
 * constructor creates a texture with the same width and height as the renderer's _MainTex.
 */
using UnityEngine;

public class MakeUpElement
{
    public GameObject target;
    public Texture2D saveTexture;
    public bool isSaved;

    public MakeUpElement(GameObject oj, Texture2D texture)
    {
        target = oj;
        saveTexture = texture;
        isSaved = false;
    }

    public MakeUpElement(GameObject oj)
    {
        target = oj;
        Texture old = target.GetComponent<Renderer>().material.GetTexture("_MainTex");
        saveTexture = new Texture2D(old.width, old.height);
        isSaved = false;
    }
}
