/*
 * Turns single touches into plugin calls: Awake falls back to the main camera, Start initialises
 * the plugins, and each new touch is raycast into the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBehaviourScript : MonoBehaviour {
	Ray touchRay;
	RaycastHit touchHit;
	Camera inputCamera;
	static Dictionary<string, int> lookup;
	
	// Use this for initialization

	void Awake()
	{
		if(!inputCamera) {
	        inputCamera = Camera.main;
	        Debug.Log("No camera defined for " + this + " . Main camera is being used now.");
	    }
	}

	void Start () {
      
      DalvetraPlagins.InitPlagins();
	}

	// Update is called once per frame
	void Update () {
	
		// Two or more simultaneous touches are ignored.
		if (Input.touchCount == 1)
		{
		  Touch touch = Input.touches[0];
	      if(touch.phase == TouchPhase.Began) {
	        touchRay = inputCamera.ScreenPointToRay(touch.position);
	        if(Physics.Raycast(touchRay, out touchHit)) {
	          // Matching is by collider name, so only an object named exactly Cube opens more
	          // games.
	          switch (touchHit.collider.name)
          {
          case "Cube":
            Debug.Log("Cube Touched");
            DalvetraPlagins.ShowMoreGames();
            break;
         
          }
	            
	        }
	      }
	   }
	}
}
