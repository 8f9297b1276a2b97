/*
 * Brakes balls inside this trigger by factor on each physics step. When one drops below speed 20,
 * it closes the parent LunkaScript and starts its LoadScene; clearing myEnabled keeps this from
 * happening a second time.
 */
using UnityEngine;

public class LunkaHoleStopper : MonoBehaviour {

	public bool myEnabled = true;
	public float factor = 0.999f;
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("Ball") && myEnabled)
		{
			other.rigidbody.velocity *= factor;
			if(other.rigidbody.velocity.magnitude < 20)
			{
				// Requires a parent that carries LunkaScript.
				GameObject parent = transform.parent.gameObject;
				LunkaScript script = parent.GetComponent<LunkaScript>();
				script.MyEnable(false);
				StartCoroutine(script.LoadScene());
				myEnabled = false;
			}
		}
	}
	
}
