/*
 * Shows the finished-mission content and confetti, and forwards continue to every onContinue
 * subscriber.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;

public class FinishedMissionView : View {
	public GameObject content;
	public GameObject confetti;
	public event Action onContinue = () => {};

	public void Show() {
		this.content.SetActive(true);
		this.confetti.SetActive(true);
	}

	// Called from "Inspector"
	public void OnContinue() {
		this.onContinue();
	}
}
