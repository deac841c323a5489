/*
 * Plays the chase sequence. StartChase runs the gangster for the given time, then raises
 * onChaseShouldFinish once. FinishChase stops every scenery mover and has the mob catch the
 * gangster. After 0.5 s it shows the action cloud with a sound, and 2 s later it shows the
 * celebration popup, which receives the caller's close callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ChaseOnFootView : SOLLENEXBaseView {

	public List<SceneryMover> sceneryMovers;
	public MobController mob;
	public RunningGangsterController gangster;
	public GameObject actionCloud;
	public CelebrateGangsterCaughtController celebrationPopup;

    public event Action onChaseShouldFinish = () => {};

	public void SetUp(GangsterData gangsterData) {
		gangster.Setup(gangsterData);
		celebrationPopup.Setup(gangsterData);
	}

	public void StartChase(float duration) {
		gangster.StartChase(duration);
		// The end is driven by this timer, not by anything the gangster or the mob do.
		this.ExecuteDelayed(duration, onChaseShouldFinish);
	}

	public void FinishChase(Action onClose) {
		foreach (SceneryMover sceneryMover in sceneryMovers) {
			sceneryMover.StopMoving(true);
		}
		mob.CatchGangster();
		// Timeline from FinishChase: cloud at 0.5 s, popup at about 2.5 s.
		this.ExecuteDelayed(0.5f, () => {
			actionCloud.SetActive(true);
			AudioService.instance.PlayEffect(AudioId.PoliceArestCloud);
			this.ExecuteDelayed(2f, () => {
				celebrationPopup.Show(onClose);
			});
		});
	}
}
