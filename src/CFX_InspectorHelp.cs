/*
 * Holds a title and help text; a context-menu item clears the Locked flag.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour
{
    public bool Locked = false;
    public string Title;
    public string HelpText;
    public int MsgType = 0;

    [ContextMenu("Unlock editing")]
    void Unlock()
    {
        Locked = false;
    }
}
