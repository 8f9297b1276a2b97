/*
 * Sends the player from a level scene back to that level's stage menu when the tk2d button is
 * clicked, playing a click sound first.
 */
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
    // The level number is the scene name with Scene removed: Scene40 gives 40, which falls in 37
    // to 54 and loads Stage3. Each stage covers 18 levels, and 127 and above load Stage8.
    // int.Parse throws if what remains is not an integer.
    string levelName = Application.loadedLevelName.Replace("Scene", string.Empty); 
    int levelNumber = int.Parse(levelName);
    string nextScene = "SelectStage";
    // retarded design of levels
    if (levelNumber > 0 && levelNumber < 19) {
        nextScene = "Stage1";
    } else if(levelNumber < 37) {
        nextScene = "Stage2";
    } else if (levelNumber < 55) {
        nextScene = "Stage3";
    } else if (levelNumber < 73) {
        nextScene = "Stage4";
    } else if (levelNumber < 91) {
        nextScene = "Stage5";
    } else if (levelNumber < 109) {
        nextScene = "Stage6";
    } else if (levelNumber < 127) {
        nextScene = "Stage7";
    } else {
        nextScene = "Stage8";
    }
    Application.LoadLevel (nextScene);
  }
}
