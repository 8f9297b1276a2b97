/*
 * Pairs two triggers into a teleport. A ball touching one is steered toward its center, with
 * collisions against the trigger's parent turned off. Once it is within 30 units, it is moved to
 * the partner trigger and launched along that trigger's right axis at speed 1400. Both scripts
 * then store the ball in ball, which stops either from pulling it again. OnTriggerExit clears the
 * field and restores the collision once neither side holds the ball.
 */
using UnityEngine;

public class TrubaTrigger : MonoBehaviour {
  public GameObject otherTrigger;
  public GameObject ball;
  
  // Use this for initialization
  void Start () {}
  // Update is called once per frame
  void Update () {}
  void OnTriggerEnter (Collider other) {
    CorrectDirection(other, 1.0f);
    // Only objects whose names start with Ball, and that this trigger has not just sent, play the
    // entry sound.
    if (other.gameObject.name.StartsWith ("Ball")) {
      if (ball != other.gameObject) {
        SoundManager.PlayAudio("TeleportIn");
      }    
    }

  }
  void OnTriggerStay (Collider other) { 
    CorrectDirection(other, 1.0f);  
    if (other.gameObject.name.StartsWith ("Ball")) {
      if (ball != other.gameObject) {
        Vector3 dist = (transform.position - other.transform.position);
        if (dist.magnitude < 30) {
          other.rigidbody.velocity = otherTrigger.transform.rotation * Vector3.right * 1400.0f;
    
          Vector3 pos = otherTrigger.transform.position;
          // The ball keeps its own z and takes only x and y from the partner trigger.
          pos.z = other.transform.position.z; 
          other.transform.position = pos;    
          ball = other.gameObject;
          
          TrubaTrigger otherScript = otherTrigger.GetComponent<TrubaTrigger>();
          if (otherScript != null) {
            otherScript.ball = other.gameObject;   
          }  
  
        }
      }
    }
  }
  void OnTriggerExit (Collider other) {
    if (other.gameObject.name.StartsWith ("Ball")) {
      if (ball == other.gameObject) {
        ball = null;
        
        TrubaTrigger otherScript = otherTrigger.GetComponent<TrubaTrigger>();
        if (otherScript != null) {          
          if (otherScript.ball == null) {
            Physics.IgnoreCollision(transform.parent.collider, other, false);
          }
        }
        
      }
    }
  }
  
  
  /// <summary>
  /// Redirects a ball toward this trigger's center at its current speed, adding 0.5 when that speed
  /// is below 100, so 40 becomes 40.5.
  /// </summary>
  void CorrectDirection(Collider other, float power) {
    if (other.gameObject.name.StartsWith ("Ball")) {
      if (ball != other.gameObject) {
              
        float speed = other.rigidbody.velocity.magnitude;
        if (speed < 100.0f) {
          speed += 0.5f;
        }
        Vector3 dif = (transform.position - other.transform.position).normalized;
        other.rigidbody.velocity = dif * speed;
        Physics.IgnoreCollision(transform.parent.collider, other);
      }    
    }
  }
  
}
