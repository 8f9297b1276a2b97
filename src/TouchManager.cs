/*
 * Drives a slingshot launcher from touches and the mouse. Each frame, Update casts rays under the
 * pointers and acts on objects named RotateButton or StartButton or prefixed button or slider.
 * Pressing StartButton stores the pulling pointer in start_fingerId, with 100 standing for the
 * mouse, and locks the StarterMech. RecalcStarterMech turns the pointer's distance from PivotPoint
 * into a spring frame, and a release away from StartButton calls Fire, which spawns the prefab
 * with a force scaled by that frame. Start must find PivotPoint, BallEndPoint and StarterMech
 * before any of this works.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
  public GameObject thePrefab;
  /// <summary>
  /// Base force; for spring frames 0 to 15, Fire scales it by a factor running from 1.0 down to
  /// 0.1.
  /// </summary>
  public float power  = 1500000;
  public float angle;
  public float targetAngle;

  GameObject     pivotPoint;
  GameObject     ballPoint;
  GameObject     starterMech;
  /// <summary>
  /// The touch pulling the spring: -1 when none and 100 while the mouse holds it. Fire, a cancel
  /// and SetDisabled put it back to -1.
  /// </summary>
  int            start_fingerId = -1;
  Vector3        finger_pos  = new Vector3(0,0,0);
  /// <summary>
  /// Chooses the rotation cap per step: 60 degrees while false, 3 once StartButton has been
  /// pressed. The mouse path turns it back off on slow devices.
  /// </summary>
  bool           firstRotate = false;
  StarterMech    starterMechScript;
  
  /// <summary>
  /// SetDisabled clears it, and so does Fire when Lives reports no further play; while false,
  /// rotate and start input is ignored, but button and slider hits still go through.
  /// </summary>
  bool           myEnable = true;
  /// <summary>
  /// Set only for the current frame when a rotate or start hit was handled; the end of Update uses
  /// it to recompute the spring and to decide whether the timer runs down.
  /// </summary>
  bool           on_control = false;
  Vector3        mouseOldPos;

  /// <summary>
  /// int_timer counts touch time spent off the target angle; touch rotation moves only once it
  /// passes rotateDelay.
  /// </summary>
  float          rotateDelay = 0.4f;
  float          int_timer   = 0.4f;

  int currentSpriteNum;

  // Use this for initialization
  void Start () {
    pivotPoint   = GameObject.Find("PivotPoint");
    ballPoint    = GameObject.Find("BallEndPoint");
    starterMech  = GameObject.Find("StarterMech");
    starterMechScript = starterMech.GetComponent<StarterMech>();
    
    if (DeviceUtil.IsSlow()) {
        Resources.UnloadUnusedAssets();
    }
  }
  
  /// <summary>
  /// Converts a screen point to world space through the tk2d camera, leaving it as it is if there
  /// is no camera. It measures the flat distance from PivotPoint and maps it to frame = 20 -
  /// (distance - 70) / 10, with 130 more taken off the distance on phones, truncated toward zero. A
  /// distance of 170 gives 10, and 175 gives 9.5, which becomes 9. Returns -1 and leaves the spring
  /// alone when no press is active.
  /// </summary>
  int RecalcStarterMech (Vector3 end) {
    if(tk2dCamera.inst)
    {
        Camera cam = tk2dCamera.inst.mainCamera;
        if(cam != null) {
            end = cam.ScreenToWorldPoint(end);
        }
    }
    if (start_fingerId >= 0) {
      Vector3 start = pivotPoint.transform.position;
      Vector3 length = end - start;
      length.z = 0;
      float dist = (length.magnitude-70);
      if (DeviceUtil.IsPhone())
      {
          dist -= 130;
      }
      int sprite = (int)(20 - (dist / 10));
      // Only frames 1 to 14 play the spring sound, and only when the frame has changed. A lower
      // frame, meaning a longer pull, raises the pitch: frame 10 gives 1.0 + 4 x 0.05 = 1.2.
      if (sprite > 0 && sprite < 15) {
        if (sprite != currentSpriteNum) {
          AudioSource audio = SoundManager.PlayAudio ("StartSpring");
          if (audio != null) {
            audio.pitch  = 1.0f + (14 - sprite) * 0.05f;
            audio.volume = 0.32f;
          }
        }
      }

      // The value SetSprite hands back, not the raw frame, is stored and returned, so Fire and the
      // next comparison use it.
      sprite = starterMechScript.SetSprite (sprite);
      currentSpriteNum = sprite;
      return sprite;
    }

    return -1;
  }

  void Fire (int ballPos) {
    // A spring frame above 14 counts as no pull: the press is dropped and the mechanism unlocked
    // without launching.
    if (starterMechScript.GetSprite () > 14) {
      start_fingerId = -1;
      starterMechScript.Unlock ();
      return;
    }

    // The force runs along the launcher's local +y axis, because this -y direction is negated at
    // AddForce; the ball spawns at BallEndPoint at z = -5, shifted 10 units per frame along that
    // axis.
    Vector3 dir = transform.rotation * new Vector3(0, -1, 0);
    dir.Normalize();

    Vector3 tmp = ballPoint.transform.position;
    Vector3 deltaY = transform.rotation * new Vector3(0, (10 * ballPos), 0);
    tmp.z = -5;
    GameObject go = Instantiate (thePrefab, tmp+deltaY, transform.rotation) as GameObject;
    
    int tmpBallPos = ballPos;
    // Frames are capped at 15 and the factor is 0.1 + 0.9 x (15 - frame) / 15: frame 0 gives 1.0,
    // frame 10 gives 0.4 and frame 15 gives 0.1. The mechanism's fSpeed is set to the same factor.
    if (tmpBallPos > 15) {
        tmpBallPos = 15;
    }

    float smallForce = 0.1f;
    float difForce = 1-smallForce;
    float valPow = smallForce + difForce * ((15-tmpBallPos)/15.0f);

    go.rigidbody.AddForce (dir * -1 * power * valPow);

    start_fingerId = -1;
    starterMechScript.Lock (false);
    starterMechScript.fSpeed = valPow;

    go.SendMessage ("PlaySound", 1f);
    SoundManager.PlayAudio ("StartBall");

    // Each shot spends a life through the Lives object; when DecLives returns false, the launcher
    // stops taking input and its sprites are tinted grey.
    GameObject live_go = GameObject.Find ("Lives");
    if (live_go != null) {
      Lives live = live_go.GetComponent<Lives> ();
      if (live != null) {
        bool isPlay = live.DecLives ();
	  	if (!isPlay) {
          myEnable = false;
          tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
          for(int s=0;s<sprites.Length;s++) {
            sprites[s].color = new Color(0.75f, 0.75f, 0.75f);
          }
        }
      }
    }
  }
  
  void SetDisabled() {
    myEnable = false;
    start_fingerId = -1;
  }

  void SetEnabled() {
    myEnable = true;
  }

  void ShowRaycast(bool a_value) {
    PathRaycast pRaycast = GetComponentInChildren<PathRaycast>();
    if (pRaycast != null) {   
      pRaycast.MyEnabled(a_value);
    }
  }
  
  /// <summary>
  /// Only timer values from 0 to rotateDelay are applied, mapped to a blend fraction from 0 to 1;
  /// any other value leaves the path color as it is.
  /// </summary>
  void SetRaycastColorSafe(float a_value) {
    if (a_value < 0) {
      return;
    }

    if (a_value > rotateDelay) {
      return;
    }

    Color dark = new Color(0.8f, 0.5f, 0.02f);
    Color light = new Color(0.8f, 0.5f, 0.02f);
    float val = a_value / rotateDelay;
    Color clr = Color.Lerp(light, dark, val);
    SetRaycastColor(clr);
  }
  
  void SetRaycastColor(Color color) {
    PathRaycast pRaycast = GetComponentInChildren<PathRaycast>();
    if (pRaycast != null) {   
      pRaycast.SetColor(color);
    }
  }
  
  // Update is called once per frame
  void Update () {
    // on_control and isFire describe this frame only. isFire set means a pointer is over
    // StartButton now, so a release at that point cancels instead of firing.
    on_control = false;
    bool isFire = false;
    foreach(Touch item in Input.touches) {

      if(tk2dCamera.inst)
        {
            Camera cam = tk2dCamera.inst.mainCamera;
          if(cam != null) {
        // The ray starts at z = 100 and heads toward negative z, so RaycastAll collects every
        // collider under the touch, and each hit is checked against all control names.
        Ray screenRay = cam.ScreenPointToRay(item.position);
            Vector3 tmp1 = screenRay.origin; tmp1.z = 100.0f;
            screenRay.origin = tmp1;
            Vector3 tmp2 = screenRay.direction; tmp2.z = -1.0f;
            screenRay.direction = tmp2;
            RaycastHit[] hits = Physics.RaycastAll(screenRay, 1000.0f);
            foreach (RaycastHit hitsCol in hits) {
              if (hitsCol.collider.gameObject.name == "RotateButton") {
                if (myEnable) {
                  Vector3 length = screenRay.origin - transform.position;
                  // The aim runs from the touch point to the launcher, and the -90 degree offset
                  // lines the launcher's local y axis up with it.
                  targetAngle = Mathf.Atan2(-length.y, -length.x);
                  float cur_angle = Quaternion.Angle(transform.rotation, 
                    Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward));
                  // While the launcher is more than 0.05 degrees off target, the timer grows;
                  // otherwise it shrinks. Each branch first clamps it, to 0 or to 3 x rotateDelay,
                  // so a change of direction starts from that bound.
                  if (Mathf.Abs(cur_angle) > 0.05f) {               
                    if (int_timer < 0) {
                      int_timer = 0; 
                    }
                    int_timer += Time.deltaTime;
                    SetRaycastColorSafe(int_timer);
                  } else {
                    if (int_timer > rotateDelay*3) {
                      int_timer = rotateDelay*3; 
                    }
                    int_timer -= Time.deltaTime;
                    SetRaycastColorSafe(int_timer);
                  }

                  float maxangle = 3;
                  if (!firstRotate) {
                    maxangle = 60;
                  }
                  // k limits each step to about maxangle degrees: 30 degrees off with the 3 degree
                  // cap gives k = 0.1. Touch rotation then waits until the timer passes
                  // rotateDelay, 0.4 s.
                  float k = 1.0f;
                  if (cur_angle > maxangle) {
                    k = maxangle / cur_angle;
                  }
                  
                  if (int_timer > rotateDelay) {
                    transform.rotation =  Quaternion.Lerp(transform.rotation, 
                        Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward), k);
                  }
                  on_control = true;
                }
              }
              if (hitsCol.collider.gameObject.name == "StartButton") {
                if (myEnable) {
                  start_fingerId = item.fingerId;
                  // Began locks the spring; Ended or Canceled releases it, resets fSpeed and hides
                  // the path; other phases keep it locked with the path shown. Setting the timer
                  // to rotateDelay lets rotation resume after one more frame off target.
                  if (item.phase == TouchPhase.Began) {
                    starterMechScript.Lock (true);
                  } else if (item.phase == TouchPhase.Canceled || item.phase == TouchPhase.Ended) {
                    starterMechScript.Unlock ();
                    starterMechScript.fSpeed = 1;
                    start_fingerId = -1;
                    ShowRaycast(false);
                  } else {
                    start_fingerId = item.fingerId;
                    ShowRaycast(true);
                    starterMechScript.Lock (true);
                  }
                  on_control = true;
                  firstRotate = true;
                  isFire = true;
                  int_timer = rotateDelay;
                }
              }
              if (hitsCol.collider.gameObject.name.StartsWith("button")) {
                // Buttons react only when a touch ends, and only while no spring pull is in
                // progress.
                if (start_fingerId == -1 && item.phase == TouchPhase.Ended) {
                  hitsCol.collider.gameObject.SendMessage ("OnButtonPressed");
                }
              }
            
              if (hitsCol.collider.gameObject.name.StartsWith("slider")) {
                if (item.phase == TouchPhase.Moved) {
                  hitsCol.collider.gameObject.SendMessage ("OnSlide", item.deltaPosition);
                } else if (item.phase == TouchPhase.Canceled || item.phase == TouchPhase.Ended) {
                  hitsCol.collider.gameObject.SendMessage ("OnEnded", item.deltaPosition);
                }
              }
            }
            // The pulling finger is followed even after it leaves StartButton. When it lifts, the
            // spring frame at that point is fired, unless a touch handled earlier this frame was
            // on StartButton.
            if (item.fingerId == start_fingerId) {
              if (myEnable) {
                finger_pos = item.position;

                if (item.phase == TouchPhase.Ended) {
                  int current_pos = RecalcStarterMech (finger_pos);
                  if (!isFire) {
                    Fire (current_pos);
                  } else {
                    start_fingerId = -1;
                    starterMechScript.Unlock ();
                  }
                  ShowRaycast(false);

                }


              }
            }
          }
        }
    }    

    // Runs on the press frame and on every frame while the mouse owns the pull. With time stopped
    // it returns from Update entirely, skipping the release handling below.
    if(Input.GetMouseButtonDown(0) || start_fingerId == 100)
    {
        if(Time.timeScale == 0) return;
        
      if(tk2dCamera.inst)
      {
          Camera cam = tk2dCamera.inst.mainCamera;
          if(cam != null) {
        Ray screenRay = cam.ScreenPointToRay(Input.mousePosition);
        Vector3 tmp1 = screenRay.origin; tmp1.z = 100.0f;
        screenRay.origin = tmp1;
        Vector3 tmp2 = screenRay.direction; tmp2.z = -1.0f;
        screenRay.direction = tmp2;

        RaycastHit[] hits = Physics.RaycastAll(screenRay, 1000.0f);

        finger_pos = Input.mousePosition;
  
        foreach ( RaycastHit hitsCol in hits ) {
          if (hitsCol.collider.gameObject.name == "RotateButton") {
            if (myEnable) {
              Vector3 length = screenRay.origin - transform.position;
              targetAngle = Mathf.Atan2 (-length.y, -length.x);
              float cur_angle = Quaternion.Angle(transform.rotation, 
                Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward));
              // Mouse aiming turns at once, without the int_timer delay used for touches, under
              // the same 3 or 60 degree cap.
              float maxangle = 3;
              float k = 1;
              if (!firstRotate) {
                maxangle = 60;
              }
              if (cur_angle > maxangle) {
                k = maxangle/cur_angle;
              }
              transform.rotation = Quaternion.Lerp(transform.rotation, 
                Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward), k);
              on_control = true;
            }
          }
          if (hitsCol.collider.gameObject.name == "StartButton") {
            if (myEnable) {
              start_fingerId = 100;
              on_control = true;
              starterMechScript.Lock (true);
              firstRotate = true;
              if ( DeviceUtil.IsSlow ()) {
                firstRotate = false;
              }
              isFire = true;
              ShowRaycast(true);
            }
          }

          if (hitsCol.collider.gameObject.name.StartsWith("button")) {
            // Unlike touches, buttons react when the mouse is pressed; this block sees a free pull
            // state only on that press frame.
            if (start_fingerId == -1) {
              hitsCol.collider.gameObject.SendMessage ("OnButtonPressed");
            }
          }
          
          if (hitsCol.collider.gameObject.name.StartsWith("slider")) {
            // mouseOldPos changes only while the mouse is over a slider, so the first delta is
            // measured from where the mouse was last seen over one.
            Vector2 delta = Input.mousePosition - mouseOldPos;
            hitsCol.collider.gameObject.SendMessage ("OnSlide", delta);
            mouseOldPos = Input.mousePosition;
          }
            
        }
          }
      }
    }
    
    // With a pull active but no control hit this frame, the timer runs down, which feeds the path
    // color.
    if (!on_control && start_fingerId != -1) {
      int_timer -= Time.deltaTime;
      SetRaycastColorSafe(int_timer);
    }
    
    // A mouse release off the buttons still reads the pull from the release point.
    int pos = -1;
    if (on_control || (Input.GetMouseButtonUp(0) && start_fingerId == 100)) {
      pos = RecalcStarterMech (finger_pos);
    }
    // The Jump button, or a mouse release during a mouse pull, fires with the frame computed
    // above; if the pointer is over StartButton this frame, the pull is cancelled instead.
    if (Input.GetButtonUp("Jump") || (Input.GetMouseButtonUp(0) && start_fingerId == 100) ) {
      if (myEnable) {
        if (!isFire) {
          Fire(pos);
        } else {
          start_fingerId = -1;
          starterMechScript.Unlock ();
        }
        ShowRaycast(false);
      }
    }
  }
}
