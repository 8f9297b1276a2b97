/*
 * Slows Ball-tagged bodies in the trigger by multiplying their velocity by power on entry, on each
 * stay call and on exit. It also sets the Ball component's sand flag on entry and clears it on
 * exit.
 */
using UnityEngine;

public class Sand : MonoBehaviour {
	
	public float power = 0.9998f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		CorrectDirection(other, power);
		if(other.gameObject.CompareTag("Ball")){
			Ball ball = other.gameObject.GetComponent<Ball>();
			if(ball!=null){
				ball.SetOnSand(true);
			}
		}
	}
	
	void OnTriggerStay(Collider other){
		CorrectDirection(other, power);
	}
	
	void OnTriggerExit(Collider other){
		CorrectDirection(other, power);
		if(other.gameObject.CompareTag("Ball")){
			Ball ball = other.gameObject.GetComponent<Ball>();
			if(ball!=null){
				ball.SetOnSand(false);
			}
		}
	}
	
	void CorrectDirection(Collider other, float power){
		if(other.gameObject.CompareTag("Ball")){
			// Stay calls compound, so 100 calls at 0.9998 leave about 0.98 of the speed.
			other.rigidbody.velocity*=power;
		}
	}
}
