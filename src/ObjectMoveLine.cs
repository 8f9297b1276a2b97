/*
 * Slides controlledObject along the segment from startPoint to endPoint, with currentPosition as
 * the fraction along it. If masterObject has an ObjectMoveLine, that component's direction drives
 * this one. Loop wraps the fraction and PingPong bounces it, with an optional pause at the start.
 */
using UnityEngine;

public class ObjectMoveLine : MonoBehaviour {

	public GameObject startPoint, endPoint;
	public GameObject controlledObject;
	public GameObject masterObject;
	private ObjectMoveLine oml;
	public float speed = 100.0f;
	private float currentPosition = 0;
	public float direction = 1.0f;
	public float delay = 0;
	private bool delayFlag = false;
	private float intTimer = 0;
	public MoveState moveState = MoveState.None;
	
	public enum MoveState{
		None,
		Once,
		Loop,
		PingPong
	};
	
	// Use this for initialization
	void Start () {
		if(masterObject!=null) {
			oml = masterObject.GetComponent<ObjectMoveLine>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The pause set at the 0 end in PingPong lasts until more than delay seconds have built
		// up, and the object does not move meanwhile.
		if(delayFlag) {
			intTimer += Time.deltaTime;
			if(intTimer>delay) {
				intTimer = 0;
				delayFlag = false;
			}
			else {
				return;
			}
		}
		
		if(oml!=null) {
			currentPosition += oml.direction*speed*Time.deltaTime;
		}
		else {
			currentPosition += direction*speed*Time.deltaTime;
		}
			
		if(moveState==MoveState.Loop)
		{
			// Wrapping subtracts or adds 1, so 1.03 becomes 0.03.
			if (currentPosition>1) {
				currentPosition--;
			}
			else if(currentPosition<0) {
				currentPosition ++;
			}			
		}
		
		if(moveState==MoveState.PingPong)
		{
			if (currentPosition>1) {
				currentPosition = 1;
				direction = -1; 
			}
			else if(currentPosition<0) {
				currentPosition = 0;
				direction = 1;
				if(delay>0) {
					delayFlag = true;
				}
			}			
		}
		
		Vector3 sPos = startPoint.transform.position;
		Vector3 ePos = endPoint.transform.position;
		// Vector3.Lerp clamps the fraction to 0..1, so in None or Once the object rests at an end
		// while currentPosition keeps changing.
		Vector3 ballPosition = Vector3.Lerp (sPos, ePos, currentPosition);
		controlledObject.transform.position = ballPosition;
	}
}
