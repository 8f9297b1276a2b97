/*
 * Moves controlledObject around this object's position on a circle of the given radius, advancing
 * currentAngle by speed radians per second, and turns it along the radius plus correctionAngle
 * degrees.
 */
using UnityEngine;

public class ObjectMoveCircle : MonoBehaviour {

	public float currentAngle = 0;
	public float radius = 100.0f;
	public float speed = 1.0f;
	public GameObject controlledObject;
	public float correctionAngle = 170;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		currentAngle += speed*Time.deltaTime;
		
		Vector3 manPos = transform.position;
		Vector3 ballRelative = Vector3.zero;
		// Sin for x and cos for y put angle 0 straight above the centre: angle 0 gives offset (0,
		// radius), Atan2 gives 90 and the rotation is 90 + 170 = 260 degrees.
		ballRelative.x = Mathf.Sin(currentAngle)*radius;
		ballRelative.y = Mathf.Cos(currentAngle)*radius;
		if(controlledObject!=null) {
			controlledObject.transform.position = manPos + ballRelative;		
			float rot = Mathf.Atan2(ballRelative.y, ballRelative.x);
			controlledObject.transform.rotation = Quaternion.AngleAxis(rot*Mathf.Rad2Deg + correctionAngle, Vector3.forward);
		}
	}
}
