using UnityEngine;

public class stringAlphaTweak : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RecalcColor();
	}
	
	// Update is called once per frame
	void Update () {
		RecalcColor();
	}
	
	
	/// <summary>
	/// Copies the parent sprite's colour to the text every frame so it fades with the sprite;
	/// Commit applies it.
	/// </summary>
	void RecalcColor()
	{
		Transform par = this.transform.parent;
		if (par == null) return;
		tk2dSprite parSprite = par.GetComponent<tk2dSprite>();
		
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if (textMesh != null && parSprite != null )
		{
			textMesh.color = parSprite.color;			
			textMesh.Commit();

		}
	}
}
