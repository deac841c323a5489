/*
 * Runs a callback after a delay in seconds through a coroutine on the given MonoBehaviour, or at
 * once when the delay is zero or negative.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class MonoBehaviourExtensions
{
	public static void ExecuteDelayed(this MonoBehaviour mb, float delay, Action callback)
	{
		if (delay > 0f)
		{
			// WaitForSeconds counts scaled time, and the callback never runs if mb is destroyed or
			// its object deactivated first.
			mb.StartCoroutine(RunExecuteDelayed(delay, callback));
		}
		else
		{
			callback();
		}
	}

	private static IEnumerator RunExecuteDelayed(float delay, Action callback)
	{
		yield return new WaitForSeconds(delay);
		callback();
	}
}
