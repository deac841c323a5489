/*
 * Marks a spot in a room where an item can be placed, showing the placed item in place of a
 * default decoration and forwarding touches with the spot's id. SetItem moves the item under this
 * spot, bottom-aligned at its origin. Reset destroys the item, shows the default decoration again
 * and turns off the touch trigger. ToData exports the id, size and room id.
 */
using System;
using UnityEngine;

public class HiddenObjectLocation : MonoBehaviour
{
    public HiddenObjectSizeId size;
    public GameObject touchTrigger;
    public GameObject defaultItem;
    public HiddenObjectItem item;
    public int id;
    public string roomId;
    public bool touchIsActive { get; private set; }

    public event Action<int> onLocationTouched = a => { };

    public void SetItem(HiddenObjectItem newItem)
    {
        // Only one item is held; any previous one is hidden and destroyed first.
        RemoveItem();
        SetDefaultItemActive(false);

        // Scale and local position are reset after reparenting, so the item sits at this spot
        // whatever transform it had before.
        newItem.transform.SetParent(transform);
        newItem.transform.localScale = Vector3.one;
        newItem.transform.localPosition = Vector3.zero;
        newItem.SetVerticalAlignment(HiddenObjectItem.VerticalAlignment.Bottom);

        item = newItem;
    }

    private void RemoveItem()
    {
        if (item != null)
        {
            // Unity's Destroy takes effect only at the end of the frame, so the item is
            // deactivated first to hide it at once.
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
            item = null;
        }
    }

    public void Reset()
    {
        RemoveItem();
        SetDefaultItemActive(true);
        SetTouchActive(false);
    }

    private void SetDefaultItemActive(bool active)
    {
        if (defaultItem != null)
        {
            defaultItem.SetActive(active);
        }
    }

    public void SetTouchActive(bool active)
    {
        touchTrigger.gameObject.SetActive(active);
        // The flag follows the trigger's state so other code can ask whether this spot is waiting
        // for a touch.
        touchIsActive = active;
    }

    public void OnTouched()
    {
        onLocationTouched(id);
    }

    public LocationData ToData()
    {
        return new LocationData {id = id, size = size, roomId = roomId };
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "HiddenObjectLocationIcon.png");
    }
}
