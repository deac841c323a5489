/*
 * Base for house vehicles, with hooks that do nothing by default. The default StartVehicle calls
 * onStarted immediately, so overrides must invoke the callback themselves.
 */
using System;
using UnityEngine;

public class HouseVehicleController : MonoBehaviour
{
    public virtual void PreventIdle()
    {
        
    }

    public virtual void CharacterEnters()
    {
        
    }

    public virtual void DriverEnters()
    {
     
    }

    public virtual void StartVehicle(Action onStarted)
    {
        onStarted();
    }
    
    public virtual void SetSkin(CharacterSkinData skinData)
    {
    }
}
