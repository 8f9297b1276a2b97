/*
 * Ice fragment that starts fading and shrinking after two seconds and gets a random z offset
 * between 0 and 1. Its speed is capped at 100, it drops its rigidbody and collider once slow, and
 * it is destroyed after four seconds.
 */
using UnityEngine;

public class IcePiace : MonoBehaviour {
	float time = 0;
	// Use this for initialization
	void Start () {
		var sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			var action = sprite.SetAlpha(0, -2);
			action.startTime = 2.0f;
			action = sprite.SetScale(0.5f, -1);
			action.startTime = 2.0f;
		}
		transform.position += new Vector3(0, 0, Random.value);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time > 4)
			Object.DestroyObject(gameObject);
		
		if(rigidbody != null)
		{
			if(rigidbody.velocity.magnitude > 100)
				rigidbody.velocity = rigidbody.velocity.normalized * 100;
			
			// The half-second grace period keeps a freshly spawned, still slow piece from losing
			// its physics immediately.
			if(time > 0.5f)
			{
				if(rigidbody.velocity.magnitude < 10)
				{
					Object.Destroy(rigidbody);
					Object.Destroy(collider);
				}
			}
		}
	}
}
