using UnityEngine;

/// <summary>
/// Shrinks an icon the farther it sits from the centre x of 1024.
/// </summary>
public class sliderIconScaler : MonoBehaviour {
	// Use this for initialization
	public enum ScaleStates{
		/// <summary>
		/// Аттачить для односелекта с переворотом влево-вправо
		/// </summary>
		All = 0,
		/// <summary>
		/// Односелект с переворотом вправо
		/// </summary>
		DisableOnLeft = 1,
		/// <summary>
		/// Односелект с переворотом влево
		/// </summary>
		DisableOnRight = 2
	}

	public ScaleStates scaleState = ScaleStates.All;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 centerPos = new Vector3(1024f, 768f, 0);
		float curDist = Mathf.Abs(transform.position.x - centerPos.x);
		
		float delta = 1.0f;
		// Scale stays 1 within 100 units, then falls smoothly, e.g. 300 away gives 1200/1400 ≈
		// 0.86.
		if (curDist > 100)
			delta = 1200f/(1100f + curDist);

		if (scaleState == ScaleStates.DisableOnLeft)
		{
			if(transform.position.x > centerPos.x)
			{
				delta = 1.0f;
			}
		}
		if (scaleState == ScaleStates.DisableOnRight)
		{
			if(transform.position.x < centerPos.x)
			{
				delta = 1.0f;
			}
		}
		
		transform.localScale = new Vector3 (delta, delta, delta);
	}
}
