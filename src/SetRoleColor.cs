/*
 * Chooses character textures from the parent object's name, loads them from Resources, and assigns
 * them as the main texture of the first material on child renderers named head and body.
 */
using UnityEngine;

public class SetRoleColor : MonoBehaviour {

	protected Material head;
	protected Material body;
	protected string path = "Entities/Character/Texture/";

	// Use this for initialization
	void Start () {

		// Renderer.materials gives per-renderer material instances, so the texture change affects
		// only this character.
		head = WJUtils.FindGameObjectByName (this.gameObject, "head").GetComponent<Renderer>().materials[0];
		body = WJUtils.FindGameObjectByName (this.gameObject, "body").GetComponent<Renderer>().materials[0];

		string parentName = transform.parent.name;
		string _headStr = "Quee_head_";
		string _bodyStr = "Quee_body_";

		// 1001_Root adds "d", and 1002_Root and 1003_Root add "02_d" and "03_d". Any other parent
		// name leaves the bare prefixes, which are still loaded.
		switch (parentName)
			{
			case "1001_Root":
				_headStr += "d";
				_bodyStr += "d";
				break;
			case "1002_Root":
				_headStr += "02_d";
				_bodyStr += "02_d";
				break;
			case "1003_Root":
				_headStr += "03_d";
				_bodyStr += "03_d";
				break;
			}
			Texture texture;
        Debug.Log( "Path: " + path + _headStr);
       texture = Resources.Load<Texture>(path + _headStr);
       head.SetTexture("_MainTex",texture);
       texture = Resources.Load<Texture>(path + _bodyStr);
        body.SetTexture("_MainTex", texture);

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
