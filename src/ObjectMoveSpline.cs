/*
 * Moves this object along m_spline by advancing m_position at m_speed per second and, when
 * isRotate is set, turns it toward the direction of travel.
 */
using UnityEngine;

public class ObjectMoveSpline : MonoBehaviour {
	
	public SplineComponent m_spline;
	public float m_position;
	public float m_speed = 100.0f;
	private float rotateFactor = 1;
	public bool isRotate = true;
	private bool myEnable = true;

	void Update () {
		if(!myEnable)
			return;
		
		m_position += m_speed * Time.deltaTime * rotateFactor;
		if (m_spline != null)
		{
			transform.position = m_spline.GetPosition(m_position);
			
			Vector3 nextPoint = m_spline.GetPosition(m_position+0.01f);	
			Vector3 relPoint = nextPoint - transform.position;
			
			if(isRotate) {
				float angle = Mathf.Atan2(relPoint.y, relPoint.x);
				
				// Subtracting 90 points local +Y along travel. The turn is capped at 1.5 degrees a
				// frame, and while it is still a degree or more off, travel runs at half speed.
				Quaternion newQuat = Quaternion.AngleAxis(angle*Mathf.Rad2Deg-90, Vector3.forward);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, newQuat, 1.5f);
				
				if(Quaternion.Angle(transform.rotation, newQuat) < 1.0f)
					rotateFactor = 1;
				else
					rotateFactor = 0.5f; //низкая скорость перезапуска

			}			
			
		}
	}
	
	/// <summary>
	/// After this message, Update stops for good, since nothing here sets myEnable back.
	/// </summary>
	void BallInLunka() {
		myEnable = false;
	}
}
