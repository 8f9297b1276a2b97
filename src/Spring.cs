using UnityEngine;

public class Spring : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Leaving the spring resets the ball's speed to a fixed 1400 in its current direction,
	/// whatever its incoming speed.
	/// </summary>
	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite>();
			anim.Play("Jump");
			
			audio.Play();
			
			other.rigidbody.velocity = other.rigidbody.velocity.normalized * 1400;
		}
	}
	
}
