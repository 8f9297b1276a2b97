/*
 * On press, plays a click and loads the stage scene that holds the current level, taking the
 * number from a scene named "Scene<n>".
 */
using UnityEngine;

public class buttonExitFromGame : MonoBehaviour {

	public void OnButtonPressed(){
		SoundManager.PlayAudio("menu_click");
		string levelName = Application.loadedLevelName.Replace("Scene", string.Empty);
		int levelNumber = int.Parse(levelName);
		string nextScene = "SelectStage";
		// Each stage spans 18 levels. For example, 40 is not below 37 but is below 55, so it gives
		// Stage3, and 127 or more gives Stage8.
		if(levelNumber>0 && levelNumber<19)
			nextScene = "Stage1";
		else
		if(levelNumber<37)
			nextScene = "Stage2";
		else
		if(levelNumber<55)
			nextScene = "Stage3";
		else
		if(levelNumber<73)
			nextScene = "Stage4";
		else
		if(levelNumber<91)
			nextScene = "Stage5";
		else
		if(levelNumber<109)
			nextScene = "Stage6";
		else
		if(levelNumber<127)
			nextScene = "Stage7";
		else
			nextScene = "Stage8";
		Application.LoadLevel(nextScene);
	}
	
}
