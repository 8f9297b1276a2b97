using UnityEngine;

public class slideObject : MonoBehaviour {

	private Vector3 startPoint, endPoint;
	public float lenght = 500f; //длина хода
	
	// Use this for initialization
	void Start () {
		startPoint = transform.position;
		// Points away from (1024, 768) at the object's own depth. If the start is exactly that
		// point, the direction is zero and endPoint equals startPoint.
		Vector3 dif = startPoint - new Vector3(1024, 768, startPoint.z);
		dif = dif.normalized;
		endPoint = startPoint + dif*lenght;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//Вызывается извне
	void BeginSlide(){
		// The speed scales with lenght, so any slide takes about 1/3.5 ≈ 0.29 s.
		iTween.MoveTo(gameObject, iTween.Hash("position", endPoint, "easeType", "easeInCubic", "speed", 3.5f*lenght ));
		tk2dSprite tSprite = gameObject.GetComponent<tk2dSprite>();
		if ( tSprite!=null) tSprite.SetAlpha(0.0f,-4.5f);
	}
}
