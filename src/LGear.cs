/*
 * Every late frame, sets this object's world rotation to the inverse of its parent's, so it turns
 * opposite to the parent.
 */
using UnityEngine;

public class LGear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate () {
		Quaternion quat = transform.parent.rotation;
		float angle;
		Vector3 axis;
		quat.ToAngleAxis(out angle, out axis);
		
		transform.rotation = Quaternion.AngleAxis(-angle, axis);
	}
}
