/*
 * Empty component: its constructor and Start contain no code.
 */
using UnityEngine;

public class iPhoneButtonMover : MonoBehaviour
{
	public iPhoneButtonMover ()
	{
		
	}
	
	void Start ()
	{
	}
}
