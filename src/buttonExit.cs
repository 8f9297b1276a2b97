using UnityEngine;

public class buttonExit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Called by name when the button is pressed. Quit does nothing inside the editor.
	/// </summary>
	void OnButtonPressed()
	{
		Application.Quit();
	}
}
