using UnityEngine;

/// <summary>
/// Damps motion by one percent per frame unless the object is on oil.
/// </summary>
public class barierOnOil : MonoBehaviour {
	
	public bool onOil=false;
	
	private Rigidbody _rigidbody;
	
	// Use this for initialization
	void Start () {
		_rigidbody=rigidbody;
	}
	
	// Update is called once per frame
	void Update () {
		if(!onOil){
			// Applied per frame, not per second, so the damping depends on frame rate.
			_rigidbody.velocity*=0.99f;
			_rigidbody.angularVelocity*=0.99f;
		}
	}

	void OnOil(){
		onOil = true;
	}

	void OffOil(){
		onOil = false;
	}
}
