/*
 * Trigger area that, while enabled, tells balls entering or leaving it to toggle wind. Every
 * physics step a ball stays inside, it also adds power along the parent's up direction to that
 * ball's velocity.
 */
using UnityEngine;

public class FanZone : MonoBehaviour {
	public bool myEnabled = true;
	
	public float power = 1.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MyEnabled(bool a_value)
	{
		myEnabled = a_value;
		// Disabling the collider too stops the trigger callbacks from firing at all.
		this.collider.enabled = a_value;
	}
	
	void OnTriggerEnter(Collider other)
	 {
		if(other.gameObject.name.StartsWith("Ball") == true && myEnabled == true)
		{
			other.gameObject.SendMessage("SetWind", true);
		}
	}
	
	void OnTriggerExit(Collider other)
	 {
		if(other.gameObject.name.StartsWith("Ball") == true && myEnabled == true)
		{
			other.gameObject.SendMessage("SetWind", false);
		}
	}
	
	
	void OnTriggerStay(Collider other)
	 {
		if(other.gameObject.CompareTag("Ball") == true && myEnabled == true)
		{
			// The push uses the parent's rotation, so rotating the fan object aims the airflow.
			other.gameObject.transform.rigidbody.velocity += transform.parent.rotation* Vector3.up * power;
		}
	}
}
