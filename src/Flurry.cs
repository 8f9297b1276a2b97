/*
 * Offers analytics-style static methods with empty bodies, so calls to them compile and do
 * nothing.
 */
using System.Collections.Generic;

public static class Flurry 
{
	public static void startSession( string apiKey ) { }
	public static void logEvent( string eventName, bool isTimed ) { }
	public static void logEventWithParameters( string eventName, Dictionary<string,string> parameters, bool isTimed ) { }
}
