using UnityEngine;

public class HoleRoundStopper : MonoBehaviour {
	public bool myEnabled = true;
	public float factor = 0.998f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerStay(Collider other) {
		if(other.gameObject.CompareTag("Ball") && myEnabled)
			other.rigidbody.velocity *= factor;
	}
}
