/*
 * Tracks UI state: a count of open popups that raises onPopupStatusChanged on every change, a
 * stack of back-button actions keyed by id, and the current scene and continue action.
 */
using System.Collections.Generic;

public class UIState
{
    public event System.Action onPopupStatusChanged;

    private List<KeyValuePair<string, System.Action>> _backButtonActions = new List<KeyValuePair<string, System.Action>>();
    private int _amountActivePopups;

    // ------------------------
    // Literals
    // ------------------------
    public System.Action continueAction;
    public string currentScene;

    // -------------------------------------
    // Derivatives
    // -------------------------------------
    public bool popupActive => _amountActivePopups > 0;

    public void AddActivePopup()
    {
        _amountActivePopups++;
        onPopupStatusChanged();

        UnityEngine.Debug.LogFormat("[UIState::AddActivePopup] Added active popup amountActivePopups={0}", _amountActivePopups);
    }

    public void RemoveActivePopup()
    {
        _amountActivePopups--;
        // Clamps at zero, so an extra remove leaves the count at 0 rather than -1, and the event
        // still fires.
        _amountActivePopups = System.Math.Max(0, _amountActivePopups);
        onPopupStatusChanged();

        UnityEngine.Debug.LogFormat("[UIState::RemoveActivePopup] Removed active popup amountActivePopups={0}", _amountActivePopups);
    }

    public void AddBackButtonAction(string id, System.Action callback)
    {
        UnityEngine.Debug.LogWarning("[UIState:AddBackButtonAction " + id);
        _backButtonActions.Add(new KeyValuePair<string, System.Action>(id, callback));
    }

    public void RemoveBackButtonAction(string id)
    {
        UnityEngine.Debug.LogWarning("[UIState:RemoveBackButtonAction " + id);

        // Removes every entry with this id, not only the latest. The matches are collected first
        // because the list cannot change while it is being enumerated.
        var matchingItems = _backButtonActions.FindAll(obj => obj.Key == id);
        foreach (var item in matchingItems)
        {
            _backButtonActions.Remove(item);
        }
    }

    /// <summary>
    /// Takes the most recently added action off the stack, last in first out. With no action
    /// registered it returns a no-op, so callers can invoke the result without checking for null.
    /// </summary>
    public System.Action PopBackButtonAction()
    {
        System.Action result = (() =>
        {
            // This is a "do nothing" callback, if we don't find any registered back actions
        });

        if (_backButtonActions.Count > 0)
        {
            result = _backButtonActions[_backButtonActions.Count - 1].Value;
            _backButtonActions.RemoveAt(_backButtonActions.Count - 1);
        }

        return result;
    }
}
