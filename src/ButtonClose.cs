/*
 * Destroys the parent object, and this object with it, when the tk2d button is clicked, and does
 * nothing when there is no parent; the click handler is attached only while the component is
 * enabled.
 */
using UnityEngine;

public class ButtonClose : MonoBehaviour {
  public tk2dUIItem okButton;

  void OnEnable() {
    okButton.OnClick += OKButton;
  }
  
  void OnDisable() {
    okButton.OnClick -= OKButton;
  }
  
  void OKButton() {
    Transform tmp = transform.parent;
    if (tmp != null) {
      DestroyObject (tmp.gameObject);
    }
  }
}
