/*
 * An in-game debug console toggled by touch: three fingers open it, four close it. While the
 * component is enabled, HandleLog adds each Unity log message to a queue, and OnGUI draws that
 * queue as labels under a command field and a row of buttons. Sending a command only writes the
 * text with Debug.Log, so it returns through the same callback and appears in the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyConsole : MonoBehaviour {

bool isActive = false;   
    
/// <summary>
/// Each entry is a message, a newline, then its stack trace; only the Clear button empties it.
/// </summary>
Queue<string> log = new Queue<string>();

string textFieldString = "testComand";
	
	// Use this for initialization
	void Start () {
		Debug.Log("hi console");
	}

	
	// Update is called once per frame
	void Update () {
	   // This is checked every frame, so the console opens on a three-finger touch and only a
	   // four-finger touch closes it.
	   if(isActive == false)
	   {
	   	if(Input.touchCount == 3)
	   	{isActive = true;}
	   }
	   else
	   if(isActive == true)
	   {
	   	if(Input.touchCount == 4)
	   	{isActive = false;}
	   }
	}
	
	void OnGUI(){
	    if(isActive)
	    {
	        GUILayout.BeginVertical();
	        
	        GUILayout.BeginHorizontal();
			textFieldString = GUILayout.TextField(textFieldString,  GUILayout.Height(20), GUILayout.Width(Screen.width * 0.75f));
			if (GUILayout.Button("Send command",  GUILayout.Height(50), GUILayout.Width(Screen.width * 0.25f))){
              Debug.Log(textFieldString);              
              textFieldString = string.Empty;   
            } 
            GUILayout.EndHorizontal();
            
            GUILayout.BeginHorizontal();
            if(GUILayout.Button("Close",  GUILayout.Height(50), GUILayout.Width(300)))
            {	            
	            isActive = false;	         
            }
            if(GUILayout.Button("Clear",  GUILayout.Height(50), GUILayout.Width(300)))
            {	            
	            log.Clear();	         
            }
            if(GUILayout.Button("Load level",  GUILayout.Height(50), GUILayout.Width(300)))
            {	            
	            // This loads a scene by build index 1, not by name.
	            Application.LoadLevel(1);
            }
            
            GUILayout.EndHorizontal();
            foreach(string logitem in log)
	        {
	         
	          GUILayout.Label(logitem);
	        }
	        GUILayout.EndVertical();
	    }    
	}

    void OnEnable() { 
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable() { 
        // Passing null removes the handler, so nothing is queued while the console is disabled.
        Application.RegisterLogCallback(null);
    }

    void HandleLog(string logString, string stackTrace, LogType type) {
       // Messages that start with this text are dropped before they reach the queue.
       if(logString.StartsWith("Profiler is only supported in Unity Pro."))return;
       log.Enqueue(logString + "\n" + stackTrace); 
    }
    
    void OnLevelWasLoaded() {
        Debug.Log("Scene loaded : " + Application.loadedLevelName);
    }    
	
}
