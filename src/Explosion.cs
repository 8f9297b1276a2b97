/*
 * Plays the Explose animation and sound on spawn, gives the sound a random pitch, and destroys the
 * object when the animation completes.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		if(sprite != null) {
			sprite.Play("Explose");
			sprite.animationCompleteDelegate = HitCompleteDelegate;
		}
		AudioSource audio = SoundManager.PlayAudio("Explose", 0.75f);
		if(audio != null) {
			// Random.value is in 0..1, so the pitch lands between 0.75 and 1.25.
			audio.pitch = 1.0f + (Random.value - 0.5f) * 0.5f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		Object.DestroyObject(this.gameObject);
	}
}
