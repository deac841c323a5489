/*
 * Base for item askers, with no-op AskForItem and Clear, a non-null onSearchStarted that
 * subclasses invoke, and the state enum they share.
 */
using System;
using UnityEngine;

public class ItemAskerController : MonoBehaviour
{
    protected const string SORTING_LAYER_OVERLAY = "Overlay";

    public Action onSearchStarted = () => {};

    public enum State
    {
        Inactive,
        GetAttention,
        AskForItem,
        SearchStarted
    }

    public virtual void AskForItem(HiddenObjectItem item)
    {
    }

    public virtual void Clear()
    {
    }
}
