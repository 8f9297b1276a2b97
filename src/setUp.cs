using UnityEngine;

/// <summary>
/// Keeps the screen mode and the tk2d asset platform in step with the display, and restores the
/// desktop resolution when returning to fullscreen.
/// </summary>
public class setUp : MonoBehaviour {
	bool isFullscreen;
	/// <summary>
	/// Awake reads the desktop resolution once, before any mode switch, so fullscreen can later
	/// restore it. The engine's API may not be called from field initializers.
	/// </summary>
	int width;
	int height;
	void Awake(){
		width = Screen.currentResolution.width;
		height = Screen.currentResolution.height;
		isFullscreen = Screen.fullScreen;
		DeviceUtil.Init();

		//     1536x1152 - 4x,
		//     1024x768  - 4y,
		//     512X384   - 2x
		if (Screen.height >= 1250){
			tk2dSystem.CurrentPlatform = "4x";
		}else if (Screen.height >= 900){
			tk2dSystem.CurrentPlatform = "4y";
		}else{
			tk2dSystem.CurrentPlatform = "2x";
		}
		
		TrialManager.TryToSetFullPaidVersion();
		
		Application.targetFrameRate = 0;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {  
		// Acts only on the frame the fullscreen flag changes.
		if (isFullscreen != Screen.fullScreen){
			if (! Screen.fullScreen){
				if (Screen.currentResolution.height != 768){
					Screen.SetResolution(1024, 768, false);
				}
			}
			
			if (Screen.fullScreen){
				// Restore the saved resolution only when coming from the 1024x768 window.
				if (Screen.currentResolution.height == 768){
					Screen.SetResolution(width, height, true);
				}
			}
		}
			
		isFullscreen = Screen.fullScreen;	
	}
}
