using UnityEngine;

/// <summary>
/// Freezes game time while this object exists and restores normal speed when it is destroyed.
/// </summary>
public class autoPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Time.timeScale = 0;
	}
	
	void OnDestroy()
	{
		Time.timeScale = 1;
	}
}
