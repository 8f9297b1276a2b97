/*
 * Spins the entrance about z and pulls an entering ball toward its centre through a SpringJoint on
 * a new instance of thePrefab. While the ball stays inside, its sprites shrink and fade with
 * distance. Within 15 units it is moved to the exit, launched along the exit's x axis at speed
 * 1400, renamed TeleportedBall and set to ignore the exit's collider; with no exit, the ball is
 * destroyed.
 */
using UnityEngine;

public class TeleportEnter : MonoBehaviour 
{
	public GameObject exit;
	
	public GameObject thePrefab;
	
	public GameObject lunkaRotateObject;
	
	float angle = 0;
	public float speed = -100;
	
	public bool myEnabled = true;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        angle += Time.deltaTime * speed;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
	
	void OnTriggerEnter(Collider collider) 
	{
		if (collider.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			Vector3 ballPos = collider.transform.position;
			
			// The ball sits at the centre, 5 units toward negative z, while the joint is built,
			// and is then put back at its entry point.
			collider.gameObject.transform.position = 
			transform.position + new Vector3(0.0f, 0.0f, -5.0f);
			
			// A joint is created only when none exists, so a second ball entering meanwhile is not
			// attached.
			if (lunkaRotateObject == null)
			{
				lunkaRotateObject = Instantiate(thePrefab, transform.position, transform.rotation) as GameObject;
				if (lunkaRotateObject != null)
				{
					SpringJoint joint = lunkaRotateObject.GetComponent<SpringJoint>();
					if (joint != null)
					{
						joint.connectedBody = collider.gameObject.rigidbody;
					}
				}
			}
			
			audio.Play();
			
			collider.transform.position = ballPos;
			
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			// Above speed 100, velocity is cut by 0.2% on each physics step while the ball is
			// inside.
			if (other.gameObject.transform.rigidbody.velocity.magnitude > 100)
			{
				other.gameObject.transform.rigidbody.velocity *= 0.998f;
			}
		
			float dist = (other.transform.position - transform.position).magnitude;
			float factor = dist / 128.0f;
			// Scale and colour go from 1 at 128 units down to 0.25 at the centre; a distance of 64
			// gives 0.5*0.75 + 0.25 = 0.625.
			factor = factor * 0.75f + 0.25f;
			
			tk2dSprite[] sprites = other.gameObject.GetComponentsInChildren<tk2dSprite>();
			
			for (int i=0; i<sprites.Length; i++)
			{
				sprites[i].scale = new Vector3(factor, factor, 1);
				sprites[i].color = new Color(factor, factor, factor, factor);
			}
			
			// Under 15 units the joint object is destroyed, and full size and colour are restored
			// before launch.
			if (dist < 15)
			{
				Object.DestroyObject(lunkaRotateObject);
				lunkaRotateObject = null;
			
				if (exit != null)
				{
					float z = other.gameObject.transform.position.z;
				
					Vector3 p = exit.transform.position;
					p.z = z;
					
					other.gameObject.transform.position = p;
					
					for (int i=0; i<sprites.Length; i++)
					{
						sprites[i].scale = new Vector3(1, 1, 1);
						sprites[i].color = new Color(1, 1, 1, 1);
					}

					other.rigidbody.velocity = (exit.transform.rotation * new Vector3(1, 0, 0)) * 1400;

					// The new name stops this trigger from handling the ball again until
					// TeleportExit renames it.
					other.name  = "TeleportedBall";
					
					Physics.IgnoreCollision(other.transform.collider, exit.transform.collider);
				}
				else
				{
					Object.DestroyObject(other.gameObject);
				}
			}
      }
	}
}
