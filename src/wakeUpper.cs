using UnityEngine;

public class wakeUpper : MonoBehaviour {

	// Use this for initialization
	private float timer = 0f;
	public float sleepTimeout = 0.5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every sleepTimeout seconds (0.5 by default) wake any sleeping Ball so physics keeps
		// moving it.
		timer += Time.deltaTime;
		if (timer > sleepTimeout) 
		{
			wakeUp();
			timer = 0f;
		}
	}

	void wakeUp()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		for (int i=0; i < balls.Length; i++)
		{

			// Every object tagged Ball needs a rigidbody.
			if (balls[i].rigidbody.IsSleeping())
			{
			 	balls[i].rigidbody.WakeUp();
			}
		}
	}
}
