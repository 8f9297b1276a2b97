using UnityEngine;

/// <summary>
/// Pulses the scale around 1 by plus or minus scaleSize.
/// </summary>
public class test : MonoBehaviour {
	public float angle = 0.0f;
	public float rotateSpeed = -3.0f;
	public float scaleSpeed = 5.0f;
	public float scaleSize = 0.15f;
	
	// Use this for initialization
	void Start () {
		transform.RotateAround(Vector3.forward,angle);
	}
	
	// Update is called once per frame
	void Update () {
		angle+=Time.deltaTime*scaleSpeed;
		// With scaleSize 0.15 the scale swings between 0.85 and 1.15.
		float s = 1.0f+Mathf.Sin(angle)*scaleSize;
		transform.localScale=new Vector3(s,s,s);
	}
}
