/*
 * Deletes the "Opened" child while the stored "<levelName>Enabled" flag is 0 and deletes the
 * "Closed" child otherwise. The prize therefore looks locked until that level is unlocked.
 */
using UnityEngine;

public class prizeLevel : MonoBehaviour {

	public string levelName = string.Empty;

	// Use this for initialization
	void Start () {
        int levelEnabled = PreviewLabs.PlayerPrefs.GetInt(levelName + "Enabled", 0);
		if( levelEnabled == 0){
			Transform opened = transform.FindChild("Opened");
			if(opened!=null){
				Destroy(opened.gameObject);
			}
		}
		else{
			Transform closed = transform.FindChild("Closed");
			if(closed!=null){
				Destroy(closed.gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
