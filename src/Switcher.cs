/*
 * On the first collision with an object whose name starts with Ball, plays its AudioSource and its
 * Off animation and flips every linked object. Lighting and Laser are disabled, while DoorGear and
 * Door are enabled, and each door is sent AudioPlay. myEnabled stays false afterwards, so it acts
 * only once.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {

	public GameObject[] objects;
	
	bool myEnabled = true;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			myEnabled = false;
			
			audio.Play();
			
			tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite>();
			if (anim)
			{
				anim.Play("Off");
			}

			tk2dSprite sprite = GetComponent<tk2dSprite>();
			// Only a sprite showing TumblerOff is changed, to TumblerOn.
			if (sprite && sprite.spriteId == sprite.GetSpriteIdByName("TumblerOff"))
			{
				sprite.spriteId = sprite.GetSpriteIdByName("TumblerOn");
			}
			
			for (int i=0; i<objects.Length; i++)
			{
				Lighting lighting = objects[i].GetComponent<Lighting>();
				if (lighting != null)
				{
					lighting.MyEnable(false);
				}
				
				DoorGear doorGear = objects[i].GetComponent<DoorGear>();
				if (doorGear != null)
				{
					doorGear.myEnabled = true;
				}
				
				Door door = objects[i].GetComponent<Door>();
				if (door != null)
				{
					door.myEnabled = true;
					door.SendMessage("AudioPlay");
				}
				
				Laser laser = objects[i].GetComponent<Laser>();
				if (laser != null)
				{
					laser.MyEnabled(false);
				}
			}
		}
	}
}
