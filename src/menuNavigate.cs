/*
 * Loads sceneName when the button is pressed, or when Escape is released on an object named
 * "buttonBack". Presses count only after half a second and at full x scale, and they fade through
 * AlphaManager when one exists.
 */
using UnityEngine;
using System.Collections;

public class menuNavigate : MonoBehaviour {

	public float timer = 0.0f;
	public string sceneName;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
        if (Input.GetKeyUp(KeyCode.Escape) && name == "buttonBack")
        {
            Application.LoadLevel(sceneName);
        }
	}

	public void  OnButtonPressed (){
		if(timer>0.5f){
			// Presses are ignored while the x scale is below 0.999.
			if(transform.localScale.x>=999.0f/1000.0f){
				// Setting timer to -10 blocks further presses for the next 10.5 seconds.
				timer=-10;
				SoundManager.PlayAudio("menu_click");
				AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));
				if(manager!=null){
					manager.SendMessage("FadeOut",SendMessageOptions.RequireReceiver);
					StartCoroutine(LoadScene());
				}
				else{
					Application.LoadLevel(sceneName);
				}
			}
		}
	}
	
	public IEnumerator LoadScene(){
		yield return new WaitForSeconds(0.5f);
		AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));
		if(manager!=null){
			manager.SendMessage("FadeOff",SendMessageOptions.RequireReceiver);
		}
		Application.LoadLevel(sceneName);
	}
}
