using UnityEngine;

public class buttonSenMessageToPlugin : MonoBehaviour {

	public string message;

	private float timer;
	public float timerValue = -5;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer+=Time.deltaTime;
	}
	
	/// <summary>
	/// Sends message only when timer is positive; with the default -5 the next send needs five
	/// seconds.
	/// </summary>
	void OnButtonPressed()
	{
		if(timer >0)
		{		
			GameObject obj = GameObject.Find("PluginManager");
			if(obj != null)
			{
				obj.SendMessage(message);
				timer= timerValue;
			}
		}
	}
}
