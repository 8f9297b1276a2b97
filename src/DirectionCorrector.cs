/*
 * Snaps a ball's velocity onto a fixed direction, keeping its speed, when the ball enters this
 * trigger already heading within difAngle degrees of that direction.
 */
using UnityEngine;

public class DirectionCorrector : MonoBehaviour {
	public Vector3 direction = new Vector3(0, -1, 0);
	public float difAngle = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 void OnTriggerEnter(Collider collider)
	 {
		if(collider.gameObject.name.StartsWith("Ball") == true)
		{
			float angle = Mathf.Atan2(collider.rigidbody.velocity.y, collider.rigidbody.velocity.x);
			float angleDir = Mathf.Atan2(direction.y, direction.x);
			// DeltaAngle wraps the difference into -180..180, so 179 and -179 degrees count as 2
			// degrees apart.
			if(Mathf.Abs(Mathf.DeltaAngle(angle * Mathf.Rad2Deg, angleDir * Mathf.Rad2Deg)) < difAngle)
				collider.rigidbody.velocity = direction.normalized * collider.rigidbody.velocity.magnitude;
		}
	}
}
