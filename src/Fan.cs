/*
 * Switches a fan on or off. It plays the matching sprite animation, starts or stops its audio, and
 * passes the same state to its FanZone child. Start applies the inspector value so the visuals
 * match it.
 */
using UnityEngine;
public class Fan : MonoBehaviour 
{
	public bool myEnabled = true;
	
	void Start () 
	{
		MyEnable(myEnabled);		
	}
	
	void Update () 
	{	
	}
	
	public void MyEnable(bool a_value)
	{
		if(a_value)
		{
			myEnabled = true;
			var sprite = GetComponent<tk2dAnimatedSprite>();
			sprite.Play("Enabled");
			if(audio != null)
			{
				audio.Play();
			}
			// Turning the fan on wakes every sleeping ball rigidbody, so resting balls respond to
			// the new push.
			var balls = GameObject.FindGameObjectsWithTag("Ball");
			for(int i = 0; i < balls.Length; i++)
			{
				balls[i].rigidbody.WakeUp();
			}
		}
		else
		{
			myEnabled = false;
			var sprite = GetComponent<tk2dAnimatedSprite>();
			sprite.Play("Disabled");
			if(audio != null)
			{
				audio.Stop();
			}
		}
		
		Transform child = transform.FindChild("FanZone");
		if(child != null)
		{
			FanZone script = child.GetComponent<FanZone>();
			if(script != null)
			{
				script.MyEnabled(a_value);
			}
		}
	}
}
