/*
 * Tracks the objects named Ball( inside this trigger and, each physics step, pulls each one toward
 * the zone's centre. CarMagnit removes captured balls from the list, and BallInLunka calls release
 * everything.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarMagnitZone : MonoBehaviour
{
	#region Fields (3)

	public List<GameObject> list = new List<GameObject>();
	/// <summary>
	/// Distance beyond which a pulled ball is unparented.
	/// </summary>
	public float magnetedRadius = 128;

	#endregion Fields

	#region Methods (6)


    // Use this for initialization
    private void Start ()
    {
        
    }
    
	// Update is called once per frame
	private void Update ()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
		// The Contains check keeps one entry per ball when the trigger is re-entered.
		if (other.gameObject.name.StartsWith("Ball(") 
			&& !list.Contains(other.gameObject))
        {
            list.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
		if (other.gameObject.name.StartsWith("Ball("))
        {
            list.Remove(other.gameObject);
        }
    }

    public void RemoveFromList(GameObject a_object)
    {
        list.Remove(a_object);
    }

	public void RemoveFromList()
	{
		foreach (GameObject go in list)
		{
			go.transform.parent = null;
			// Gives back the name CarMagnit changed, so Ball( checks match the ball again.
			if (go.name == "BallOnCar")
			{
				go.name = "Ball(Clone)";
			}
		}
		// Clearing the list ends every pull.
		list.Clear();
	}

    private void FixedUpdate()
    {
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 dir = transform.position - list[i].transform.position;
			// A constant force of 3000 toward the centre. WakeUp keeps sleeping bodies responding.
			list[i].rigidbody.AddForce(dir.normalized * 3000);
			list[i].rigidbody.WakeUp();

	        // Only the parent link is cut; the ball stays in the list and is still pulled.
	        if ((transform.position - list[i].transform.position).magnitude > magnetedRadius)
	        {
		        list[i].transform.parent = null;
	        }
        }
    }

	#endregion Methods
}
