/*
 * On a click, loads sceneName unless it is null or any Profile-tagged object exists. When an
 * AlphaManager is present it is told to FadeOut, and LoadScene then waits 0.5 s, sends it FadeOff
 * and loads the scene; without one the scene loads at once.
 */
using UnityEngine;
using System.Collections;

public class ButtonNavigate2 : MonoBehaviour {
  public tk2dUIItem okButton;
  public string sceneName;

  void OnEnable() {
    okButton.OnClick += ClickButton;
  }
  
  void OnDisable() {
    okButton.OnClick -= ClickButton;
  }
  
  void ClickButton() {
    if (sceneName == null) { 
      return;
    }
    
    GameObject[] objs = GameObject.FindGameObjectsWithTag("Profile");
    if (objs.Length > 0) {
      return;
    }
            
    AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));
    if (manager != null) {
      manager.SendMessage("FadeOut");
      StartCoroutine(LoadScene());
    } else {
        Application.LoadLevel (sceneName);
    }
  }
  
  public IEnumerator LoadScene() {
    yield return new WaitForSeconds(0.5f);
    AlphaManager manager = (AlphaManager)FindObjectOfType(typeof(AlphaManager));  
    if (manager != null)
    {
      manager.SendMessage("FadeOff");
    }
    Application.LoadLevel (sceneName);      
  }
}
