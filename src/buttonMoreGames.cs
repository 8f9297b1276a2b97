using UnityEngine;

public class buttonMoreGames : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Opens more games and logs the tap without timing.
	/// </summary>
	void OnButtonPressed()
	{
		DalvetraPlagins.ShowMoreGames();
		Flurry.logEvent("MoreGames_Tap", false);
	}
}
