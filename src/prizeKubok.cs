/*
 * Shows a prize as open or closed by deleting the opposite child, based on the totals held by
 * menuTotalCounter on the "Collected" object.
 */
using UnityEngine;

public class prizeKubok : MonoBehaviour {

	public int needAlmaz = 10000;
	public int needKubok = 10000;

	// Use this for initialization
	void Start () {
		GameObject total = GameObject.Find("Collected");
		if(total!=null){
			menuTotalCounter counter = total.GetComponent<menuTotalCounter>();
			if(counter!=null){
				// Reaching either threshold opens the prize. The totals are read in Start, so they
				// must already have been summed by menuTotalCounter's Start.
				if(needAlmaz>counter.almazCount && needKubok>counter.kubokCount){
					Transform opened = transform.FindChild("Opened");
					if(opened!=null){
						Destroy(opened.gameObject);
					}
				}
				else{
					Transform closed = transform.FindChild("Closed");
					if(closed!=null){
						Destroy(closed.gameObject);
					}
				}
			}
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
