using UnityEngine;

public class clear : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs every loaded object after unloading unused assets, then goes to the main menu.
		Resources.UnloadUnusedAssets();
		Object[] obj = Resources.FindObjectsOfTypeAll(typeof(Object));
		Debug.Log("objects count = "+obj.Length);
		int i = 1;
		foreach(Object o in obj){
			Debug.Log(i+" object = "+o.name+" \n "+o.GetType());
			++i;
		}
		Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
