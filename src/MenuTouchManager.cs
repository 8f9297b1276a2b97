/*
 * Reacts when the first mouse button or a touch goes down inside a fixed 2048 by 1536 screen
 * rectangle. It then casts a ray through the tk2d main camera and sends OnButtonPressed to every
 * hit object whose name starts with "button". Nothing happens while any object tagged Profile
 * exists or when no tk2d camera is present.
 */
using UnityEngine;

public class MenuTouchManager : MonoBehaviour {
	
	private Vector2[] points = new Vector2[20];
	
	
	
	// Use this for initialization
	void Start () {
	    Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () {
		Rect Display = new Rect(0.0f, 0.0f, 2048, 1536);
	
		if (Input.GetMouseButtonDown (0))
        {
            if (Display.Contains(Input.mousePosition))
            {
					if(GameObject.FindGameObjectsWithTag("Profile").Length>0) { //окно выбора профиля
						return;
					}
					
					if (tk2dCamera.inst) {
						Camera cam = tk2dCamera.inst.mainCamera;
						if (cam != null) {
							Ray ray = cam.ScreenPointToRay(Input.mousePosition);
							// The origin moves to z 100 and the direction's z is set to -1, so the
							// ray runs toward lower z. RaycastAll returns every collider on the
							// ray, so overlapping buttons each get the message.
							Vector3 org = ray.origin;
							org.z = 100.0f;
							ray.origin = org;
						
							Vector3 dir = ray.direction;
							dir.z = -1.0f;
							ray.direction = dir;
						
							RaycastHit[] hits = Physics.RaycastAll(ray, 1000);
							bool isHoveringOverSprite = false;
							for (int i = 0; i < hits.Length; ++i) {
								RaycastHit hit = hits[i];
								if (hit.collider.gameObject.name.StartsWith("button")) {
									hit.collider.gameObject.SendMessage("OnButtonPressed");
									isHoveringOverSprite = true;
								}
								if (hit.collider.gameObject.name.StartsWith("slider") && !isHoveringOverSprite)	{ //только если не нажата кнопка
								}
							}
						}
					}

            }
        }
	}
}
