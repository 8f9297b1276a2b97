/*
 * Bends the path of Ball-tagged objects toward this trigger's center while myEnabled is set,
 * keeping their speed and adding 0.05 below 100. The pull is 5% of speed on entry and stay, and
 * full speed on exit; for example, speed 10 gives a pull of 0.5 per call.
 */
using UnityEngine;

public class MagnitToCenter : MonoBehaviour {
	
	public bool myEnabled = true;

	void Start(){
		
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) 
	{
	    CorrectDirection(other, 0.05f);
	}
	
	void OnTriggerStay(Collider other)
	{
	    CorrectDirection(other, 0.05f);
	}
	
	void OnTriggerExit(Collider other) 
	{
		CorrectDirection(other, 1);
	}
	
	void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.CompareTag ("Ball") && myEnabled) {
			float velocity = other.rigidbody.velocity.magnitude;
			Vector3 distV = this.transform.position - other.transform.position;
			other.rigidbody.velocity += distV.normalized * velocity * power;
			
			if (velocity < 100) {
				velocity += 0.05f;
			}

			other.rigidbody.velocity = other.rigidbody.velocity.normalized * velocity;
		}
	}
	
}
