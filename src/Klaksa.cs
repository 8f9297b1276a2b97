using UnityEngine;

public class Klaksa : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		// A Barier object gets OffOil while it overlaps this one, and OnOil when it leaves.
		if(other.gameObject.name.StartsWith("Barier") == true)
		{
			other.gameObject.SendMessage("OffOil");
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.name.StartsWith("Barier") == true)
		{
			other.gameObject.SendMessage("OnOil");
		}
	}
}
