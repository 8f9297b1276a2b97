using UnityEngine;

public class menuText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Does nothing when no text mesh is attached.
	/// </summary>
	void SetText(string a_text){
		tk2dTextMesh myText = GetComponent<tk2dTextMesh>();
		if(myText != null){
			myText.text = a_text;
			myText.Commit();
		}
	}
}
