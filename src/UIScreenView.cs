/*
 * Base screen view whose Show and Hide raise onShown and onHidden at once; subclasses may override
 * them to animate first.
 */
using System;
using strange.extensions.mediation.impl;

public class UIScreenView : View
{
  public event Action onShown = () => { };
  public event Action onHidden = () => { };

  public virtual void Show()
  {
    onShown();
  }

  public virtual void Hide()
  {
    onHidden();
  }

  public virtual void CancelCurrentTransition()
  {
  }
}
