/*
 * Stops any object whose name starts with Ball dead when it collides with this object.
 */
using UnityEngine;

public class Magnit : MonoBehaviour {
	
	void Start()
	{
		
	}
	
	void Update () 
	{
	}
	
	void OnCollisionEnter(Collision other)
    {
		if(other.gameObject.name.StartsWith("Ball"))
		{
			other.rigidbody.velocity = Vector3.zero;
		}
    }
}
