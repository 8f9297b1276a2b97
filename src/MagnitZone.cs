/*
 * Always-on weak steering: each trigger event adds a pull toward the center of 0.25% of the ball's
 * speed, then restores that speed, plus 0.05 while under 500. A ball at rest has no direction and
 * is left still.
 */
using UnityEngine;

public class MagnitZone : MonoBehaviour {
	void Start(){
		
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) 
	{
	    CorrectDirection(other, 0.0025f);
	}
	
	void OnTriggerStay(Collider other)
	{
	    CorrectDirection(other, 0.0025f);
	}
	
	void OnTriggerExit(Collider other) 
	{
		CorrectDirection(other, 0.0025f);
	}
	
	void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.CompareTag ("Ball")) {
			float velocity = other.rigidbody.velocity.magnitude;
			Vector3 distV = this.transform.position - other.transform.position;
			other.rigidbody.velocity += distV.normalized * velocity * power;
			
			if (velocity < 500) {
				velocity += 0.05f;
			}

			other.rigidbody.velocity = other.rigidbody.velocity.normalized * velocity;
		}
	}
	
}
