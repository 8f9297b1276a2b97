/*
 * When hit by an object whose name starts with BallInLunka, renames it Ball and destroys one
 * LunkaRotateObject(Clone) on the next Update.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	#region Fields (1) 

    private bool destroy;

	#endregion Fields 

	#region Methods (3) 

	// Use this for initialization
	void Start ()
    {
	
	}
    
	// Update is called once per frame
	void Update ()
    {
	    // The flag moves the destroy into Update and is cleared whether or not an object was
	    // found.
	    if (destroy)
	    {
			GameObject go = GameObject.Find("LunkaRotateObject(Clone)");
	        if (go != null)
	        {
				DestroyObject(go);
	        }
	        destroy = false;
	    }
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name.StartsWith("BallInLunka"))
		{
			other.gameObject.name = "Ball";
			destroy = true;
		}
	}
	#endregion Methods
}
