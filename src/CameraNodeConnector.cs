/*
 * Links camera nodes between two connectors, pairing right with right and left with left. Each
 * pair gets a mutual link: the target node points to the other node in the given direction, and
 * the other node points back in the inverse direction. Before each link is added, the node drops
 * any link it already had in that direction, so afterwards it holds exactly one link that way.
 */
using UnityEngine;

public class CameraNodeConnector : MonoBehaviour
{
    public CameraNode nodeLeft;
    public CameraNode nodeRight;

    public void ConnectTop(CameraNodeConnector connector)
    {
        Connect(connector, CameraNode.Connection.Direction.Up);
    }

    public void ConnectBottom(CameraNodeConnector connector)
    {
        Connect(connector, CameraNode.Connection.Direction.Down);
    }

    private void Connect(CameraNodeConnector connector, CameraNode.Connection.Direction direction)
    {
        CreateMutualConnection(nodeRight, connector.nodeRight, direction);
        CreateMutualConnection(nodeLeft, connector.nodeLeft, direction);
    }

    private void CreateMutualConnection(CameraNode target,
                                        CameraNode node,
                                        CameraNode.Connection.Direction direction)
    {
        // Clearing first keeps a single link per direction, so connecting the same pair again does
        // not stack duplicate Up or Down entries.
        RemoveDirection(target, direction);
        Connect(target, node, direction);

        // The partner gets the inverse link: if the target points Up to the node, the node points
        // Down back to the target, replacing any earlier Down link it held.
        RemoveDirection(node, GetInverse(direction));
        Connect(node, target, GetInverse(direction));
    }

    private void Connect(CameraNode target, CameraNode node, CameraNode.Connection.Direction direction)
    {
        target.connections.Add(new CameraNode.Connection {direction = direction, node = node});
    }

    private void RemoveDirection(CameraNode node, CameraNode.Connection.Direction direction)
    {
        node.connections.RemoveAll(obj => obj.direction == direction);
    }

    private CameraNode.Connection.Direction GetInverse(CameraNode.Connection.Direction direction)
    {
        switch (direction)
        {
            case CameraNode.Connection.Direction.Up :
                return CameraNode.Connection.Direction.Down;
            case CameraNode.Connection.Direction.Right :
                return CameraNode.Connection.Direction.Left;
            case CameraNode.Connection.Direction.Down :
                return CameraNode.Connection.Direction.Up;
            case CameraNode.Connection.Direction.Left :
                return CameraNode.Connection.Direction.Right;
            // A value outside the four handled directions maps to Down.
            default :
                return CameraNode.Connection.Direction.Down;
        }
    }
}
