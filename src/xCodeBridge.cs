/*
 * Holds a static Mute entry point whose body is gated to the iOS player.
 */
using UnityEngine;

public class xCodeBridge
{
	public static void Mute()
	{
		// Works only for iOS
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
}
