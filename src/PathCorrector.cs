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
			float velo = Mathf.Atan2(collider.rigidbody.velocity.y, collider.rigidbody.velocity.x);
			
			//получить угол до точки предопределения
			Vector3 nN = targetPosition - collider.rigidbody.position;
			float nAngle = Mathf.Atan2(nN.y,nN.x);
			
			if(Mathf.Abs(Mathf.DeltaAngle(velo*Mathf.Rad2Deg, nAngle*Mathf.Rad2Deg)) < difAngle ) {
				collider.rigidbody.velocity = nN.normalized * collider.rigidbody.velocity.magnitude;
				
			}
			//установить вектор в сторону предопределения
		}	
	}
}
