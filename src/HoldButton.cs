/*
 * Pressure button. Any collider entering lights the sprite and plays its click, and a ball
 * entering also turns on the LunkaScript or Fan found on thePrefab. Any collider leaving turns the
 * button off, and a ball leaving also turns those targets off.
 */
using UnityEngine;
public class HoldButton : MonoBehaviour 
{
	public GameObject thePrefab;
	public bool myEnable = false;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	 void OnTriggerEnter(Collider other)
	 {
		// While the button is already down, a second entering body does not retrigger it.
		if(myEnable == true)
			return;
		
		var sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("HoldButtonOn");
		myEnable = true;
		audio.Play();
		if(other.gameObject.name.StartsWith("Ball") == true)
		{
			var script = thePrefab.GetComponent<LunkaScript>();
			if(script != null)
			{
				script.MyEnable(true);
			}
			var fan = thePrefab.GetComponent<Fan>();
			if(fan != null)
			{
				fan.MyEnable(true);
			}
		}
	 }
	
	
	void OnTriggerExit(Collider other)
	 {
		var sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("HoldButtonOff");
		myEnable = false;
		
		if(other.gameObject.name.StartsWith("Ball") == true)
		{
			var script = thePrefab.GetComponent<LunkaScript>();
			if(script != null)
			{
				script.MyEnable(false);
			}
			var fan = thePrefab.GetComponent<Fan>();
			if(fan != null)
			{
				fan.MyEnable(false);
			}
		}
	}
}
