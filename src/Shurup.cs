using UnityEngine;

public class Shurup : MonoBehaviour {
	
	private Vector3 startPoint;
	// Use this for initialization
	void Start () {
		startPoint = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 curPoint = transform.position;
		float distance = (startPoint-curPoint).magnitude;
		// Turns one degree clockwise per unit moved from the start, whichever way it moves.
		transform.rotation =Quaternion.AngleAxis(-distance, Vector3.forward);
		
	}
	
}
