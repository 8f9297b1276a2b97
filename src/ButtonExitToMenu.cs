using UnityEngine;

public class ButtonExitToMenu : MonoBehaviour {
  public tk2dUIItem okButton;

  void OnEnable() {
    okButton.OnClick += ClickButton;
  }
  
  void OnDisable() {
    okButton.OnClick -= ClickButton;
  }
  
  void ClickButton() {
    SoundManager.PlayAudio ("menu_click");
    string lastLevel = Application.loadedLevelName.Replace("Scene", string.Empty); 
    int val = int.Parse(lastLevel);
    string lastWord = "SelectStage";
    // retarded design of levels
    if (val > 0 && val < 19) {
        lastWord = "Stage1";
    } else if(val < 37) {
        lastWord = "Stage2";
    } else if (val < 55) {
        lastWord = "Stage3";
    } else if (val < 73) {
        lastWord = "Stage4";
    } else if (val < 91) {
        lastWord = "Stage5";
    } else if (val < 109) {
        lastWord = "Stage6";
    } else if (val < 127) {
        lastWord = "Stage7";
    } else {
        lastWord = "Stage8";
    }
    Application.LoadLevel (lastWord);
  }
}
