using UnityEngine;

public class LaserRotator : MonoBehaviour {
	float currentAngle = 0;
	public float speed = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Unbounded angle, speed degrees per second, about z.
		currentAngle += Time.deltaTime * speed;
		transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
	}
}
