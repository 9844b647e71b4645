/*
 * Each frame, moves this object onto the child named "1001" under whichever of manual or auto is
 * active, preferring manual, and keeps its rotation at zero. When neither is active it stops early
 * and the object stays where it was.
 */
using UnityEngine;

public class BodyParticle : MonoBehaviour {

    protected GameObject target;
    public GameObject manual;
    public GameObject auto;
    protected GameObject shadow;

	// Use this for initialization
	void Start () {
        shadow = WJUtils.FindGameObjectByName(gameObject,"shadow");
	}
	
	// Update is called once per frame
	void Update () {
        if (manual.activeSelf)
        {
            target = WJUtils.FindGameObjectByNameInAllChildren(manual, "1001");
        }
        else if (auto.activeSelf)
        {
            target = WJUtils.FindGameObjectByNameInAllChildren(auto, "1001");
        }
        else { return; }

        if (target != null)
        {
            transform.position = target.transform.position;
            transform.eulerAngles = Vector3.zero;
        }
        if (manual.activeSelf || auto.activeSelf)
        {
            // The shadow is looked up once in Start, so a missing child leaves it null for good
            // and this step is skipped.
            if (shadow!=null)
            {
                shadow.SetActive(true); 
            }
           
        }
	}
}
