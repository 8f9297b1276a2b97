/*
 * Boots the game. Awake removes Logo0 and buttonBG. Start sets the frame rate target, initializes
 * the device, profile, localization and sound managers, opens an analytics session and keeps this
 * object across scenes. It then loads LogosPC unless another process with the same name is
 * running.
 */
using Process = System.Diagnostics.Process;

using UnityEngine;
using System;

public class PluginInit : MonoBehaviour
{	
	
	void Awake()
	{
		GameObject obj = GameObject.Find ("Logo0");
		if(obj != null)
		{
			DestroyObject(obj);
		}
		
		obj = GameObject.Find ("buttonBG");
		if(obj != null)
		{
			DestroyObject(obj);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 0;
		DeviceUtil.Init();
		ProfileManager.GetProfilesList();
		Flurry.startSession(TrialManager.FlurryID);
		if(TrialManager.IsTrial())
		{
		}
		LocalizationManager.GetInstance();
		SoundManager.GetInstance();
		DontDestroyOnLoad(this);
		
		Process currProcess = Process.GetCurrentProcess();
		string name = currProcess.ProcessName;
		Process[] localByName = Process.GetProcesses();
		// A process whose name can't be read is logged and skipped. Finding a second copy shows
		// the MessageBox prefab and returns before the scene load.
		foreach (Process process in localByName) {
			try {
				string processName = process.ProcessName;
				if (processName == name) 
				{
					if (currProcess.Id != process.Id) 
					{
						GameObject logo = GameObject.Find ("Logo0");
						if(logo != null)
						{
						  DestroyObject(logo);
						}
						Instantiate (Resources.Load ("Controls/MessageBox"));
						Debug.Log ("Game started again ");
						return ;
					}
				}
			} catch (Exception ex) {
				Debug.Log ("ERROR == " + ex.Message);
			}
		}
		Application.LoadLevel("LogosPC");
	}
}
