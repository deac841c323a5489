/*
 * Shows or hides the rooms stacked in each column according to the unlocked room ids, then
 * rebuilds the camera-node grid over the rooms still shown. Setup runs after onStart reaches the
 * mediator. For each column it collects the start room's node plus each shown room's node in stack
 * order, so floor indices close up past hidden rooms. A second pass links each node to its left
 * neighbour on the same floor and to the node below it in the same column, replacing earlier links
 * in those directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.mediation.impl;
using UnityEngine;

public class DynamicFloorsView : View
{
    [Serializable]
    public class RoomsColumn
    {
        public RoomId start;
        public List<RoomId> stack;
    }

    public List<RoomsColumn> columns;

    /// <summary>
    /// Starts as an empty delegate, so raising it with no subscribers does nothing.
    /// </summary>
    public event Action onStart = () => { };

    /// <summary>
    /// Rooms listed here stay shown even when their id is not unlocked.
    /// </summary>
    public List<RoomId> preventHiding = new List<RoomId>();

    protected override void Start()
    {
        base.Start();
        onStart();
    }

    public void Setup(List<string> roomIds)
    {
        // A first-in, first-out queue of slot positions for one column, so each shown room takes
        // the oldest unused slot and slides down into places left by hidden rooms. Example: stack
        // A hidden, then B shown; the queue holds A's position and then B's, and B moves to A's
        // position.
        Queue<Vector3> originalPositions = new Queue<Vector3>();

        List<List<CameraNode>> nodes = new List<List<CameraNode>>();
        int maxNumberOfFloors = 0;

        foreach (RoomsColumn column in columns)
        {
            List<CameraNode> verticalNodes = new List<CameraNode>();
            verticalNodes.Add(column.start.GetComponentInChildren<CameraNode>());

            foreach (RoomId room in column.stack)
            {
                Vector3 originalPosition = room.transform.position;
                originalPositions.Enqueue(originalPosition);

                if (roomIds.Contains(room.id) || preventHiding.Contains(room))
                {
                    room.transform.position = originalPositions.Dequeue();
                    room.gameObject.SetActive(true);
                    verticalNodes.Add(room.GetComponentInChildren<CameraNode>());
                }
                else
                {
                    room.gameObject.SetActive(false);
                }
            }

            // The count includes the start node, so a column with two shown rooms has three
            // floors.
            maxNumberOfFloors = Math.Max(verticalNodes.Count, maxNumberOfFloors);
            // Leftover positions from hidden rooms are dropped, so they never carry over into the
            // next column.
            originalPositions.Clear();
            nodes.Add(verticalNodes);
        }

        for (int floor = 0; floor < maxNumberOfFloors; floor++)
        {
            for (int columnIndex = 0; columnIndex < nodes.Count; columnIndex++)
            {
                // A shorter column has no node on this floor and is skipped.
                if (floor >= nodes[columnIndex].Count)
                {
                    continue;
                }

                CameraNode currentNode = nodes[columnIndex][floor];
                // Floors are visited from the bottom up, so this node's Up link is rebuilt when
                // the node one floor higher is processed; the top node of a column ends with no Up
                // link.
                currentNode.RemoveConnections(CameraNode.Connection.Direction.Up);

                currentNode.RemoveConnections(CameraNode.Connection.Direction.Left);
                currentNode.RemoveConnections(CameraNode.Connection.Direction.Right);

                // A left link is made only to the column directly before this one, and only if
                // that column reaches this floor; no link skips over a shorter column.
                if (columnIndex > 0 && nodes[columnIndex - 1].Count > floor)
                {
                    CameraNode previousCamera = nodes[columnIndex - 1][floor];

                    currentNode.connections.Add(new CameraNode.Connection
                                                {
                                                        node = previousCamera,
                                                        direction = CameraNode.Connection.Direction.Left
                                                });

                    previousCamera.connections.Add(new CameraNode.Connection
                                                   {
                                                           node = currentNode,
                                                           direction = CameraNode.Connection.Direction.Right
                                                   });
                }

                // Floor 0 keeps whatever Down links it already had; each higher floor links down
                // to the node below it in the same column.
                if (floor > 0)
                {
                    currentNode.RemoveConnections(CameraNode.Connection.Direction.Down);

                    CameraNode bottomNode = nodes[columnIndex][floor - 1];

                    currentNode.connections.Add(new CameraNode.Connection
                                                {
                                                        node = bottomNode,
                                                        direction = CameraNode.Connection.Direction.Down
                                                });

                    bottomNode.connections.Add(new CameraNode.Connection
                                               {
                                                       node = currentNode,
                                                       direction = CameraNode.Connection.Direction.Up
                                               });
                }
            }
        }
    }
}
