/*
 * Reloads the current scene, either directly once half a second has passed or, through
 * OnButtonPressed2, after a two-second delay. SetDisabled and SetEnabled messages gate both paths.
 */
using UnityEngine;
using System.Collections;

public class buttonRestart : MonoBehaviour {

    private float timer;
    private bool myEnable=true;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		timer+=Time.deltaTime;
	}

	void OnButtonPressed(){
		if(timer>0.5f && myEnable){
			SoundManager.PlayAudio("end_close");
			Application.LoadLevel(Application.loadedLevel);
		}
	}

    void OnButtonPressed2()
    {
        if (myEnable)
        {
            StartCoroutine(Restart());
        }
    }

    /// <summary>
    /// The enable flag is checked only when the coroutine starts, so a SetDisabled during the wait
    /// does not stop the reload.
    /// </summary>
    public IEnumerator Restart()
    {
        yield return new WaitForSeconds(2);
        SoundManager.PlayAudio("end_close");
        Application.LoadLevel(Application.loadedLevel);
    }

	void SetDisabled(){
		myEnable = false;
	}
	
	void SetEnabled(){
		myEnable = true;
	}
}
