/*
 * Connects a RoomView to the House and Configuration models. On register it picks the room's
 * starting state and listens for highlight events. OnDestroy removes those subscriptions.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RoomMediator : EventMediator {

	[Inject]
	public RoomView view { get; set; }

	[Inject]
	public House house { get; set; }

	[Inject]
	public Configuration configuration { get; set; }

	public override void OnRegister () {
		base.OnRegister();

		view.onUnveiled += OnUnveiled;
		// A pending unveil in house.roomsToUnveil wins over the configured unlock flag, and a room
		// missing from the configuration stays Locked.
		RoomView.State state = RoomView.State.Locked;
		string roomId = view.id;
		if (house.roomsToUnveil.Contains(roomId)) {
			state = RoomView.State.Unveil;
		} else if (configuration.hiddenObject.rooms.ContainsKey(roomId) && configuration.hiddenObject.rooms[roomId].unlocked) {
			state = RoomView.State.Unlocked;
		}
		view.SetState(state);

		view.HideHighlight();
		dispatcher.AddListener(EventId.ROOM_HIGHLIGHT, ShowHighlight);
		dispatcher.AddListener(EventId.HO_ITEM_FOUND, HideHighlight);
	}

	public void OnDestroy() {
		view.onUnveiled -= OnUnveiled;
		dispatcher.RemoveListener(EventId.ROOM_HIGHLIGHT, ShowHighlight);
		dispatcher.RemoveListener(EventId.HO_ITEM_FOUND, HideHighlight);
	}

	/// <summary>
	/// Dropping the id means the room is no longer given the Unveil state when a mediator next
	/// registers for it.
	/// </summary>
	private void OnUnveiled () {
		string roomId = view.id;
		if (house.roomsToUnveil.Contains(roomId)) {
			house.roomsToUnveil.Remove(roomId);
		}
		view.SetState(RoomView.State.Unlocked);
	}

	private void ShowHighlight(IEvent evt) {
		// The event data is a room id, so only the matching view starts its highlight, while
		// HO_ITEM_FOUND hides the highlight in every room.
		string roomId = (string)evt.data;
		if (roomId == view.id) {
			view.ShowHighlight();
		}
	}

	private void HideHighlight() {
		view.HideHighlight();
	}
}
