/*
 * Each frame copies the alpha of the parent's tk2dSprite onto this object's tk2dTextMesh and
 * commits it; without a parent, or without either component, it does nothing.
 */
using UnityEngine;

public class copyAlphaFromParent : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () 
	{
		if(transform.parent == null)
			return;
	
		tk2dSprite parent = transform.parent.gameObject.GetComponent<tk2dSprite>();
		tk2dTextMesh mesh = gameObject.GetComponent<tk2dTextMesh>();
		
		if(parent != null && mesh != null)
		{
			Color tempColor = mesh.color;
			tempColor.a = parent.color.a;
			mesh.color = tempColor;
			mesh.Commit();
		}
	}
}
