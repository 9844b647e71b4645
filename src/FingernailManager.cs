/*
 * Finds a hand model's nail meshes by fixed child names. Each finger root, "A_0" to "A_4", holds
 * five alternative shapes, "shape_01" to "shape_05". Init stores the root and adds an XMCanvas to
 * all 25 shapes. It must run before ShowFinger, whose FingernailElement constructor reads that
 * component. ShowFinger makes one shape visible per finger and wraps it, and RefreshMeshCollider
 * rebakes every shape's collider from its skinned pose.
 */
using UnityEngine;

/// <summary>
/// The finger nail element.
/// </summary>
public class FingernailElement
{
    public GameObject ShapeObject;
	public XMCanvas FingerCanvas;
	public Material FingerChartlet;
	public GameObject RingBindObject;
	public GameObject ParticleObject;
	public FingernailManager.E_FingernailType FingerType;
	public FingernailManager.E_FingernailShape FingerShape;
	public Texture2D saveTexture;
	public bool isSaved;
    public bool isDirty = false;
    public string CurWearRing;

    public FingernailElement(GameObject oj, FingernailManager.E_FingernailType type, FingernailManager.E_FingernailShape shape, GameObject particleObj)
    {
        ShapeObject = oj;
        FingerCanvas = ShapeObject.GetComponent<XMCanvas>();
		// The renderer needs at least two materials: slot 1 is used as the paintable canvas
		// material and slot 0 as the chartlet material.
		FingerCanvas.CanvasMaterial = ShapeObject.GetComponent<Renderer>().materials[1];
		FingerChartlet = ShapeObject.GetComponent<Renderer>().materials[0];
		FingerType = type;
		FingerShape = shape;
		ParticleObject = particleObj;

        string fingerName = oj.transform.parent.name;
        // The parent name must have a number after its first underscore; for a parent named "A_2"
        // the index is 3, which gives "location_ring_03".
        int index = int.Parse(fingerName.Split('_')[1])+1;
        string ringBindName = "location_ring_0" + index;
        Debug.Log("ringBindName ======== " + ringBindName);
        // Searched from three levels above the shape; ShowFinger then replaces this result with a
        // search from the whole finger root.
        RingBindObject = WJUtils.FindGameObjectByNameInAllChildren(oj.transform.parent.parent.parent.gameObject, ringBindName);
        Debug.Log("RingBindObject ======== " + RingBindObject);

        Texture texture = FingerCanvas.CanvasMaterial.GetTexture("_MainTex");
		// Blank buffer with the same width and height as the canvas material's main texture.
		saveTexture = new Texture2D(texture.width, texture.height);
    }
}

public class FingernailManager
{
	public enum E_FingernailType
	{

		eThumb,
		eIndex,
		eMiddle,//middleFinger
		eFourth,//ringFinger
		eLittle,//smallFinger
		/// <summary>
		/// Trailing entry whose value equals the number of real entries, five.
		/// </summary>
		Count,
	}

	public enum E_FingernailShape
	{
		eShape1,
		eShape2,
		eShape3,
		eShape4,
		eShape5,
		Count,
	}

	static public GameObject mFingerRoot = null;

	static public void Init(GameObject root)
	{
		mFingerRoot = root;
		GameObject mHandRoot = WJUtils.FindGameObjectByName(mFingerRoot, "P003_Hand");
		for (int i = 0; i < 5; i++)
		{
			GameObject mFingerBase = WJUtils.FindGameObjectByName(mHandRoot, "A_" + i);
			for (int j = 0; j < 5; j++)
			{
				GameObject mFingerShape = WJUtils.FindGameObjectByName(mFingerBase, "shape_0" + (j + 1));
				mFingerShape.AddComponent<XMCanvas>(); 
			}
		}
	}

	static public FingernailElement ShowFinger(E_FingernailType type, E_FingernailShape shape)
	{
		FingernailElement element = null;

		int i = (int)type;
		// Shapes are named from 1, so eShape1 maps to "shape_01". A value with no matching shape,
		// such as Count giving 6, leaves every shape inactive and returns null.
		int j = (int)shape+1;

		GameObject mHandRoot = WJUtils.FindGameObjectByName(mFingerRoot, "P003_Hand");
		GameObject mFingerBase = WJUtils.FindGameObjectByName(mHandRoot, "A_" + i);

		GameObject mFingerParticle = WJUtils.FindGameObjectByNameInAllChildren(mFingerRoot, "finger_" + (i));
		for(int jj=0;jj<5;jj++)
		{
			GameObject mFingerShape = WJUtils.FindGameObjectByName(mFingerBase, "shape_0" + (jj + 1));
			if (jj + 1 == j)
			{
				mFingerShape.SetActive(true);

				element = new FingernailElement(mFingerShape, type, shape, mFingerParticle);

                // Overwrites the ring anchor found in the constructor, using the finger index plus
                // one; for example, eIndex finds "location_ring_02".
                element.RingBindObject = WJUtils.FindGameObjectByNameInAllChildren(mFingerRoot, "location_ring_0" + (i + 1));
            }
			else
			{
				mFingerShape.SetActive(false);
			}
		}

		return element;
	}

    static public void RefreshMeshCollider()
    {
        GameObject mHandRoot = WJUtils.FindGameObjectByName(mFingerRoot, "P003_Hand");
        for (int i = 0; i < 5; i++)
        {
            GameObject mFingerBase = WJUtils.FindGameObjectByName(mHandRoot, "A_" + i);
            for (int j = 0; j < 5; j++)
            {
                GameObject mFingerShape = WJUtils.FindGameObjectByName(mFingerBase, "shape_0" + (j + 1));
                MeshCollider meshCollider = mFingerShape.GetComponent<MeshCollider>();
                SkinnedMeshRenderer meshRenderer = mFingerShape.GetComponent<SkinnedMeshRenderer>();
                // A new Mesh is baked on every call so the collider follows the current skinned
                // pose, which means each call allocates 25 meshes.
                Mesh mesh = new Mesh();
                meshRenderer.BakeMesh(mesh);
                meshCollider.sharedMesh = mesh;
            }
        }
    }
}
