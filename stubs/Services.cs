// Plain stand-ins for an ad service (SponsorPay's plugin, which answers that no coins were earned)
// and a rating prompt (iRater, which logs the request).
using System;
using UnityEngine;

namespace SponsorPay
{
	public class RequestError
	{
		public string Type, Code, Message;
	}

	public class SponsorPayPlugin
	{
		public event Action<double, string> OnDeltaOfCoinsReceived;
		public event Action<RequestError> OnDeltaOfCoinsRequestFailed;
		public event Action<string> OnNativeExceptionReceived, OnOfferWallResultReceived, OnBrandEngageResultReceived;

		public void Start(string appId, string userId, string securityToken) { }
		public void RequestNewCoins() => OnDeltaOfCoinsReceived?.Invoke(0, string.Empty);
		public void LaunchOfferWall(string currencyName) => OnOfferWallResultReceived?.Invoke("CLOSE_FINISHED");
	}

	public static class SponsorPayPluginMonoBehaviour
	{
		public static readonly SponsorPayPlugin PluginInstance = new SponsorPayPlugin();
	}
}

public static class iRaterBinding
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilPrompt, string url) =>
		Debug.Log("Review requested: " + url);
}
