/*
 * When no profiles are saved at start, spawns the CreateProfile control filled with the OS user
 * name, or the localized Player text if that is null, and with cancelling disabled; a press spawns
 * the profile picker.
 */
using UnityEngine;

public class ButtonSelectProfile : MonoBehaviour {

  void Start () {
    string[] profiles = ProfileManager.GetProfilesList();
    if (profiles.Length == 0) {
    	GameObject go = Instantiate(Resources.Load("Controls/CreateProfile")) as GameObject;
    	
    		string author = System.Environment.UserName;
	        if (author == null) {
	           author = LocalizationManager.GetText("Player");
	        }
    	go.SendMessage("SetProfile", author);
    	
    	go.SendMessage("CancelEnable", false);
    	
    }
  }
  
  void OnButtonPressed() {
    Instantiate(Resources.Load("Controls/SelectProfile"));
  }
}
