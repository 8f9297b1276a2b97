/*
 * Captures balls in a hole. A matching ball that enters while the hole is open goes onto the
 * HolePhysics layer and is renamed, dimmed and marked dead, and CloseHole starts. Two seconds
 * later, the parent plays its Close animation and both this trigger and MagnitToCenter stop
 * accepting balls. The animation event callback then destroys the held ball and moves the hole's
 * parts onto HolePhysics. ballInHole holds the most recently captured ball and is shared by the
 * entry, the coroutine and the callback.
 */
using UnityEngine;
using System.Collections;

public class ZTrigger : MonoBehaviour {
  GameObject ballInHole;
  public AudioClip closeDoorSound;
  
  bool closeDoor = false;
  bool myEnabled = true;
  
  void Start () {
  }
  
  void Update () {}
  
  void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
    // Acts only while a ball is held; clearing ballInHole makes later animation events do nothing.
    if (ballInHole != null) {
      Destroy (ballInHole);
      ballInHole = null;
      transform.parent.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
      
      Transform magnitToCenter = transform.parent.FindChild("MagnitToCenter");
      magnitToCenter.gameObject.layer = LayerMask.NameToLayer("HolePhysics");

      Transform trigger = transform.parent.FindChild("ZTrigger");
      trigger.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
    }
  }
  
  void OnTriggerEnter (Collider other) {
    if (other.gameObject.name.StartsWith ("Ball(Clone)")) {
      if (myEnabled) {
        other.gameObject.SendMessage ("StopSound"); 
        audio.Play();
          
        other.gameObject.layer = LayerMask.NameToLayer (
                "HolePhysics");
        Vector3 tmp = other.transform.position;
        tmp.z = -0.75f;
        other.transform.position = tmp;
        // The new name no longer starts with Ball(Clone), so this ball cannot trigger the hole
        // again.
        other.gameObject.name = "BallInHole";
  
        ballInHole = other.gameObject;
        StartCoroutine (CloseHole ());
        
        tk2dSprite sprite = ballInHole.GetComponent<tk2dSprite>();
        if (sprite != null) {
          sprite.SetLightness(0.7f,-1.5f);
          sprite.SetScale(0.85f,-1.0f);
        }
        
        Ball ballScript = other.gameObject.GetComponent<Ball>();
        if (ballScript != null)
        {
          ballScript.dead = true;
          other.gameObject.SendMessage ("IsGameOverAfterCannonShoot");
        }
      }
    }
  }
  
  public IEnumerator CloseHole () {
    // Each entry starts this coroutine, but closeDoor lets only the first run do the close
    // sequence; later runs end at once.
    if (!closeDoor) {
      closeDoor = true;
      yield return new WaitForSeconds (2.0f);
      GameObject go = transform.parent.gameObject;
      tk2dAnimatedSprite animSprite;
      animSprite = go.GetComponent<tk2dAnimatedSprite>();
      if (animSprite) {
        animSprite.Play ("Close");
        SoundManager.PlayAudio(closeDoorSound);
        animSprite.animationEventDelegate = AnimationEventDelegate;
      }
      myEnabled = false;
      MagnitToCenter mtc = go.GetComponentInChildren<MagnitToCenter>();
      if (mtc != null) {
        mtc.myEnabled = false;
      }
    }
  }
}
