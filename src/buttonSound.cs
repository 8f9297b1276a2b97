using UnityEngine;

/// <summary>
/// The icon is visible while sound is off.
/// </summary>
public class buttonSound : MonoBehaviour {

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
            SoundManager.GetInstance().SoundEnable(!SoundManager.GetInstance().soundEnabled );
			UpdateIcon();
		}
	}

	void UpdateIcon(){
		renderer.enabled = !SoundManager.GetInstance().soundEnabled;
	}
}
