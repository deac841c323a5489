/*
 * Runs the end-of-mission screen: the MISSION_FINISHED event shows the view, loops a cheer and
 * starts a timer coroutine. OnContinue acts once, from the view's continue event or the timeout,
 * then stores a scene-switch action in the shared UIState and dispatches UI_TRANSITION_SHOW.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.SceneManagement;
using System.Collections;

public class FinishedMissionMediator : EventMediator {
	private const float CELEBRATION_DURATION_MINIMUM = 0f;
	private const float CELEBRATION_DURATION_MAXIMUM = 8f;

	/// <summary>
	/// Stays false until Celebrate passes its minimum wait, and OnContinue clears it, so a second
	/// tap or the later timeout does nothing.
	/// </summary>
	private bool _acceptingInput;

	[Inject]
	public FinishedMissionView view { get; set; }

	[Inject]
	public Mission mission { get; set; }

	[Inject]
	public UIState uiState { get; set; }

	[Inject]
	public AudioService audioService { get; set; }

	public override void OnRegister() {
		base.OnRegister();
		this.dispatcher.AddListener(EventId.MISSION_FINISHED, this.OnMissionFinished);
		this.view.onContinue += this.OnContinue;
	}

	private void OnDestroy() {
		this.dispatcher.RemoveListener(EventId.MISSION_FINISHED, this.OnMissionFinished);
		this.view.onContinue -= this.OnContinue;
	}

	private void OnMissionFinished(IEvent payload) {
		this.view.Show();
		this.audioService.PlayLoop(AudioId.KidsCheer);
		StartCoroutine(this.Celebrate());
	}

	/// <summary>
	/// With a minimum of 0, input opens after the first yield; without a tap within 8 more seconds,
	/// the coroutine continues by itself.
	/// </summary>
	private IEnumerator Celebrate() {
		yield return new WaitForSeconds(CELEBRATION_DURATION_MINIMUM);
		_acceptingInput = true;
		yield return new WaitForSeconds(CELEBRATION_DURATION_MAXIMUM);
		this.OnContinue();
	}

	void OnContinue() {
        if( !_acceptingInput ) {
            return;
        }

		_acceptingInput = false;

		//Stop cheering sounds and the Celubration auto-continue Coroutine
		this.audioService.StopLoop(AudioId.KidsCheer);
		StopAllCoroutines();

		// The action loads Station additively before unloading this mediator's own scene.
		this.uiState.continueAction = () => {
			this.audioService.StopAllLoops();
			this.audioService.StopMusic();
			SceneManager.LoadSceneAsync("Station", LoadSceneMode.Additive);
			SceneManager.UnloadSceneAsync(this.gameObject.scene.name);
		};
		this.dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
	}
}
