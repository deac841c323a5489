/*
 * Drives the house scene's camera, vehicles and alert timer, and reports player actions and
 * milestones through events for a mediator to handle. Start raises onStart, Setup skins every
 * vehicle, and StartVehicle zooms the camera onto the chosen vehicle and starts it, raising
 * onReadyToLoadMission once the vehicle reports it has started. LoadScene then adds the next scene
 * and removes sceneToUnload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HouseView : View {

	/// <summary>
	/// Each event starts with an empty delegate, so raising it never needs a null check, even with
	/// no subscriber.
	/// </summary>
	public event Action onStart = delegate {};
	public event Action onAlertTimerFinished = delegate {};
	public event Action onHomeButtonPressed = delegate {};
	public event Action onReadyToLoadMission = delegate {};
	public event Action onSwitchBackgroundMusic = delegate {};
	public event Action onShowIAPPopUp = delegate{};
	public event Action<MissionVehicleId> onVehicleTouched = delegate {};

	[Serializable]
	public class VehicleDriverData {
		public MissionVehicleId id;
		public HouseVehicleController vehicle;
		public CameraNode zoomOutNode;
		public CameraNode zoomInNode;
	}

	public List<VehicleDriverData> vehicles;
	public CameraControllerHouseView cameraController;

	private VehicleDriverData _currentVehicleDriver;

	protected virtual string sceneToUnload {
		get {
			return "Station";
		}
	}

	protected override void Start () {
		base.Start ();
		onStart();
	}

	public void Setup (CharacterSkinData skinData) {
		foreach (VehicleDriverData data in vehicles) {
			data.vehicle.SetSkin(skinData);
		}
	}

	/// <summary>
	/// The coroutine is started by method name so that ClearAlertTimer can stop it by that same
	/// name; stopped before the wait ends, it never raises onAlertTimerFinished.
	/// </summary>
	public void StartAlertTimer (float duration) {
		StartCoroutine("AlertTimer", duration);
	}

	public void ClearAlertTimer () {
		StopCoroutine("AlertTimer");
	}

	private IEnumerator AlertTimer (float duration) {
		yield return new WaitForSeconds(duration);

		onAlertTimerFinished();
	}

	/// <summary>
	/// Needs exactly one entry for the id: none or a duplicate logs an error and returns before the
	/// camera or vehicle is touched.
	/// </summary>
	public void StartVehicle (MissionVehicleId vehicle) {
		List<VehicleDriverData> datas = vehicles.FindAll(obj => obj.id == vehicle);
		if (datas.Count != 1) {
			Debug.LogErrorFormat("[HouseView::StartVehicle] Failed to find vehicle/driver for vehicleId={0}", vehicle);
			return;
		}

		_currentVehicleDriver = datas[0];

		// Camera input stays locked from here on, and this view never unlocks it.
		cameraController.LockInput();
		// The one-second zoom has an empty completion callback, so the vehicle starts at once,
		// alongside the camera move.
		cameraController.MoveToNode(_currentVehicleDriver.zoomInNode, 1.0f, delegate {});
		_currentVehicleDriver.vehicle.StartVehicle(OnVehicleStarted);
	}

	private void OnVehicleStarted () {
		onReadyToLoadMission();
	}

	/// <summary>
	/// The new scene is added next to the current one before sceneToUnload is removed; when that
	/// unload completes, Resources.UnloadUnusedAssets frees assets left unreferenced.
	/// </summary>
	public void LoadScene (string sceneName) {
		SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

		AsyncOperation asyncOperation = SceneManager.UnloadSceneAsync(sceneToUnload);
		asyncOperation.completed += delegate {
			Resources.UnloadUnusedAssets();
		};
	}

	public void OnHome () {
		onHomeButtonPressed();
	}

	/// <summary>
	/// Wired to each vehicle's touch; the player picks the vehicle that answers the alert.
	/// </summary>
	public void OnVehicleTouched (HouseVehicleController vehicle) {
		onVehicleTouched(vehicles.Find(obj => obj.vehicle == vehicle).id);
	}

	public void OnSwitchBackgroundMusic () {
		onSwitchBackgroundMusic();
	}

	public void ShowIAPPopUp(){
		onShowIAPPopUp ();
	}
}
