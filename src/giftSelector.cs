/*
 * Keeps one pair of gift and rate buttons: trial mode removes the Bottom variants, and other
 * builds remove the plain ones. Buttons that aren't found are skipped.
 */
using UnityEngine;

public class giftSelector : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(TrialManager.IsTrial())
		{
			GameObject obj = GameObject.Find("buttonGiftBottom");
			if(obj != null)
				DestroyObject(obj.gameObject);
			
			obj = GameObject.Find("buttonRateMyAppBottom");
			if(obj != null)
				DestroyObject(obj.gameObject);
		}
		else
		{
			GameObject obj = GameObject.Find("buttonGift");
			if(obj != null)
				DestroyObject(obj.gameObject);
			
			obj = GameObject.Find("buttonRateMyApp");
			if(obj != null)
				DestroyObject(obj.gameObject);
		}
	}
}
