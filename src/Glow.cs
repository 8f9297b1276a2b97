/*
 * Spins the object about the z axis at rotateSpeed and pulses its scale as a sine wave around 1,
 * starting from an initial turn of angle.
 */
using UnityEngine;

public class Glow : MonoBehaviour {
	public float rotateSpeed = -3;
	public float scaleSpeed = 5;
	public float scaleSize = 0.15f;
	public float angle = 0;
	// Use this for initialization
	void Start () {
		transform.RotateAround(Vector3.forward, angle);
	}
	
	// Update is called once per frame
	void Update () {
		angle += Time.deltaTime * scaleSpeed;
		transform.RotateAround(Vector3.forward,Time.deltaTime * rotateSpeed);
		// With scaleSize 0.15 the scale swings between 0.85 and 1.15.
		float scale = 1.0f + Mathf.Sin(angle)*scaleSize ;
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
