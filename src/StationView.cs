/*
 * Station scene view: its public On* methods only raise the matching events for the mediator, and
 * StartVehicle runs the departure sequence, handing the caller's callback to the vehicle.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class StationView : View {
	public event Action onCarTouched = delegate {};
	public event Action onWantedTouched = delegate {};
	public event Action onExit = delegate {};
	public event Action onOpenShop = delegate {};

	[Serializable]
	public class VehicleDriverData {
		public MissionVehicleId id;
		public HouseVehicleController vehicle;
		public CameraNode zoomOutNode;
		public CameraNode zoomInNode;
	}

	public List<VehicleDriverData> vehicles;
	public CameraControllerHouseView cameraController;
	public List<GameObject> inputTrigger;

	public StationAlertSubView alertSubView;
	public StationBreakOutSubView breakOutSubView;

	private VehicleDriverData _currentVehicleDriver;

	/// <summary>
	/// Needs exactly one entry for the id; otherwise it logs and returns without calling
	/// onVehicleStarted. On success it disables every input trigger, locks camera input, zooms to
	/// the vehicle over one second and starts the vehicle, which is given onVehicleStarted.
	/// </summary>
	public void StartVehicle (MissionVehicleId vehicle, Action onVehicleStarted) {
		List<VehicleDriverData> datas = vehicles.FindAll(obj => obj.id == vehicle);
		if (datas.Count != 1) {
			Debug.LogErrorFormat("[HouseView::StartVehicle] Failed to find vehicle/driver for vehicleId={0}", vehicle);
			return;
		}

		_currentVehicleDriver = datas[0];

		foreach(GameObject input in inputTrigger) {
			input.SetActive(false);
		}

		cameraController.LockInput();
		cameraController.MoveToNode(_currentVehicleDriver.zoomInNode, 1.0f, delegate {});
		_currentVehicleDriver.vehicle.StartVehicle(onVehicleStarted);
	}

	public void OnCarTouched () {
		onCarTouched();
	}

	public void OnWantedTouched () {
		onWantedTouched();
	}
    
	public void OnExit () {
		onExit();
	}

	public void OnOpenShop() {
		onOpenShop ();
	}
}
