/*
 * Holds only a public scene name, empty by default, with no methods.
 */
using UnityEngine;


public class ChartBoostShow : MonoBehaviour {
	
	public string sceneName = string.Empty;
}
