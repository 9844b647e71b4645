/*
 * Casts a short ray straight down from this foot each frame. When it touches a collider whose name
 * starts with "Main", it spawns a particle effect named after the foot's first child, then blocks
 * further spawns for half a second.
 */
using UnityEngine;

public class FootColliderTest : MonoBehaviour {

    protected GameObject feetParticlePos;
    protected GameObject Art_Root;
    //等待0。5秒后继续执行
    protected bool isCan = true;

	// Use this for initialization
	void Start () {
        Art_Root = GameObject.Find("Art");
	}
	
	// Update is called once per frame
	void Update () {
        // The ray length is 0.1, so only contact very close below the foot counts.
        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit rayHit;
        if(Physics.Raycast(ray,out rayHit,0.1f))
        {
           Debug.DrawLine(ray.origin, rayHit.point, Color.red); 

           if (rayHit.collider.name.StartsWith("Main")&&isCan)
           {                 
                isCan = false;
                if (transform.childCount != 0)
                {
                    string name = transform.GetChild(0).name;
                    // Drops anything from the first "(" on, so a child named "Step(Clone)" loads
                    // the resource "Particles/P001/Step".
                    name = name.Split('(')[0];
                    ParticleSystem ps = Common.ShowParticles("Particles/P001/" + name, Art_Root, 2);
                    ps.transform.position = new Vector3(transform.position.x, 0.7f, transform.position.z);
                }
               // isCan is restored after 0.5 s even when there is no child, which throttles hits
               // to at most two per second.
               Invoke("ChangeIsCan",0.5f);
           }
        }
	}

    protected void ChangeIsCan()
    {
        isCan = true;
    }
}
