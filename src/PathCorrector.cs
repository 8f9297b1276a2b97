using UnityEngine;

public class PathCorrector : MonoBehaviour {

	public Vector3 targetPosition;
	public float difAngle = 1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// If a ball's heading is within difAngle degrees of the direction to targetPosition, it is
	/// sent straight at the target. Its speed is unchanged.
	/// </summary>
	void OnTriggerEnter(Collider collider)	{
		if(collider.gameObject.name.StartsWith("Ball")) {
			//получить угол движения шарика
			float angle = Mathf.Atan2(collider.rigidbody.velocity.y, collider.rigidbody.velocity.x);
			
			//получить угол до точки предопределения
			Vector3 toTarget = targetPosition - collider.rigidbody.position;
			float targetAngle = Mathf.Atan2(toTarget.y,toTarget.x);
			
			if(Mathf.Abs(Mathf.DeltaAngle(angle*Mathf.Rad2Deg, targetAngle*Mathf.Rad2Deg)) < difAngle ) {
				collider.rigidbody.velocity = toTarget.normalized * collider.rigidbody.velocity.magnitude;
				
			}
			//установить вектор в сторону предопределения
		}	
	}
}
