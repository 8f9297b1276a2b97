using UnityEngine;

public class buttonRateMyApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes itself at once, so the press handler never runs in this build.
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnButtonPressed()
	{
		Application.OpenURL(TrialManager.RateMyAppURL);
		DestroyObject(gameObject);
		
		// Stored after the object is scheduled for removal, which happens at frame end.
		PlayerPrefs.SetInt("Rated", 1);
	}
}
