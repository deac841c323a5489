/*
 * Holds the string id that names a room to its mediator.
 */
using UnityEngine;

public class RoomId : MonoBehaviour {

	public string id;
}
