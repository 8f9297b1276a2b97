/*
 * Reads the same "HelpDisabled" preference as the toggle button and flips it between 0 and 1 on
 * each press. The renderer is shown only while the value is nonzero.
 */
using UnityEngine;

public class buttonHelp : MonoBehaviour {

	private float timer;
	private int myValue;
	private bool myEnable = true;

	// Use this for initialization
	void Start () {
		myValue = PlayerPrefs.GetInt("HelpDisabled",0);
		UpdateIcon();
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
	}

	void OnButtonPressed(){
		if(myEnable){
			if(myValue!=0)
				myValue=0;
			else
				myValue=1;
			UpdateIcon();
			PlayerPrefs.SetInt("HelpDisabled",myValue);
		}
	}

	void UpdateIcon(){
		if(myValue!=0)
			renderer.enabled = true;
		else
			renderer.enabled = false;	
	}
}
