/*
 * Forwards a button press to the slider as a horizontal vector of dir.
 */
using UnityEngine;

public class menuSlideButton : MonoBehaviour {

	public sliderSelectStage slider;
	public float dir = 5.0f;
	void OnButtonPressed()
	{
	   slider.OnEnded(new Vector2(dir,0));
	}
}
