using UnityEngine;

public class TeleportExit : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerExit(Collider other) 
	{
		// A teleported ball leaving the exit gets its "Ball" name back and collides with the exit
		// again.
		if (other.gameObject.name.StartsWith("TeleportedBall"))
        {
			audio.Play();

			other.name  = "Ball(Clone)";
			Physics.IgnoreCollision(other, transform.parent.transform.collider, false );
        }
	}
}
