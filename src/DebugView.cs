/*
 * A view whose one action deletes every key and value stored in PlayerPrefs.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class DebugView : View
{
    public void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
