/*
 * Hides or fades tk2d sprites across the scene, leaving out any sprite named BG and the sprite on
 * this component's own GameObject. Start can zero those sprites' alpha and call SetAlpha(1f, 2) on
 * them. It then adds copyAlphaFromParent to every text mesh so that text follows its parent
 * sprite's alpha each frame. FadeOut and FadeOff use the same filter: FadeOut calls SetAlpha(0f,
 * -2), and FadeOff zeroes alpha at once.
 */
using UnityEngine;

public class AlphaManager : MonoBehaviour {

	public bool isVisibleOnStart;
	
	void Start () 
	{
		if(!isVisibleOnStart)
		{
			// FindObjectsOfType returns only active objects, so sprites that are inactive at Start
			// keep their alpha.
			tk2dSprite[] allSprites = (tk2dSprite[])Object.FindObjectsOfType(typeof (tk2dSprite));
			foreach (tk2dSprite sprite in allSprites) 
			{
            	if(sprite.name == "BG")
					continue;
            	if(sprite.gameObject != this.gameObject)
            	{
					Color tempColor = sprite.color;
					tempColor.a = 0;
					sprite.color = tempColor;
					sprite.SetAlpha(1f,2);
            	}
       		}
		}
		
		
		tk2dTextMesh[] allMeshes = (tk2dTextMesh[])Object.FindObjectsOfType(typeof (tk2dTextMesh));
		foreach (tk2dTextMesh mesh in allMeshes)
		{
			mesh.gameObject.AddComponent<copyAlphaFromParent>();
		}
	}
    
    void Update ()
    {
	}
	
	void FadeOut()
	{
		tk2dSprite[] allSprites = (tk2dSprite[])Object.FindObjectsOfType(typeof (tk2dSprite));
		foreach (tk2dSprite sprite in allSprites) 
		{
           	if(sprite.name == "BG")
				continue;
           	if(sprite.gameObject != this.gameObject)
           	{
				sprite.SetAlpha(0f, -2);
           	}
       	}
	}
	
	void FadeOff()
	{
		tk2dSprite[] allSprites = (tk2dSprite[])Object.FindObjectsOfType(typeof (tk2dSprite));
		foreach (tk2dSprite sprite in allSprites) 
		{
           	if(sprite.name == "BG")
				continue;
           	if(sprite.gameObject != this.gameObject)
           	{
				Color tempColor = sprite.color;
				tempColor.a = 0;
				sprite.color = tempColor;
           	}
       	}
       	
       	// Text alpha is zeroed and committed here; for text under a tk2dSprite,
       	// copyAlphaFromParent rewrites it every frame from the parent, which is also at zero by
       	// then.
       	tk2dTextMesh[] allMeshes = (tk2dTextMesh[])Object.FindObjectsOfType(typeof (tk2dTextMesh));
		foreach (tk2dTextMesh mesh in allMeshes)
		{
			Color tempColor = mesh.color;
			tempColor.a = 0;
			mesh.color = tempColor;
			mesh.Commit();
		}
	}

}
