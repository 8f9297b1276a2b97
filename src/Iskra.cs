using UnityEngine;

public class Iskra : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		if(sprite != null) {
			sprite.Play("Create");
			// The spark destroys itself once the Create animation completes.
			sprite.animationCompleteDelegate = HitCompleteDelegate;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
			Object.DestroyObject(gameObject);
	}
}
