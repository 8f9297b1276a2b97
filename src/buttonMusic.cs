using UnityEngine;

/// <summary>
/// The icon is visible while music is off.
/// </summary>
public class buttonMusic : MonoBehaviour {

	private float timer;
	private bool myEnable = true;
	
	// Use this for initialization
	void Start () {
		UpdateIcon();
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
	}

	void OnButtonPressed(){
		if(myEnable){
			SoundManager.GetInstance().MusicEnable(!SoundManager.GetInstance().musicEnabled);
			UpdateIcon();
		}
	}

	void UpdateIcon(){
		renderer.enabled = !SoundManager.GetInstance().musicEnabled;
	}
}
