/*
 * Slides the team page in from one screen width to the right and back out over half a second,
 * raising onShow before it appears and onClose as hiding starts.
 */
using UnityEngine;
using System;
using strange.extensions.mediation.impl;
using DG.Tweening;


public class TeamPageView : View {

	public event Action onClose = () => {};
	public event Action onShow = () => {};

	private Vector3 targetPos;

	public void Setup(){
		gameObject.SetActive (false);
		targetPos = gameObject.transform.position;
	}

	public void Show(){
		onShow ();
		gameObject.SetActive (true);
		transform.position = new Vector3 (targetPos.x + Screen.width, targetPos.y, targetPos.z);
		transform.DOMoveX (targetPos.x, 0.5f);
	}

	public void Hide(){
		transform.DOMoveX (targetPos.x + Screen.width, 0.5f).OnComplete (() => {
			gameObject.SetActive(false);
		});
		// Fires at once, before the slide-out tween finishes.
		onClose ();
	}

}
