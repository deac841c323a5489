/*
 * A camera stop with an orthographic size and directed links to neighbouring stops, used for swipe
 * navigation and rebuilt at runtime as a grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraNode : MonoBehaviour {
    public float cameraSize;
    public List<Connection> connections;

    [System.Serializable]
    public class Connection {
        public enum Direction {
            Up,
            Right,
            Down,
            Left
        }

        public Direction direction;
        public CameraNode node;
    }

    public float x => transform.position.x;
    public float y => transform.position.y;

    /// <summary>
    /// Drops every link in that direction, including duplicates.
    /// </summary>
    public void RemoveConnections(Connection.Direction direction)
    {
        connections.RemoveAll(obj => obj.direction == direction);

    }
}
