/*
 * Works as a one-shot switch: the first Ball-named object to enter swaps the sprite to
 * PushButtonOn, plays the attached AudioSource and calls MyEnable(true) on thePrefab's
 * LunkaScript. After that, myEnable blocks every later entry.
 */
using UnityEngine;

public class PushButton : MonoBehaviour {

	public GameObject thePrefab;
	public bool myEnable = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(myEnable) return;
		if(other.gameObject.name.StartsWith("Ball")) {
			tk2dSprite tSprite = GetComponent<tk2dSprite>();
			tSprite.spriteId = tSprite.GetSpriteIdByName("PushButtonOn");
			myEnable = true;
			
			audio.Play();
			
			//Prefab Lunka
			LunkaScript lunkaScript = thePrefab.GetComponent<LunkaScript>();
			if(lunkaScript!=null){
				lunkaScript.MyEnable(true);
			}
		}
	}
}
