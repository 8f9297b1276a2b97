/*
 * Opens url when the tk2d button is clicked. Start replaces url with the whole text of Site.url in
 * the application's data folder, or logs an error and destroys this object when that file is
 * missing, so the button never opens anything.
 */
using UnityEngine;
using System.IO;

public class ButtonOpenURL : MonoBehaviour {
  public tk2dUIItem okButton;
  public string url;

  void OnEnable() {
    okButton.OnClick += ClickButton;
  }
  
  void OnDisable() {
    okButton.OnClick -= ClickButton;
  }
  
  void ClickButton() {
    Application.OpenURL(url);
  }
  
  void Start () {
    string path = Application.dataPath;
    path += "/Site.url";
    if (!File.Exists (path)) {
      Debug.LogError (path + " file not found.");
      DestroyObject (gameObject);
      return;
    }
    
    StreamReader s = new StreamReader(path);
    url = s.ReadToEnd();
    s.Close();
  }
  
  void Update () {}
}
