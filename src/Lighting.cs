/*
 * Hazard for balls. While enabled, a ball colliding spawns a spark at the contact point, gets
 * SetDead and plays a sound, and a ball entering it as a trigger is destroyed. MyEnable fades it
 * out, turns it into a trigger and destroys it after one second.
 */
using UnityEngine;

public class Lighting : MonoBehaviour {
	public GameObject iskraPrefab;
	bool myEnabled = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MyEnable(bool value)
	{
		var sprite = GetComponent<tk2dBaseSprite>();
		myEnabled = value;
		sprite.SetAlpha(0, -3);
		Object.Destroy(gameObject, 1);
		collider.isTrigger = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name.StartsWith("Ball") && myEnabled) {
			Object.DestroyObject(other.gameObject);			
		}
	}
	void OnCollisionEnter(Collision other) {
		
		if(other.gameObject.name.StartsWith("Ball") && myEnabled){
			// Only the first contact point is used to place and aim the spark.
			Vector3 dir = other.contacts[0].normal;
			Vector3 point = other.contacts[0].point;
			float angle = Mathf.Atan2(-dir.y, -dir.x);
			Quaternion quaternion = Quaternion.AngleAxis(Mathf.Rad2Deg * angle, Vector3.forward);
			Object.Instantiate(iskraPrefab, point + new Vector3(0, 0, -3), quaternion);
			other.collider.gameObject.SendMessage("SetDead");
			SoundManager.PlayAudio("ball_dead_laser");
		}
	}
}
