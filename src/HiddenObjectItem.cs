/*
 * Wraps an item prefab, builds its Resources path from an item id and exposes its child sprite.
 * The child sprite renderer is found in Awake, so the other instance members work only after Awake
 * has run.
 */
using UnityEngine;

public class HiddenObjectItem : MonoBehaviour
{
    public const string RESOURCE_PATH_FORMAT = "Prefabs/Items/{0}";

    private SpriteRenderer _spriteRenderer;

    public Sprite sprite
    {
        get { return _spriteRenderer.sprite; }
    }

    private void Awake()
    {
        _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    public void SetVerticalAlignment(VerticalAlignment alignment)
    {
        // The y extent is half the sprite's height, so a shift by that amount puts the sprite's
        // top or bottom edge on the item's origin. Example: for a sprite 2 units tall, Bottom sets
        // y to 1 and the sprite sits just above the origin.
        float yOffset = _spriteRenderer.sprite.bounds.extents.y;
        Vector3 offset = _spriteRenderer.transform.localPosition;

        switch (alignment)
        {
            case VerticalAlignment.Top :
                offset.y = -yOffset;
                _spriteRenderer.transform.localPosition = offset;
                break;
            case VerticalAlignment.Center :
                // Center also resets x and z, while Top and Bottom keep the current x and z.
                _spriteRenderer.transform.localPosition = Vector3.zero;
                break;
            case VerticalAlignment.Bottom :
                offset.y = yOffset;
                _spriteRenderer.transform.localPosition = offset;
                break;
        }
    }

    public void SetSortingLayer(string sortingLayer, int order = 0)
    {
        _spriteRenderer.sortingOrder = order;
        _spriteRenderer.sortingLayerName = sortingLayer;
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
    }

    public static string GetResourcePath(string itemId)
    {
        return string.Format(RESOURCE_PATH_FORMAT, itemId);
    }
}
