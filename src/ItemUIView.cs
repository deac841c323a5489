/*
 * Displays the item being searched for. ShowItem loads the item's prefab from Resources, copies
 * its sprite into the image, and pops the content in with a delayed scale tween. ClaimCurrentItem
 * destroys the loaded instance and hides the content again.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class ItemUIView : View
{
    private const float ITEM_POP_UP_DURATION = 0.5f;
    
    public GameObject content;
    public Image image;

    private HiddenObjectItem _currentItem;

    protected override void Awake()
    {
        ResetContent();
    }

    private void ResetContent()
    {
        if (_currentItem != null)
        {
            Destroy(_currentItem.gameObject);
        }
        
        // Zero scale is the starting point for ShowItem's pop-up tween.
        content.transform.localScale = Vector3.zero;
        content.SetActive(false);
    }

    public void ShowItem(string id)
    {
        _currentItem = CreateItem(id);
        
        image.sprite = _currentItem.sprite;
        image.SetNativeSize();
        
        content.SetActive(true);
        // Scales from zero to one with an overshoot, starting after a three-second delay.
        content.transform.DOScale(Vector3.one, ITEM_POP_UP_DURATION).SetEase(Ease.OutBack).SetDelay(3f);
    }

    public void ClaimCurrentItem()
    {
        ResetContent();        
    }

    private HiddenObjectItem CreateItem(string itemId)
    {
        Object resourceObject = Resources.Load(HiddenObjectItem.GetResourcePath(itemId));
        GameObject instance = Instantiate(resourceObject) as GameObject;
        // The instance stays inactive beside this view; it only supplies the sprite and is
        // destroyed when the item is claimed.
        instance.SetActive(false);
        instance.transform.SetParent(transform.parent);
        
        return instance.GetComponent<HiddenObjectItem>();
    }
}
