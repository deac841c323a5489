/*
 * A list that hands out its items in shuffled rounds: GetNextRandom draws from a shuffled copy
 * until it is empty, then refills and reshuffles it.
 */
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class RandomList<T> : List<T>
{
    public RandomList(IEnumerable<T> collection) : base(collection)
    {

    }

    /// <summary>
    /// Items still to come in the current round; items added to or removed from the list only show
    /// up after the next refill.
    /// </summary>
    private List<T> _randomItems = new List<T>();

    /// <summary>
    /// Liefert ein zufälliges Element aus der Liste, jedes Element ist innerhalb eines Durchlaufs
    /// nur ein mal enthalten.
    /// </summary>
    public T GetNextRandom()
    {
        if (this.Count == 0)
        {
            return default (T);
        }

        if (_randomItems.Count == 0)
        {
            foreach (T item in this)
            {
                _randomItems.Add(item);
            }

            _randomItems.Shuffle();
        }

        // Takes from the end, so no items shift. Example: with A, B and C, three calls return all
        // three in some order, and the fourth starts a new round.
        T randomObj = _randomItems[_randomItems.Count - 1];
        _randomItems.RemoveAt(_randomItems.Count - 1);

        return randomObj;
    }

    /// <summary>
    /// Resets the RandomList, so that one can fetch randoms multiple times.
    /// </summary>
    public void ResetRandom()
    {
        // Discards what is left of the current round and starts a fresh one at once.
        _randomItems.Clear();
        foreach (T item in this)
        {
            _randomItems.Add(item);
        }

        _randomItems.Shuffle();
    }
}
