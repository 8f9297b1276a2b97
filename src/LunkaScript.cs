/*
 * Controls an opening that captures balls. An entering ball is tied by SpringJoint to a newly
 * spawned rotating object, renamed BallInLunka, and announced to itself and the optional cars.
 * MyEnable opens or closes the opening: it plays the animation and a sound on change, toggles the
 * collider, and passes the state to the child LunkaHole. LoadScene shows the stats menu a second
 * later with its sprites fully transparent.
 */
using UnityEngine;
using System.Collections;

public class LunkaScript : MonoBehaviour {

	public GameObject thePrefab;
	public GameObject lunkaRotateObject = null;

	public bool myEnabled = true;
	
	public GameObject car;
	public GameObject car2;
	
	void Start () {
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		if(!myEnabled)
		{
			MyEnable(false);
			sprite.Play("Closed");
		}
	}
	
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			Vector3 pos = collider.transform.position;
			// The ball sits at the center, 5 units toward -z, while the joint is created and
			// connected, and then returns to pos.
			collider.gameObject.transform.position = transform.position + new Vector3(0, 0, -5);
			
			// Only one rotating object is ever made. The renamed BallInLunka still starts with
			// Ball, so later entries pass the name check but only play the sound.
			if (lunkaRotateObject == null)
			{
				lunkaRotateObject = Instantiate(thePrefab, transform.position, transform.rotation) as GameObject;
				if (lunkaRotateObject != null)
				{
					SpringJoint joint = lunkaRotateObject.GetComponent<SpringJoint>();
					if (joint != null)
					{
						joint.connectedBody = collider.gameObject.rigidbody;
						collider.gameObject.name = "BallInLunka";
						collider.gameObject.SendMessage("BallInLunka");
						collider.transform.parent = null;
					}
				}
				lunkaRotateObject.transform.parent = this.transform;
				if(car != null)
				    car.SendMessage("BallInLunka");
				if(car2 != null)
				    car2.SendMessage("BallInLunka");
			}
			collider.transform.position = pos;
			audio.Play();
		}
		
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("Ball"))
		{
			// BallInHole also starts with Ball, so the second test matters only while closed.
			// Above speed 100, speed drops by 0.2% per step.
			if((other.gameObject.name.StartsWith("Ball") && myEnabled) || other.gameObject.name.StartsWith("BallInHole"))
			{
				if(other.gameObject.transform.rigidbody.velocity.magnitude > 100)
				{
					other.gameObject.transform.rigidbody.velocity *= 0.998f;
				}
			}
		}
	}
	
	public void MyEnable(bool a_value)
	{
		
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		if(a_value != myEnabled)
			SoundManager.PlayAudio("end_close");
		if(a_value)
		{
			myEnabled = true;
			sprite.Play("Open");
			collider.enabled = true; // enable collider
			GameObject[] balls = GameObject.FindGameObjectsWithTag ("Ball");
			for (int i=0; i < balls.Length; i++)
			{
				balls[i].rigidbody.WakeUp();
			}
		}
		else
		{
			myEnabled = false;
			sprite.Play("Close");
			collider.enabled = false;
		}
			
			
		Transform t = this.transform.FindChild("LunkaHole");
		if(t != null)
		{
			LunkaHole lunkaHole = t.GetComponent<LunkaHole>();
			if(lunkaHole != null)
			{
				lunkaHole.myEnable = a_value;
			}
		}
	}
	
	public GameObject statMenuPrefab;
	public string sceneName;
	public IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(1);
		
		GameObject statMenu = Instantiate(statMenuPrefab) as GameObject;
		
		tk2dSprite[] sprites = statMenu.GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites) 
		{
			Color tempColor = sprite.color;
			tempColor.a = 0;
			sprite.color = tempColor;
		}
	}
	
}
