/*
 * On a click, spawns prefab unless it is unset, any Profile-tagged object exists, or a copy is
 * already in the scene; the lookup relies on Unity naming spawned copies with a (Clone) suffix.
 */
using UnityEngine;

public class ButtonNavigate : MonoBehaviour {
  public tk2dUIItem okButton;
  public GameObject prefab;

  void OnEnable() {
    okButton.OnClick += ClickButton;
  }
  
  void OnDisable() {
    okButton.OnClick -= ClickButton;
  }
  
  void ClickButton() {
    if (prefab == null) {
      return;
    }
    
    GameObject[] objs = GameObject.FindGameObjectsWithTag("Profile");
    if (objs.Length > 0) {
      return;
    }
    
    GameObject obj = GameObject.Find (prefab.name + "(Clone)");
    if (obj == null) {
      Instantiate(prefab);
    }
  }
}
