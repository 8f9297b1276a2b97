/*
 * Steers balls in this trigger toward its center. Once a ball comes within 20 units, it is sunk:
 * it moves to the HolePhysics layer, stops colliding with other balls, drops to z -0.75 and is
 * dimmed and shrunk, and every Button-tagged object receives SetDisabled. The destroy flag is
 * never cleared, so from then on Update removes any object named LunkaRotateObject(Clone) it
 * finds.
 */
using UnityEngine;

public class LunkaHole : MonoBehaviour {
	private bool destroy = false;
	public bool myEnable = true;
	
	void Start () {
	
	}
	

	void Update () {
		if(destroy)
		{
			GameObject obj = GameObject.Find("LunkaRotateObject(Clone)");
			if(obj != null)
			{
				DestroyObject(obj);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
	    CorrectDirection(other, 0.75f);
	}
	
	void OnTriggerStay(Collider other)
	{
	    CorrectDirection(other , 0.25f);
	}
	
	void OnTriggerExit(Collider other) 
	{
		CorrectDirection(other, 1);
	}
	
	/// <summary>
	/// Adds a pull toward the center scaled by speed and power, then restores the old speed, plus
	/// 0.05 below 100. Example: speed 10 along x, center along y, power 0.75 gives (10, 7.5),
	/// rescaled to about (8.04, 6.03).
	/// </summary>
	void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.CompareTag ("Ball") && myEnable) {
			float velocity = other.rigidbody.velocity.magnitude;
			Vector3 point = other.transform.position;
			Vector3 distV = this.transform.position - other.transform.position;
			other.rigidbody.velocity += distV.normalized * velocity * power;
					
			if (velocity < 100) {
				velocity += 0.05f;
			}

			other.rigidbody.velocity = other.rigidbody.velocity.normalized * velocity;

			if(distV.magnitude < 20)
			{
				other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
				DisableButtons();
				
				GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
				for (int i=0; i < balls.Length; i++)
				{
					if(balls[i] != other.gameObject)
					{
						Physics.IgnoreCollision(balls[i].collider, other.gameObject.collider);
					}
				}				
				
				point.z =-0.75f;
				other.transform.position = point;
				
				tk2dSprite sprite = other.gameObject.GetComponent<tk2dSprite>();
				if (sprite != null)
				{
					sprite.SetLightness(0.7f, -1.5f);
					sprite.SetScale(0.85f,-1f);
				}
				
				other.isTrigger = false;
				destroy = true;
			}
		}
	}
	
	void DisableButtons()
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons[i].SendMessage("SetDisabled");
		}
	}
}
