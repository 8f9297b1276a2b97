using UnityEngine;

public class buttonNewsletters : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Logs the subscribe tap before opening the newsletter screen.
	/// </summary>
	void OnButtonPressed()
	{
		Flurry.logEvent("Subscribe_Tap", false);
		DalvetraPlagins.ShowNewsLetters();
	}
}
