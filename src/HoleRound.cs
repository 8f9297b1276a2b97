/*
 * Pulls balls toward the hole's centre on each trigger callback, with strength set by the
 * callback. A ball within 24 units is captured: it is silenced, moved to the HolePhysics layer,
 * darkened, shrunk and stored as ballInLunka. Once a ball is captured, the next callback from any
 * other collider fades it out and makes it a trigger.
 */
using UnityEngine;
public class HoleRound : MonoBehaviour 
{
	public GameObject ballInLunka;
	public bool myEnabled = true;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	 void OnTriggerEnter(Collider other)
	 {
		CorrectDirection(other, 0.75f);
	 }
	
	void OnTriggerStay(Collider other)
	 {
		CorrectDirection(other, 0.25f);
	}
	
	
	void OnTriggerExit(Collider other)
	 {	
		     CorrectDirection(other, 1.0f);
	}
	
	
	
	void CorrectDirection(Collider other, float power)
	{
		if(ballInLunka != null && ballInLunka != other.gameObject)
		{
			ballInLunka.collider.isTrigger = true;
			tk2dSprite sprite = ballInLunka.GetComponent<tk2dSprite>();
			if(sprite != null)
			{
				sprite.SetAlpha(0, -2);
			}
		}
		
		if(other.gameObject.name.StartsWith("Ball") == true && myEnabled == true)
		{
			float speed = other.rigidbody.velocity.magnitude;
			Vector3 dir = transform.position - other.transform.position;
			// The pull toward the centre scales with current speed, and the next lines restore the
			// length. For example, speed 50 with power 0.25 adds 12.5 toward the centre, then the
			// length is reset to 50.05, so mostly the direction changes.
			other.rigidbody.velocity += dir.normalized * speed * power;
			if(speed <100.0f)
				speed += 0.05f;
			other.rigidbody.velocity = other.rigidbody.velocity.normalized * speed;
			
			if(dir.magnitude < 24.0f)
			{
				other.gameObject.SendMessage("StopSound");
				audio.Play();
				other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
				tk2dSprite sprite = other.gameObject.GetComponent<tk2dSprite>();
				if(sprite != null)
				{
					sprite.SetLightness(0.7f, -1.5f);
					sprite.SetScale(0.85f, -1.0f);
				}
				ballInLunka = other.gameObject;
			}
		}
	}
}
