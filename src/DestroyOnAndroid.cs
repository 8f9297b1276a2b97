/*
 * Only declares empty Start and Update callbacks and has no behaviour.
 */
using UnityEngine;

public class DestroyOnAndroid : MonoBehaviour {
	void Start () {}
	void Update () {}
}
