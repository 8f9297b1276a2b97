/*
 * Each diamond adds itself to a shared static count on Start. When a ball first touches it, it
 * plays a sound chosen by how many diamonds remain and decrements the count. It then runs two
 * chained tweens, growing and then shrinking to zero, before destroying itself.
 */
using UnityEngine;

public class DiamondScript : MonoBehaviour {
	public static int count = 0;
	bool myEnabled = true;

	// Use this for initialization
	void Start () {
		count ++;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name.StartsWith("Ball") == true && myEnabled == true) {
				// Clearing myEnabled blocks repeat hits while the tweens are still running.
				myEnabled = false;
				iTween.ScaleBy(gameObject, iTween.Hash("x",1.4, "y",1.4, "easeType", "easeOutCubic", "speed", 5, "oncomplete", "OnTweenComplete"));

			// count still includes this diamond here, so the last remaining one plays Diamond3 and
			// the one before it Diamond2.
			if( count == 2)
				SoundManager.PlayAudio("Diamond2", 0.35f);
			else if( count == 1)
				SoundManager.PlayAudio("Diamond3", 0.35f);
			else
			SoundManager.PlayAudio("Diamond1", 0.35f);
			count --;
		}
	}
	
	  void OnTweenComplete()
 {
	iTween.ScaleBy(gameObject, iTween.Hash("x",0.0, "y",0.0, "easeType", "easeOutCubic", "speed", 3, "oncomplete", "OnTweenComplete2"));
  }
    void OnTweenComplete2()
 {
	Object.Destroy(this.gameObject);
  }

}
