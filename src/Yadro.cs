using UnityEngine;

public class Yadro : MonoBehaviour {
  float angle;
  public GameObject explosion;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
  void Update () {
    // Spins at 100 degrees per second.
    angle += Time.deltaTime * 100;
    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
  }
  /// <summary>
  /// Any exit destroys the core; a ball leaving it gets IsGameOverAfterCannonShoot and is removed.
  /// </summary>
  void OnCollisionExit (Collision other) {
    if (other.gameObject.name.StartsWith ("Ball")) {
      other.gameObject.SendMessage("IsGameOverAfterCannonShoot");
      DestroyObject(other.gameObject);
    }

    // Destruction is deferred to the end of the frame, so transform.position below can still be
    // read.
    DestroyObject(gameObject);

    // An exit usually carries no contacts; then the effect is spawned where the core is.
    Vector3 point = other.contacts.Length > 0 ? other.contacts[0].point : transform.position;
    Instantiate(explosion, point, transform.rotation);
  }
}
