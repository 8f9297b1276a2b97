/*
 * On start, requests a review prompt unless iRaterADontAskAgain is stored as nonzero; a missing
 * key reads 0.
 */
using UnityEngine;

public class rateMyAppInit : MonoBehaviour {
	
	void Start(){ 
		if(PlayerPrefs.GetInt("iRaterADontAskAgain")==0) {
			iRaterBinding.askForReview(7, 1, TrialManager.RateMyAppURL);
		}
	}
}
