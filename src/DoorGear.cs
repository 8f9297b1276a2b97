using UnityEngine;

public class DoorGear : MonoBehaviour {
	public bool myEnabled = true;
	public float speed = 10;
	public float angle = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(myEnabled) {
			// Grows without bound at speed degrees per second while enabled.
			angle += Time.deltaTime * speed;
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}
}
