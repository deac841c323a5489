/*
 * Passes this icon's AppId to every onTouch subscriber when the icon is touched.
 */
using UnityEngine;
using System;

public class AppIconView : MonoBehaviour
{
	public AppId id;

	private Action<AppId> _onTouch = (AppId id) => {};

	public event Action<AppId> onTouch
	{
		add { _onTouch += value; }
		remove { _onTouch -= value; }
	}

	public void OnTouch()
	{
		Debug.Log("id: " + id);
		_onTouch(id);
	}
}
