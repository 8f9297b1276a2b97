/*
 * Advances the object along a spline each frame and turns it toward a point just ahead.
 */
using UnityEngine;

public class SplineTest : MonoBehaviour {
	public SplineComponent m_spline;
	public float m_position = 0.0f;
	public float m_speed = 1.0f;
	
	// Update is called once per frame
	void Update () {
		m_position = m_position + m_speed * Time.deltaTime;
		transform.position = m_spline.GetPosition (m_position);
		
		Vector3 playerprediction = m_spline.GetPosition (m_position + 0.01f);
		Vector3 difference = playerprediction - transform.position;
		float rotAngle = Mathf.Atan2 (difference.y, difference.x);
		// The minus 90 aims the local up axis along travel; turning is capped at 0.5 degrees per
		// frame.
		Quaternion wantedRotation = Quaternion.AngleAxis (Mathf.Rad2Deg * rotAngle-90, Vector3.forward);
		transform.rotation = Quaternion.RotateTowards (transform.rotation, wantedRotation, 0.5f);
	}
}
