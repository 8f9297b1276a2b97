using UnityEngine;

public class buttonCloseHelp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the whole help panel by destroying this button's parent.
	/// </summary>
	void OnButtonPressed(){
		Transform parent = transform.parent;
		if(parent != null){
			DestroyObject(parent.gameObject);
		}
	}
}
