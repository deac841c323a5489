/*
 * Shows the hidden-object collection of each unlocked room, one room at a time. Collected items
 * appear active and the rest inactive, alongside the room's badge level and a character. Show
 * rebuilds the room list, clears old items and builds the chosen room. The arrows wrap the room
 * index and slide the content out and back in while it is rebuilt. When the popup opens for a
 * just-found item and the room ends with no collected items at a badge level above zero, a
 * completion coroutine plays and onCollectionCompleted is raised. All builders share _rooms and
 * _currentRoomIndex, and the character setup may replace the staffGuy field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class CollectionsPopupView : View
{
    public GameObject row1, row2;
    public SkeletonGraphic staffGuy;
    public CharacterSpineSkeletonController skeletons;

    public GameObject content, main, levelUpCharacterShine;
    public List<SpecialCharacterContainer> specialCharacters;
    public List<GameObject> badges, frames;

    /// <summary>
    /// Ids of rooms that exist and are unlocked, in the order the collections dictionary enumerates
    /// them.
    /// </summary>
    private List<string> _rooms = new List<string>();
    private int _currentRoomIndex;

    private Action _onClose = () => {};
    private Action _onCollectionCompleted = () => {};

    public event Action onClose
    {
        add { _onClose += value; }
        remove { _onClose -= value; }
    }

    public event Action onCollectionCompleted
    {
        add { _onCollectionCompleted += value; }
        remove { _onCollectionCompleted -= value; }
    }

    [Inject]
    public UserState userState { get; set; }
    [Inject]
    public Configuration configuration { get; set; }
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }
    [Inject]
    public Localization localization { get; set; }

    [Inject]
    public ConfigService configurationService { get; set; }

    /// <summary>
    /// Appends to _rooms without clearing it; Show clears the list before calling this.
    /// </summary>
    public void Init()
    {
        content.SetActive(false);

        Dictionary<string, RoomData> rooms = configuration.hiddenObject.rooms;

        foreach (string key in configuration.hiddenObject.collections.Keys)
        {
            // A collection key with no matching room, or with a locked room, is left out.
            if (rooms.ContainsKey(key) && rooms[key].unlocked)
            {
                _rooms.Add(key);
            }
        }
    }

    public void Show(bool highlightItem = false)
    {
        // Reads the unlocked rooms again, so a room bought since Init is listed.
        _rooms.Clear();
        Init();

        content.SetActive(true);

        staffGuy.Skeleton.flipX = true;

        ClearItems();

        _currentRoomIndex = 0;

        if (highlightItem)
        {
            // Starts on the room of the item just found and passes the item's id, so that item is
            // highlighted.
            _currentRoomIndex = _rooms.IndexOf(hiddenObjects.currentItem.roomId);
            InitContent(hiddenObjects.currentItem.id);
        }
        else
        {
            // Opens on the first unlocked room.
            _currentRoomIndex = 0;
            InitContent(string.Empty);
        }
    }

    public void OnArrowLeft()
    {
        Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);

        _currentRoomIndex--;
        // Wraps below zero to the last room: with four rooms, index 0 becomes 3.
        _currentRoomIndex = _currentRoomIndex != -1 ? _currentRoomIndex : _rooms.Count - 1;

        AnimateAndUpdate(false);
    }

    public void OnArrowRight()
    {
        Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);

        _currentRoomIndex++;
        // Wraps past the end to the first room: with four rooms, index 3 becomes 4 % 4 = 0.
        _currentRoomIndex = _currentRoomIndex % _rooms.Count;

        AnimateAndUpdate(true);
    }

    public void OnClose()
    {
        Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
        content.SetActive(false);
        // Stops a running completion sequence so it does not keep building items after the popup
        // is hidden.
        StopAllCoroutines();
        _onClose();
    }

    private void AnimateAndUpdate(bool animateToRightSide)
    {
        // Stops any completion sequence first, so it cannot add items to rows that are being
        // rebuilt.
        StopAllCoroutines();
        staffGuy.AnimationState.SetAnimation(0, "blink", false);
        ShowIdleAnimation();

        // On the right arrow the content leaves to x = 2000, jumps to x = -2000 and slides back to
        // 0; the left arrow mirrors this.
        int direction = animateToRightSide ? 1 : -1;

        Sequence sequence = DOTween.Sequence();

        sequence
            .Append(main.transform.DOLocalMoveX(2000 * direction, 0.3f).SetEase(Ease.InCubic))
            .AppendCallback(() => {
                // Rebuilding happens while the content is off screen, and InitContent gets no
                // highlight here, so navigation never counts as a completed collection.
                main.transform.localPosition = new Vector3(-2000 * direction, 0, 0);
                ClearItems();
                InitContent();
            })
            .AppendInterval(0.1f)
            .AppendCallback(() => {
                main.transform.DOLocalMoveX(0f, 0.3f).SetEase(Ease.OutCubic);
            });
    }

    private void ClearItems()
    {
        // Gathers the items of both rows before destroying any of them.
        List<CollectionItem> items = new List<CollectionItem>();

        items.AddRange(row1.GetComponentsInChildren<CollectionItem>());
        items.AddRange(row2.GetComponentsInChildren<CollectionItem>());

        foreach (CollectionItem item in items)
        {
            Destroy(item.gameObject);
        }
    }

    private void InitContent(string highlightItem = "")
    {
        string roomId = _rooms[_currentRoomIndex];

        SetupCharacterSkin(roomId);

        ShowIdleAnimation();

        levelUpCharacterShine.SetActive(false);

        // The room's configured item ids fix the order and the count of the items shown.
        List<string> roomItems = configuration.hiddenObject.collections[roomId];

        int collectedItems = 0;

        for (int i = 0; i < roomItems.Count; i++)
        {
            bool isItemCollected = IsItemCollected(roomItems[i], roomId);

            GameObject itemObject = SetupItem(roomItems[i], isItemCollected);

            if (roomItems[i] == highlightItem)
            {
                // The matching item makes the character cheer and is highlighted; an empty
                // highlight matches no item.
                staffGuy.AnimationState.SetAnimation(0, "cheer", false);
                itemObject.GetComponent<CollectionItem>().Highlight();
            }

            // The first three items go to row1 and the rest to row2: with five items, indexes 0 to
            // 2 fill row1 and 3 to 4 fill row2.
            if (i >= 3)
            {
                itemObject.transform.SetParent(row2.transform);
            }
            else
            {
                itemObject.transform.SetParent(row1.transform);
            }

            if (isItemCollected)
            {
               collectedItems++;
            }
        }

        int badgeState = userState.GetCollectionUpgradeLevel(roomId);

        // Counts as complete only when a found item was passed in, the room's level is above zero,
        // and none of the room's items count as collected.
        bool collectionCompleted = (badgeState > 0 && collectedItems == 0 && highlightItem != string.Empty);

        if (collectionCompleted)
        {
            // Collection is complete! (Last object collected)
            Singleton.Get<AudioService>().PlayEffect(AudioId.UICollectionComplete);
            CollectionCompleteAnimation();
            _onCollectionCompleted();
        }
        else
        {
            // On completion, the coroutine sets the badges after its animation instead.
            SetBadge(badgeState);
        }
    }

    private void SetupCharacterSkin(string roomId)
    {
        // Exactly one container with this room id means the room has its own character object.
        List<SpecialCharacterContainer> list = specialCharacters.FindAll(obj => obj.id == roomId);

        if (list.Count == 1)
        {
            staffGuy.gameObject.SetActive(false);

            foreach (SpecialCharacterContainer obj in specialCharacters)
            {
                // Shows only the matching container and returns before the spine setup below.
                obj.gameObject.SetActive(obj.id == roomId);
            }

            return;
        }
        else
        {
            // Zero or several matches fall back to the spine character, with every special
            // container hidden.
            specialCharacters.ForEach(obj => obj.gameObject.SetActive(false));

            staffGuy.gameObject.SetActive(true);
        }

        staffGuy.Initialize(true);
        Skeleton skeleton = staffGuy.Skeleton;
        {
            Dictionary<string, RoomData> rooms = configurationService.GetRooms();
            if (rooms.ContainsKey(roomId))
            {
                RoomData roomData = rooms[roomId];

                // Replaces the staffGuy field with the skeleton returned for the character's atlas
                // type, so every later animation call in this class goes to it.
                staffGuy = skeletons.SetSkeletonUI(roomData.characterId.GetAtlasTypeId());
                skeleton = staffGuy.Skeleton;

                skeleton.SetCharacterSkin(new CharacterSkinData()
                {
                    id = roomData.characterId,
                    job = roomData.characterJob
                });

                staffGuy.Skeleton.flipX = true;
            }

            // Resets to the setup pose and applies the animation state, whether or not the room
            // had character data.
            skeleton.SetToSetupPose();
            staffGuy.AnimationState.Apply(skeleton);
        }
    }

    private GameObject SetupItem(string id, bool isActive)
    {
        // Loads and instantiates the item prefab on every call; the caller parents it into a row.
        GameObject obj = Instantiate(Resources.Load("Prefabs/CollectionItem")) as GameObject;
        
        obj.GetComponent<CollectionItem>().SetItem(id);
        obj.GetComponent<CollectionItem>().IsActive = isActive;

        if (configuration.hiddenObject.items[id].size == HiddenObjectSizeId.Large)
        {
            // Large items get their background shrunk to 80 percent.
            obj.GetComponent<CollectionItem>().background.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        return obj;
    }

    private void SetBadge(int badgeState)
    {
        for (int i = 0; i < badges.Count && i < frames.Count; i++)
        {
            // Turns on the first badgeState badges and frames, so a level of 2 enables indexes 0
            // and 1 and a level of 0 enables none. The loop stops at the shorter list.
            bool enabled = badgeState - 1 >= i;

            badges[i].SetActive(enabled);
            frames[i].SetActive(enabled);
        }
    }

    private bool IsItemCollected(string itemId, string roomId)
    {
        // The first collection entry with this room id decides; a room with no entry counts as
        // nothing collected.
        foreach (UserState.Collection collection in userState.collections)
        {
            if (collection.id == roomId)
            {
                return collection.collectedItems.Contains(itemId);
            }
        }

        return false;
    }

    private void ShowIdleAnimation()
    {
        // Queues a looping blink on track 0; each time a loop completes, SecondIdleAnimation may
        // queue a one-off idle.
        staffGuy.AnimationState.AddAnimation(0, "blink", true, 0).Complete += (TrackEntry obj) => {
            SecondIdleAnimation();
        };
    }

    private void SecondIdleAnimation()
    {
        // Integer Range(0, 10) returns 0 to 9, so only 8 and 9 pass, a 2 in 10 chance per blink
        // loop; the idle's completion queues a blink again.
        if (UnityEngine.Random.Range(0, 10) > 7)
        {
            staffGuy.AnimationState.AddAnimation(0, "idle", false, 0).Complete += (TrackEntry obj) => 
            {
                ShowIdleAnimation();
            };
        }
    }

    private void CollectionCompleteAnimation()
    {
        StartCoroutine(HighlightAllItems());
    }

    private IEnumerator HighlightAllItems()
    {
        // Rebuilds the rows with every item active, whatever the stored collected state is.
        ClearItems();

        string roomId = _rooms[_currentRoomIndex];
        int badgeState = userState.GetCollectionUpgradeLevel(roomId);
        List<string> roomItems = configuration.hiddenObject.collections[roomId];
        List<CollectionItem> collectionItems = new List<CollectionItem>();

        for (int i = 0; i < roomItems.Count; i++)
        {
            GameObject item = SetupItem(roomItems[i], true);

            if (i >= 3)
            {
                item.transform.SetParent(row2.transform);
            }
            else
            {
                item.transform.SetParent(row1.transform);
            }

            collectionItems.Add(item.GetComponent<CollectionItem>());
        }

        foreach (CollectionItem collectionItem in collectionItems)
        {
            collectionItem.Bounce();
            // Bounces the items one after another, 0.2 seconds apart, then waits half a second
            // before showing the badge.
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(0.5f);

        SetBadge(badgeState);

        // Clamps to the last badge: with three badges and level 5, index 2 animates, and level 1
        // animates index 0.
        int targetIndex = Math.Min(badges.Count - 1, badgeState - 1);

        // From() plays each tween from the given value to the current one, so the badge grows from
        // 0.1 scale and the frame fades in from transparent.
        badges[targetIndex].transform.DOScale(Vector3.one * 0.1f, 1f).From();
        frames[targetIndex].GetComponent<Image>().DOFade(0f, 1f).From();

        staffGuy.AnimationState.AddAnimation(0, "cheer", true, 0);

        levelUpCharacterShine.SetActive(true);
    }
}
