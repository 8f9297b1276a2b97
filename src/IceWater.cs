using UnityEngine;

public class IceWater : MonoBehaviour {
	float time = 0;
	// Use this for initialization
	void Start () {
		var sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			var action = sprite.SetAlpha(0, -0.5f);
			// The fade starts after 1 second, and the object is removed after 7 seconds in any
			// case.
			action.startTime = 1;
			action = sprite.SetScale(10, 5);
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time > 7)
			Object.DestroyObject(gameObject);
	}
}
