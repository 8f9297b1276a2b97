/*
 * Flips the stored "HelpDisabled" preference between 0 and 1 on each press and shows "X" while it
 * is nonzero or "V" while it is zero. A SetDisabled message stops any further toggling.
 */
using UnityEngine;

public class buttonDisableHelp : MonoBehaviour {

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
			// Any nonzero stored value counts as set, so a press always writes back exactly 0 or
			// 1.
			if(myValue!=0)
				myValue=0;
			else
				myValue=1;
			UpdateIcon();
			PlayerPrefs.SetInt("HelpDisabled",myValue);
		}
	}

	void UpdateIcon(){
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(myValue!=0){
			sprite.spriteId = sprite.GetSpriteIdByName("X");
		} else {
			sprite.spriteId = sprite.GetSpriteIdByName("V");
		}
	}
	
	void SetDisabled(){
		myEnable = false;
	}
}
