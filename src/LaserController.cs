/*
 * Sweeps the z rotation back and forth between startAngle and endAngle. It eases by taking the
 * sine of a phase that runs from 0 to pi/2 and back, and pauses delay seconds at each end when
 * delay is positive.
 */
using UnityEngine;

public class LaserController : MonoBehaviour {
	public float startAngle;
	public float endAngle;
	public float speed = 1;
	float factor = 0;
	int dir = 1;
	public float delay = 0;
	float intTimer = 0;
	bool delayFlag = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(delayFlag)
		{
			intTimer += Time.deltaTime;
			if(intTimer > delay)
			{
				delayFlag = false;
				intTimer = 0;
			}
			else
				return;
		}

		factor += Time.deltaTime * dir * speed;
		if(factor > Mathf.PI / 2)
		{
			dir = -1;
			factor = Mathf.PI / 2;
			if(delay > 0)
				delayFlag = true;
		}
		if(factor < 0)
		{
			dir = 1;
			factor = 0;
			if(delay > 0)
				delayFlag = true;
		}
		
		// Example: phase pi/4 gives sin 0.707, so the angle sits about 71% of the way from
		// startAngle to endAngle.
		float factor1 = Mathf.Sin(factor);
		float angle = Mathf.Lerp(startAngle, endAngle, factor1);
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
