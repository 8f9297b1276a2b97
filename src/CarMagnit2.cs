/*
 * Moves the car along m_spline like CarMagnit, slowing while it turns to face the path. A
 * colliding ball named Ball( is stopped, parented to the car and marked magnited, with no joint
 * and no renaming. BallInLunka stops captures and unparents the zone's balls and every tagged
 * ball.
 */
using UnityEngine;

public class CarMagnit2 : MonoBehaviour
{
	#region Fields (6)

	public SplineComponent m_spline;
	public float m_position;
	public float m_speed = 100;
	/// <summary>
	/// Halves the speed while the heading is 1 degree or more off the path.
	/// </summary>
	private float rotateFactor = 1;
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
			// The look-ahead of 0.01 curve units sets the facing direction.
			Vector3 pos = m_spline.GetPosition(m_position + 0.01f);
			Vector3 direction = pos - transform.position;

			if (isRotate)
			{
				float angle = Mathf.Atan2(direction.y, direction.x);

				Quaternion quaternion = Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, quaternion, rotateSpeed);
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
		if (other.gameObject.name.StartsWith("Ball(") && myEnabled)
		{
            // The ball keeps its name, so later collisions capture it again and zero its velocity
            // each time.
            other.rigidbody.velocity = Vector3.zero;
			other.transform.parent = transform;

			Ball ball = other.gameObject.GetComponent<Ball>();
			if (ball != null)
			{
				ball.magnited = true;
			}
		}
	}

	private void BallInLunka()
	{
		// After this no collision captures a ball.
		myEnabled = false;
		Transform trans = transform.FindChild("Sphere");
		if (trans != null)
		{
			CarMagnitZone zone = trans.GetComponent<CarMagnitZone>();
			if (zone != null)
			{
				zone.RemoveFromList();
			}
		}

		//Отваулиться от родителя, иначе комета будет дергано повторять траекторию ходьбы
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].transform.parent = null;
		}
	}
    #endregion Methods
}
