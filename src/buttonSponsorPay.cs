/*
 * Links the SponsorPay plugin to the stored key balance. Awake requests destruction of its own
 * GameObject. Start, only in trial mode, subscribes the handlers, starts the plugin with the user
 * ID and requests new coins. The coin handler adds the delta to Keys, then refreshes the Collected
 * display and the stageEnablers under selectStage. A button press, also only in trial mode, opens
 * the offer wall.
 */
using UnityEngine;
using SponsorPay;

public class buttonSponsorPay : MonoBehaviour
{
	private string userId		= "userID";
	private string appId		= string.Empty;
	
	private string securityToken     = string.Empty;
	
	private SponsorPayPlugin sponsorPayPlugin;
	
	void Awake()
	{
		DestroyObject(gameObject);
	}
	// Use this for initialization
	void Start ()
	{
		if(TrialManager.IsTrial())
		{
		print("SponsorPaySDKDemo's Start invoked");
		userId = TrialManager.userId;
		
		// SponsorPay plugin initialization
		Debug.Log ("\n\n-= SponsorPay =- start");
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		
		// Assignment of event callbacks
		Debug.Log ("\n\n-= SponsorPay =- delegates");
		sponsorPayPlugin.OnDeltaOfCoinsReceived					 += OnSPDeltaOfCoinsReceived;
		sponsorPayPlugin.OnDeltaOfCoinsRequestFailed			 += OnSPDeltaOfCoinsRequestFailed;
		sponsorPayPlugin.OnNativeExceptionReceived				 += OnNativeExceptionReceivedFromSDK;
		sponsorPayPlugin.OnOfferWallResultReceived	 += OnOFWResultReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived 		 += OnMBEResultReceived;	
		
		Debug.Log ("\n\n-= SponsorPay =- USER ID " + userId);
		// SponsorPay plugin start
		sponsorPayPlugin.Start (appId, TrialManager.userId, securityToken);
		
		requestNewCoins ();
		}
	}
	//---------------------------------------------------------------------
	//
	// Local methods
	//
	//---------------------------------------------------------------------
	
	private void sendAdvertiserCallbackNow()
	{
	}
	
	private void launchOfferWall ()
	{
		sponsorPayPlugin.LaunchOfferWall (string.Empty);
	}
	private void launchInterstitial ()
	{
	}
	
	private void requestNewCoins ()
	{
		sponsorPayPlugin.RequestNewCoins ();
		Debug.Log ("\n\n-= SponsorPay =- Request coins");
	}
	
	//---------------------------------------------------------------------
	//
	// Implementation of SponsorPayPlugin Delegates
	//
	//---------------------------------------------------------------------
	
	public void OnSPDeltaOfCoinsReceived (double deltaOfCoins, string lastTransactionId)
	{
		Debug.Log ("\n\n-= SponsorPay =- Delta of coins: " + deltaOfCoins + ". Transaction ID: " + lastTransactionId);
		
		// The double delta is cast to int, which truncates toward zero: 2.9 adds 2 and -1.5
		// subtracts 1. Keys starts from 0 when unset, and Flush writes the new total at once.
		int keys = PreviewLabs.PlayerPrefs.GetInt("Keys" , 0);
		keys += (int)deltaOfCoins;
		
		PreviewLabs.PlayerPrefs.SetInt("Keys", keys);
		PreviewLabs.PlayerPrefs.Flush();
		
		GameObject obj = GameObject.Find("Collected");
		if(obj != null)
		{
			obj.SendMessage("UpdateKeys");
		}
		
		obj = GameObject.Find("selectStage");
		if(obj != null)
		{
			// Called without its includeInactive argument, GetComponentsInChildren returns only
			// active stageEnabler components.
			stageEnabler[] scripts = obj.GetComponentsInChildren<stageEnabler>();
			foreach(stageEnabler e in scripts)
			{
				e.TryToEnable();
			}
		}
	}
	
	public void OnSPDeltaOfCoinsRequestFailed (RequestError error)
	{
		// Request failures only reach the debug log, formatted with the error's type, code and
		// message.
		ReportError (string.Format ("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", error.Type, error.Code, error.Message));
	}
	
	void OnButtonPressed()
	{
		if(TrialManager.IsTrial())
		{
			// Any exception from launching the offer wall is caught and logged, so a failed launch
			// does not leave this handler.
			try
			{
    			launchOfferWall ();
			}
			catch(System.Exception e)
			{
				ReportError (e.Message);
			}
		}
	}
	
	private void ReportError (string str)
	{
		Debug.Log ("\n\n-= SponsorPay Error =- " + str);
	}
	
	public void OnNativeExceptionReceivedFromSDK (string message)
	{
		Debug.Log ("\n\n-= SponsorPay message =- " + message);
	}
	
	public void OnOFWResultReceived (string message)
	{
		Debug.Log ("\n\n-= SponsorPay message =- " + message);
	}
	
	public void OnMBEResultReceived (string message)
	{
		Debug.Log ("\n\n-= SponsorPay message =- " + message);
	}
}
