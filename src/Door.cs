/*
 * While enabled, slides the door from its start position along x or y at speed units per second
 * and picks a sprite frame from the distance travelled. Once past lenght it stops, halts the
 * linked gear and stops its audio.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	public bool myEnabled = false;
	Vector3 startPoint;
	public GameObject gear;
	public bool horizontal = false;
	public float lenght = 100;
	public float speed = 50;

	// Use this for initialization
	void Start () {
		// The start position is captured once, and every distance is measured against it.
		startPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(myEnabled) {
			if(horizontal == true)
				transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
			else
				transform.position += new Vector3(0, speed, 0) * Time.deltaTime;

			Vector3 dir = startPoint - transform.position;
			float mag = dir.magnitude;
			// The frame is the distance divided by 50 and truncated, so 130 units travelled gives
			// "Door2".
			int frame = (int)mag / 50;
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("Door" + frame.ToString("0"));

			if(mag > lenght) {
				myEnabled = false;
				// AudioStop runs only when a gear is assigned and it has a DoorGear component.
				if(gear != null) {
					DoorGear script = gear.GetComponent<DoorGear>();
					if(script != null) {
						script.myEnabled = false;
						AudioStop();
					}
				}
			}
		}
	}
	void AudioPlay() {
		if(audio == null)
			return;
		if(audio.clip == null)
			return;
		audio.Play();
	}
	void AudioStop() {
		if(audio == null)
			return;
		if(audio.clip == null)
			return;
		audio.Stop();
	}
}
