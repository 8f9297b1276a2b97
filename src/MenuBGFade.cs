using UnityEngine;

public class MenuBGFade : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public float alpha = 0;
	public float fadeSpeed = 1.0f;
	
	// Update is called once per frame
	void Update () {
	
		// Alpha moves by fadeSpeed per second and stays within 0..0.4. With fadeSpeed 1 it reaches
		// 0.4 in 0.4 s. A negative speed fades back to 0.
		alpha += fadeSpeed*Time.deltaTime;
		alpha = Mathf.Clamp(alpha, 0, 0.4f);
		
		tk2dSprite tSprite = GetComponent<tk2dSprite>();
		if ( tSprite!=null) {
			Color tempColor = tSprite.color;
			tempColor.a = alpha;
			tSprite.color = tempColor;
		}
		
		
	}
}
