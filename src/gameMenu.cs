/*
 * Runs on a popup menu. When it starts, every object tagged "Button" gets SetDisabled, and when it
 * is destroyed they get SetEnabled, which buttons such as buttonRestart use to gate presses. For
 * popups named "HelpNotepad" or "SelectProfile", it hides "Finger" children and shows "Cursor"
 * children. On the "4y" platform it also enlarges the notepad sprites and two buttons by 1.42.
 */
using UnityEngine;

public class gameMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DisableButtons();

        if (name.StartsWith("HelpNotepad") || name.StartsWith("SelectProfile"))
        {
            // Iterating a Transform visits only its direct children, not deeper descendants.
            foreach (Transform t in transform)
            {
                if (t.name.StartsWith("Finger"))
                {
                    t.gameObject.SetActive(false);
                }
                if (t.name.StartsWith("Cursor"))
                {
                    t.gameObject.SetActive(true);
                }
            }
        }

        if (name.StartsWith("HelpNotepad") || name.StartsWith("SelectProfile"))
        {
            if (tk2dSystem.CurrentPlatform == "4y")
            {
                // By default GetComponentsInChildren returns only active objects, including this
                // one and nested children.
                tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite sprite in sprites)
                {
                    if (sprite.name.StartsWith("Notepad"))
                    {
                        // Only x and y are scaled. For example, a scale of (1, 1, 1) becomes
                        // (1.42, 1.42, 1).
                        sprite.scale = new Vector3(sprite.scale.x * 1.42f, sprite.scale.y * 1.42f, sprite.scale.z);
                    }
                }
                Transform but = transform.FindChild("buttonOK");
                if (but != null)
                {
                    Vector3 position = but.transform.localPosition;
                    but.transform.localPosition = position;
                    but.localScale = new Vector3(but.localScale.x * 1.42f, but.localScale.y * 1.42f, but.localScale.z);
                }               
                
                Transform butH = transform.FindChild("buttonHelpDisable");
                if (butH != null)
                {
                    Vector3 position = butH.transform.localPosition;
                    butH.transform.localPosition = position;
                    butH.localScale = new Vector3(butH.localScale.x * 1.42f, butH.localScale.y * 1.42f, butH.localScale.z);
                }
            }
        }
	}
	
	void OnDestroy(){
		EnableButtons();
	}
	
	void DisableButtons(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Button");
		for(int i=0; i<objs.Length; ++i){
			// With default options, SendMessage requires a receiver, so a tagged object with no
			// SetDisabled method logs an error.
			objs[i].SendMessage("SetDisabled");
		}
	}
	
	void EnableButtons(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Button");
		for(int i=0; i<objs.Length; ++i){
			objs[i].SendMessage("SetEnabled");	
		}
	}
}
