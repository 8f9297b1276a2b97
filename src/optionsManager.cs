/*
 * An options screen that binds two scrollbars to SoundManager's music and sound volumes, and two
 * toggles to fullscreen mode and the HelpDisabled preference. Awake makes sure a tk2dUIManager
 * exists and removes the fullscreen toggle on displays under 768 pixels high. Start copies the
 * current state into the controls, and Update reruns Start whenever the fullscreen state changes.
 */
using UnityEngine;
using System.Collections;

public class optionsManager : MonoBehaviour {

public tk2dUIScrollbar music;
public tk2dUIScrollbar sound;
public tk2dUIToggleButton fullscreen;
public tk2dUIToggleButton help;


/// <summary>
/// This is set for the length of OSXFullscreen, so Update does not resync the controls halfway
/// through that sequence.
/// </summary>
private bool MacHelper = false;//fix in fullscreen toggle on osx for unity 4.1.2 _

private bool oldFullscreenState;
	void Awake()
	{
		// Camera setup
		if (tk2dUIManager.Instance == null)
		{
			// This runs only when no manager exists: one is added here and pointed at the first
			// Camera found.
			tk2dUIManager UIManager = transform.gameObject.AddComponent<tk2dUIManager>();
			Camera CamToUse = FindObjectOfType(typeof(Camera)) as Camera;
			UIManager.UICamera = CamToUse;
		}
		
		if(Screen.fullScreen)
		{
			if(Screen.height < 768)
			{
			 DestroyObject(fullscreen.gameObject);
			 return;   
			}
		}
		
		 Resolution[] resolutions = Screen.resolutions;
		 
		  if(resolutions.Length > 0)
		  {
		   // The toggle is removed when the last listed resolution is under 768 high, for example
		   // a list ending at 1366x720.
		   if(resolutions[resolutions.Length-1].height < 768)
		   {
		    DestroyObject(fullscreen.gameObject);
		   }
		  }
	}
	
	// Use this for initialization
	void Start () {
	music.SetScrollPercentWithoutEvent(SoundManager.GetInstance().GetMusicVolume());
	sound.SetScrollPercentWithoutEvent(SoundManager.GetInstance().GetSoundVolume());
	

	if(Screen.fullScreen == true)
	{
	 fullscreen.IsOn = true;
	}
	else
	{
	 fullscreen.IsOn = false;   
	}
	
	// A missing key defaults to 0, so help starts on. ToggleHelp stores 0 for on and 1 for off.
	if(PlayerPrefs.GetInt("HelpDisabled",0) == 0)
	{
	 help.IsOn = true;
	}
	else
	{
	 help.IsOn = false;   
	}
	
	// This is recorded after the controls are set; Update compares against it to detect a change.
	oldFullscreenState = Screen.fullScreen;
	
	}
	
	void Update () {

     if(MacHelper)
     {
     	return;
     }
		
		//fullscreen is hard to enable on osx after start in unity 4.1.2
		if(oldFullscreenState !=  Screen.fullScreen)
		{
		 Start();   
		}   
		
	}
	
	void OnEnable(){
	music.OnScroll += MusicChange;
	sound.OnScroll += SoundChange;
	fullscreen.OnToggle += ToggleFullscreen;
	help.OnToggle += ToggleHelp;
	}
	
	void OnDisable(){
	music.OnScroll -= MusicChange;
	sound.OnScroll -= SoundChange;
	fullscreen.OnToggle -= ToggleFullscreen;
	help.OnToggle -= ToggleHelp;
	}
	
	void ToggleFullscreen(tk2dUIToggleButton button)
	{
	 if(button.IsOn == true)
	 {
	  if(Application.platform == RuntimePlatform.OSXPlayer) 
	  {
	  StartCoroutine(OSXFullscreen());   	  
	  }
	  else
	  {
		Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true); 
	  }
		  
	 }
	 else
	 {
	  // Leaving fullscreen always drops to a 1024x768 window.
	  Screen.SetResolution(1024, 768, false); 
	 }
	 
	 
	}
	
	public IEnumerator OSXFullscreen()
	{
	   MacHelper = true;
	   // Fullscreen is then switched off and back on over the next frames, with one yield between
	   // each step.
	   Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
	   yield return null;
	   Debug.Log("fs off");
	   Screen.fullScreen = false;
	   yield return null;
	   Debug.Log("fs on");
	   Screen.fullScreen = true;
	   yield return null;
	   MacHelper = false;
	}
	
	void ToggleHelp(tk2dUIToggleButton button)
	{
	 if(button.IsOn == true)
	 {
	  PlayerPrefs.SetInt("HelpDisabled",0);
	 }
	 else
	 {
	  PlayerPrefs.SetInt("HelpDisabled",1);
	 }
	}
	
	void MusicChange(tk2dUIScrollbar scrollbar)
	{
		SoundManager.GetInstance().SetMusicVolume(scrollbar.Value);
	}
	
	void SoundChange(tk2dUIScrollbar scrollbar)
	{
		SoundManager.GetInstance().SetSoundVolume(scrollbar.Value);
	}
}
