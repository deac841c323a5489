/*
 * Wipes local player data and quits. It clears the purchase transaction log if possible, then
 * deletes and saves all player prefs and quits the application. A failure while clearing the log
 * is logged and does not stop the reset.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;

using UnityEngine;
using UnityEngine.Purchasing;

public class ResetUserCommand : EventCommand
{
    [Inject]
    public StorageService storageService { get; set; }

    public override void Execute()
    {
        try {
            UnityPurchasing.ClearTransactionLog();
		} catch (System.Exception) {
			Debug.Log("no UniryPurchasing available");
		}

        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Application.Quit();
        Debug.Log("Reset");
    }
}
