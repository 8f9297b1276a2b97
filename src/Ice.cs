/*
 * Ice block that, when a ball hits it, spawns thePrefab at its own position and an iceBall at the
 * ball's position. The new ball moves opposite to the original, and the block destroys itself once
 * the ball separates.
 */
using UnityEngine;

public class Ice : MonoBehaviour {
	public GameObject thePrefab;
	public GameObject iceBall;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision other){
		if(other.gameObject.name.StartsWith("Ball") == true)
		{
			Object.Instantiate(thePrefab, this.gameObject.transform.position, this.gameObject.transform.rotation);
			GameObject ball = Object.Instantiate(iceBall, other.gameObject.transform.position, other.gameObject.transform.rotation) as GameObject;
			// Reversing the velocity sends the new ball back the way the original came.
			ball.rigidbody.velocity = -other.rigidbody.velocity;
		}
	}
	
	void OnCollisionExit(Collision other){
		if(other.gameObject.name.StartsWith("Ball") == true)
		{
			Object.DestroyObject(this.gameObject);		
		}
	}
}
