using UnityEngine;

public class testDFPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Same frame-rate value that setUp sets in Awake.
		Application.targetFrameRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
	}
}
