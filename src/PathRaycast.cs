/*
 * Draws an aiming line. Each frame while myEnabled is set, it casts a ray along local +Y against
 * the Default layer, lays clones of the pathPoint dot every 50 units toward the hit, and moves
 * targetPoint onto the hit. Dots are parented to this object, so SetColor and MyEnabled reach them
 * as children.
 */
using UnityEngine;

public class PathRaycast : MonoBehaviour {

	private GameObject targetPoint;
	private tk2dSprite targetPointSprite;
	
	public bool myEnabled = true;
	private Vector3 oldHitPoint = new Vector3(0,0,0);
	public Color darkColor = new Color(0.8f, 0.5f, 0.02f);
	private Color lightColor = new Color(0.8f, 0.5f, 0.02f);
	private GameObject pathPoint;
	/// <summary>
	/// Names for cached dots. GetPoint accepts indexes 0 to 49 only, which covers hits up to 2500
	/// units away; a farther hit gets the first 50 dots.
	/// </summary>
	private string[] lookup = { "pathPoint0","pathPoint1","pathPoint2","pathPoint3","pathPoint4","pathPoint5","pathPoint6","pathPoint7","pathPoint8","pathPoint9","pathPoint10","pathPoint11","pathPoint12","pathPoint13","pathPoint14","pathPoint15","pathPoint16","pathPoint17","pathPoint18","pathPoint19","pathPoint20","pathPoint21","pathPoint22","pathPoint23","pathPoint24","pathPoint25","pathPoint26","pathPoint27","pathPoint28","pathPoint29","pathPoint30","pathPoint31","pathPoint32","pathPoint33","pathPoint34","pathPoint35","pathPoint36","pathPoint37","pathPoint38","pathPoint39","pathPoint40","pathPoint41","pathPoint42","pathPoint43","pathPoint44","pathPoint45","pathPoint46","pathPoint47","pathPoint48","pathPoint49"};
	
	private GameObject[] goCash = new GameObject[50];
	
	private int layerMask = 1;
	
	void Start () {
			for(int i = 0; i<goCash.Length; i++)
				goCash[i] = null;

			// Objects named targetPoint and pathPoint must exist when Start runs, because their
			// components are read without a null check.
			targetPoint = GameObject.Find("targetPoint");
			targetPointSprite = targetPoint.GetComponent<tk2dSprite>();
			Color transparent = darkColor;
			transparent.a = 0.0f;
			if(targetPointSprite!=null)
				targetPointSprite.color = transparent;
		
			layerMask = 1 << LayerMask.NameToLayer("Default");
			pathPoint = GameObject.Find("pathPoint");
			tk2dSprite pointSprite = pathPoint.GetComponent<tk2dSprite>();
			if(pointSprite!=null)
				pointSprite.color = transparent;
			// myEnabled starts true, so this call passes the guard, sends every sprite toward
			// alpha 0 and leaves Update idle until MyEnabled(true) is called.
			MyEnabled(false);
	}
	/// <summary>
	/// Returns the cached dot at this index, creating it on first use as a clone of pathPoint with
	/// that object's rotation and darkColor.
	/// </summary>
	GameObject GetPoint(int number)	{
		GameObject point = goCash[number];
		if(point==null) {
			point = (GameObject) GameObject.Instantiate(pathPoint);
			point.name = lookup[number];
			point.transform.rotation = pathPoint.transform.rotation;
		
		tk2dSprite tSprite = point.GetComponentInChildren<tk2dSprite>();
			if(tSprite!=null)
				tSprite.color = darkColor;
			goCash[number] = point;
		}
		return point;
	}
	
	public void SetColor(Color color) {
		
		// Keeping the target sprite's current alpha lets a tint be applied without changing
		// whether the line is shown.
		color.a = targetPointSprite.color.a;
		
		tk2dSprite[] children = GetComponentsInChildren<tk2dSprite>();
		
		foreach (tk2dSprite child in children) {
			child.color = color;
		}
		
		targetPointSprite.color = color;
	}
	// Update is called once per frame
	void Update () {
		if(myEnabled) {
			Ray ray = new Ray(transform.position, transform.rotation * new Vector3(0.0f, 10.0f, 0.0f));
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 10000, layerMask)) {
				// An unchanged hit point means the dots are already in place, so the rebuild is
				// skipped.
				if(hit.point==oldHitPoint)
					return;
				oldHitPoint = hit.point;
				
				Vector3 origin = transform.position;
				Vector3 p = hit.point;
				float dif = (p - origin).magnitude;
				float step = 50.0f;
				int curPoint = 0;
				// cv is raised before each dot is placed, so dots sit at 50, 100, 150 and so on. A
				// hit 120 away gets three dots, the last at 150, all at z -7.
				for(float cv = 0; cv<dif && curPoint<goCash.Length; ) {
					GameObject point = GetPoint(curPoint);
					point.transform.parent = transform;
 					cv +=step;
					point.transform.position = origin + transform.rotation * new Vector3(0.0f, cv, -7.0f);
					curPoint++;
				}
				
				// Unused dots are parked at z 100. Starting at curPoint-1 also parks the last dot
				// just placed, so in the 120 example only the dots at 50 and 100 stay.
				for(int i = curPoint-1; i < transform.childCount-2; i++) {
					GameObject point = goCash[i];
					if(point!=null) {
						point.transform.position = new Vector3(0.0f, 0.0f, 100.0f);
					}
				}
				if(targetPoint!=null) {
					p.z = -10.0f;
					targetPoint.transform.position = p;
				}
				else {
					targetPoint = GameObject.Find("targetPoint");
				}
			}
		}
	}
	
	public void MyEnabled(bool a_value){
		if(myEnabled==a_value) return;
		tk2dSprite[] children = GetComponentsInChildren<tk2dSprite>();
		for(int i=0; i<children.Length; i++){
			tk2dSprite tSprite = children[i];
			if(a_value){
				tSprite.SetAlpha(1.0f, 2.0f);
			}else{
				tSprite.SetAlpha(0.0f, -2.0f);
			}
		}
		if(a_value){
			targetPointSprite.SetAlpha(1.0f, 2.0f);
		}else{
			targetPointSprite.SetAlpha(0.0f, -2.0f);
		}
		myEnabled = a_value;
	}
}
