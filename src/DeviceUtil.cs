/*
 * Records the screen size once so that width holds the longer side and height the shorter, then
 * derives coarse device classes from that height. Init must run before Platform or IsPhone, since
 * both read height, which starts at zero.
 */
using UnityEngine;


public class DeviceUtil : MonoBehaviour
{

#region Member data and properties
	public static float width = 0, height;
#endregion
	
#region Public staging API
	
	public static void Init()
	{
		width = Screen.width;
		height = Screen.height;
		
		SafeSwap(ref width, ref height);

	}

#endregion

#region Swap API

	static private void SafeSwap(ref float a, ref float b)
	{
		if( a < b)
			Swap(ref a, ref b);
	}

	static void Swap(ref float a, ref float b)
	{
		float tmp = a;
		a = b;
		b = tmp;		
	}
	#endregion

#region Optimization API

#region Analysis
	
	public static string Platform()
	{
		// Example: a 768x1024 screen is swapped to width 1024, height 768, so Platform returns
		// "2x" and IsPhone returns false.
		if( height > 800)
			return "4x";
		if( height > 700)
			return "2x";
		return "2y";
	}

	public static bool IsPhone()
	{
		if( height < 768)
			return true;
		return false;
	}
	
	public static bool IsSlow() {
		return slow;
	}

	static bool slow = false;
#endregion
#endregion
}
