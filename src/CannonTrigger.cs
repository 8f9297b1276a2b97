using UnityEngine;

public class CannonTrigger : MonoBehaviour
{
	#region Methods (3) 

	// Use this for initialization
    void Start()
    {

    }
    
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith("Yadro"))
        {
			// Turns the cannon collision back on for a shot named "Yadro..." leaving the trigger.
			Physics.IgnoreCollision(transform.parent.collider, other, false);
        }
    }
	#endregion Methods 
}
