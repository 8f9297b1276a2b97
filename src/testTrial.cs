using UnityEngine;

public class testTrial : MonoBehaviour {

	/// <summary>
	/// Removes its own object on wake-up, wherever it is placed.
	/// </summary>
	void Awake () {
		DestroyObject(gameObject);
	}

	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
