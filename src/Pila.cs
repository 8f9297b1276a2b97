/*
 * Spins this object about Z at speed degrees per second. When an object whose name starts with
 * "Ball" hits it, it spawns iskraPrefab at the first contact, sends the ball SetDead and plays the
 * saw sound.
 */
using UnityEngine;

public class Pila : MonoBehaviour {

	private float angle;
	public GameObject iskraPrefab;
	public float speed = -500.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		angle += Time.deltaTime * speed;		
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.name.StartsWith("Ball")) {
			Vector3 normal = other.contacts[0].normal;
			Vector3 point = other.contacts[0].point;
			
			// Negating the normal turns the spark to face away from the contact normal.
			float angle = Mathf.Atan2(-normal.y, -normal.x);
			
			Quaternion rotateQuat = Quaternion.AngleAxis(angle*Mathf.Rad2Deg, Vector3.forward);
			
			Instantiate(iskraPrefab, point + new Vector3(0,0,-3), rotateQuat);
			
			other.collider.gameObject.SendMessage("SetDead");
			SoundManager.PlayAudio("ball_dead_saw");
		}
	}
}
