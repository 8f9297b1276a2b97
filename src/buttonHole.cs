/*
 * When pressed, sends this object's name as "SetPos" to the sliderSelectStage on the parent
 * pageController's slider, then as "SetActive" to the parent.
 */
using UnityEngine;

public class buttonHole : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnButtonPressed(){
		Transform parent = transform.parent;
		if(parent != null){
			pageController controller = parent.GetComponent<pageController>();
			if(controller!=null){
				GameObject slider = controller.slider;
				if(slider!=null){
					sliderSelectStage sss = slider.GetComponent<sliderSelectStage>();
					if(sss!=null){
						sss.SendMessage("SetPos",transform.name);
					}
				}
			}
			// SetActive still reaches the parent even when no controller, slider or
			// sliderSelectStage was found.
			parent.SendMessage("SetActive",transform.name); 
		}
	}

}
