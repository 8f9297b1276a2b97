/*
 * Moves the car along m_spline at m_speed curve units per second. On collision it captures balls
 * named Ball( by spawning thePrefab with a SpringJoint tied to the ball, parenting both to the car
 * and marking the ball magnited. BallInLunka stops further captures, frees the zone's balls and
 * every tagged ball, and destroys the spawned joint objects kept in list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarMagnit : MonoBehaviour
{
	#region Fields (6)

	public SplineComponent m_spline;
	public float m_position;
	public GameObject thePrefab;
	public float m_speed = 100;
	/// <summary>
	/// Is 1 when the car faces its path and 0.5 while it is still turning, so the car slows in
	/// bends.
	/// </summary>
	private float rotateFactor = 1;
	private List<GameObject> list = new List<GameObject>();
	/// <summary>
	/// Turn limit in degrees per frame. It is raised to 10 on slow devices so the turn keeps up at
	/// low frame rates.
	/// </summary>
	private float rotateSpeed = 1.5f;

	public bool isRotate = true;

	private bool myEnabled = true;

	#endregion Fields

	#region Methods (8)

	// Use this for initialization
	private void Start()
	{
		if (DeviceUtil.IsSlow())
		{
			rotateSpeed = 10;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		// add delta position (# of curve units per second)
		m_position += m_speed * Time.deltaTime * rotateFactor;

		if (m_spline != null)
		{
			transform.position = m_spline.GetPosition(m_position);
			// The point 0.01 curve units ahead gives the travel direction.
			Vector3 pos = m_spline.GetPosition(m_position + 0.01f);
			Vector3 direction = pos - transform.position;

			if (isRotate)
			{
				float angle = Mathf.Atan2(direction.y, direction.x);

				Quaternion quaternion = Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, quaternion, rotateSpeed);
				// Within 1 degree the car counts as aligned and moves at full speed.
				if (Quaternion.Angle(transform.rotation, quaternion) < 1)
				{
					rotateFactor = 1;
				}
				else
				{
					rotateFactor = 0.5f;
				}

                
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		// Every colliding body is stopped, captured or not.
		other.rigidbody.velocity = Vector3.zero;
		if (other.gameObject.name.StartsWith("Ball(") && myEnabled)
		{
			// The ball is moved to the car while the joint is set up and put back afterwards.
			Vector3 pos = other.transform.position;
			Transform trans = transform.FindChild("Sphere");
			other.gameObject.transform.position = transform.position;
			other.rigidbody.velocity = Vector3.zero;

			GameObject go = Instantiate(thePrefab, transform.position, transform.rotation) as GameObject;
			if (go != null)
			{
				SpringJoint joint = go.GetComponent<SpringJoint>();
				if(joint != null) {
					joint.connectedBody = other.gameObject.rigidbody;
	                //Мешает шару навестись
					other.gameObject.name = "BallOnCar";
					// The new name fails the Ball( checks, so a held ball is neither captured
					// again nor added back to the zone.
					other.transform.parent = transform;
				}
				go.transform.parent = transform;
				list.Add(go);

				Ball ball = other.gameObject.GetComponent<Ball>();
				if (ball != null)
				{
					ball.magnited = true;
				}

				if (trans != null)
				{
					CarMagnitZone zone = trans.GetComponent<CarMagnitZone>();
					if (zone != null)
					{
						// Taking the ball out of the zone list ends the zone's pull on it.
						zone.RemoveFromList(other.gameObject);
					}
				}
			}
			other.transform.position = pos;
		}
	}

	private void BallInLunka()
	{
		myEnabled = false;
		Transform trans = transform.FindChild("Sphere");
		if (trans != null)
		{
			CarMagnitZone zone = trans.GetComponent<CarMagnitZone>();
			if (zone != null)
			{
				// The zone unparents its balls and names any BallOnCar back to Ball(Clone).
				zone.RemoveFromList();
			}
		}

		//Отваулиться от родителя, иначе комета будет дергано повторять траекторию ходьбы
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].transform.parent = null;
		}
		foreach (GameObject go in list)
		{
			DestroyObject(go);
		}
	}
    #endregion Methods
}
