using System;
using UnityEngine;

/// <summary>
/// Settings screen: the music and sound switches and a close button.
/// </summary>
public class SettingsView : UIScreenView
{
    public GameObject content;
    public SimpleToggle musicToggle;
    public SimpleToggle soundToggle;

    public event Action onClose = () => { };

    public override void Show()
    {
        content.SetActive(true);
        base.Show();
    }

    public override void Hide()
    {
        content.SetActive(false);
        base.Hide();
    }

    public void Close()
    {
        onClose();
    }
}
