using UnityEngine;

public class pageController : MonoBehaviour {

	public GameObject slider;
	public GameObject hole;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Marks the named hole as filled and resets every other sprite below to an empty hole.
	/// </summary>
	void SetActive(string a_name){
		 tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite sprite in sprites){
			if(sprite.name == a_name){
				sprite.spriteId = sprite.GetSpriteIdByName("BallInHole");//BallInHole
			}
			else{
				sprite.spriteId = sprite.GetSpriteIdByName("Hole");//Hole
			}
		}
	}

}
