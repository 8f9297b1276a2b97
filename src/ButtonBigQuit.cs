/*
 * Quits the application when Escape or Space is released or the left mouse button is pressed,
 * checked every frame.
 */
using UnityEngine;

public class ButtonBigQuit : MonoBehaviour {
  void Start () {}
  void Update () {
    if ((Input.GetKeyUp (KeyCode.Escape)) || (Input.GetKeyUp (KeyCode.Space)) || Input.GetMouseButtonDown (0)) {
      Application.Quit (); 
    }
  }
}
