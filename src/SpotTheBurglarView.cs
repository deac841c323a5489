/*
 * Builds a random mansion layout for a round of finding burglars and reports spotted ones. SetUp
 * tears down the previous round, places 2 rooms per floor at fixed positions, puts a roof on top,
 * and links the rooms' camera nodes as a two-column grid. It then hides all hiding spots and
 * assigns one crook each to randomly chosen ones. Spotted events from active spots are forwarded
 * through onBurglarSpotted. The caller shows the catch popup and the remaining-count icons.
 */
using System;
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class SpotTheBurglarView : SOLLENEXBaseView {
    public List<MansionRoom> rooms;

    public List<MansionRoomPosition> roomPosition;

    public List<GameObject> roofs;
    public List<MansionRoomPosition> roofPosition;

    public CelebrateGangsterCaughtController celebrationPopup;
    /// <summary>
    /// The spots subscribed in the current round, kept so the next SetUp can unsubscribe them.
    /// </summary>
    private readonly List<BurglarHidingSpot> _activeHidingSpots = new List<BurglarHidingSpot>();

    public GameObject[] burglersToCatchUI;
    public GameObject[] burglersToCatchUIDot;

    public event Action<BurglarHidingSpot> onBurglarSpotted = delegate {};

    public void SetUp(
        int floors,
        List<CharacterId> crooks)
    {
        // Two rooms per floor: 3 floors need 6 rooms, capped by how many rooms and positions
        // exist.
        int amountRooms = floors * 2;
        
        // Old spots are unsubscribed before their rooms are hidden, so stale spots cannot raise
        // events into the new round.
        CleanUpActiveHidingSpots();
        DeactivateRooms();

        List<BurglarHidingSpot> hidingSpots = new List<BurglarHidingSpot>();
        List<CameraNode> cameraNodes = new List<CameraNode>();

        // Shuffling picks which rooms fill the fixed positions each round.
        rooms.Shuffle();
        for (var i = 0; i < amountRooms && i < rooms.Count && i < roomPosition.Count; i++)
        {
            MansionRoom room = rooms[i];
            room.transform.position = roomPosition[i].transform.position;
            room.gameObject.SetActive(true);
            hidingSpots.AddRange(room.GetComponentsInChildren<BurglarHidingSpot>(true));
            
            cameraNodes.Add(room.GetComponentInChildren<CameraNode>());
        }
        // floors must be between 1 and roofPosition.Count, or the roof lookup goes out of range.
        SetupRoof(floors);

        // Index i goes to column i % 2 and row i / 2, so room 3 sits at column 1, row 1.
        SetUpCameraNodes(cameraNodes, amountColumns:2);

        // All spots are hidden first. After the shuffle, the first crooks.Count spots get one
        // crook each; extra crooks are dropped.
        foreach (var hidingSpot in hidingSpots)
        {
            hidingSpot.SetActive(false);
        }
        hidingSpots.Shuffle();

        for (var i = 0; i < crooks.Count && i < hidingSpots.Count; i++)
        {
            BurglarHidingSpot hidingSpot = hidingSpots[i];
            hidingSpot.SetActive(true);
            hidingSpot.SetUp(new GangsterData {characterId = crooks[i]});
            hidingSpot.onBurglarSpotted += HandleBurglarSpotted;
            _activeHidingSpots.Add(hidingSpot);
        }
    }

    /// <summary>
    /// Links nodes as a grid. With 4 nodes in 2 columns, 0 and 1 link Right/Left, 2 and 3 link
    /// Right/Left, and 2 and 3 link Down to 0 and 1, which link Up back.
    /// </summary>
    private void SetUpCameraNodes(List<CameraNode> cameraNodes, int amountColumns)
    {
        for (var i = 0; i < cameraNodes.Count; i++)
        {
            CameraNode cameraNode = cameraNodes[i];
            var column = i % amountColumns;
            var row = i / amountColumns;

            // Clearing Up and Right here drops links left from an earlier layout; Left and Down
            // are cleared where a new link replaces them, or here in column 0 and row 0, which get
            // none.
            cameraNode.RemoveConnections(CameraNode.Connection.Direction.Up);
            cameraNode.RemoveConnections(CameraNode.Connection.Direction.Right);
            if (column == 0)
            {
                cameraNode.RemoveConnections(CameraNode.Connection.Direction.Left);
            }
            if (row == 0)
            {
                cameraNode.RemoveConnections(CameraNode.Connection.Direction.Down);
            }

            if (i + 1 < cameraNodes.Count && column + 1 < amountColumns)
            {
                CameraNode rightNode = cameraNodes[i + 1];
                cameraNode.RemoveConnections(CameraNode.Connection.Direction.Right);
                cameraNode.connections.Add(new CameraNode.Connection
                {
                    node = rightNode,
                    direction = CameraNode.Connection.Direction.Right
                });
                rightNode.RemoveConnections(CameraNode.Connection.Direction.Left);
                rightNode.connections.Add(new CameraNode.Connection
                {
                    node = cameraNode,
                    direction = CameraNode.Connection.Direction.Left
                });
            }
            
            // The lower node has a smaller index and was visited earlier, so its old Up link is
            // already gone before the new one is added.
            if (row > 0)
            {
                cameraNode.RemoveConnections(CameraNode.Connection.Direction.Down);
                CameraNode downNode = cameraNodes[i - amountColumns];
                
                cameraNode.connections.Add(new CameraNode.Connection
                {
                    node = downNode,
                    direction = CameraNode.Connection.Direction.Down
                });
                downNode.connections.Add(new CameraNode.Connection
                {
                    node = cameraNode,
                    direction = CameraNode.Connection.Direction.Up
                });
            }
        }
    }

    private void DeactivateRooms()
    {
        foreach (MansionRoom mansionRoom in rooms)
        {
            mansionRoom.gameObject.SetActive(false);
        }
    }

    private void CleanUpActiveHidingSpots()
    {
        foreach (BurglarHidingSpot hidingSpot in _activeHidingSpots)
        {
            hidingSpot.onBurglarSpotted -= HandleBurglarSpotted;
            hidingSpot.SetActive(false);
        }
        _activeHidingSpots.Clear();
    }

    /// <summary>
    /// Only the first roof is used. It goes to the position for the top floor, so 2 floors use
    /// roofPosition[1]; all other roofs are hidden.
    /// </summary>
    private void SetupRoof(int floor)
    {
        roofs[0].SetActive(true);
        roofs[0].transform.position = roofPosition[floor - 1].transform.position;

        for (var i = 1; i < roofs.Count; i++)
        {
            roofs[i].SetActive(false);
        }
    }

    public void HandleBurglarSpotted(BurglarHidingSpot hidingSpot)
    {
        onBurglarSpotted(hidingSpot);
    }

    /// <summary>
    /// onFinished is handed to the popup, and the spot is hidden as soon as the popup starts.
    /// </summary>
    public void RunCatchAnimation(BurglarHidingSpot hidingSpot, Action onFinished)
    {
        celebrationPopup.Setup(hidingSpot.gangsterData);
        celebrationPopup.Show(onFinished);
        hidingSpot.SetActive(false);
    }

    public void HideBurglarCatchAnimation()
    {
        celebrationPopup.Hide(() =>
        {
        });
    }

    /// <summary>
    /// Shows the first amountBurglarsHidden icons and the first amountBurglarsSpotted dots. For
    /// example, 2 hidden with 4 icons shows icons 0 and 1.
    /// </summary>
    public void UpdateUI(int amountBurglarsHidden, int amountBurglarsSpotted)
    {
        for (var i = 0; i < burglersToCatchUI.Length; i++)
        {
            burglersToCatchUI[i].gameObject.SetActive((i < amountBurglarsHidden));
        }

        for (int i = 0; i < burglersToCatchUIDot.Length; i++)
        {
            burglersToCatchUIDot[i].gameObject.SetActive((i < amountBurglarsSpotted));
        }
    }
}
