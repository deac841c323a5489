using strange.extensions.context.impl;

/// <summary>
/// Root of scene 01_Init: makes the game context when the scene wakes and starts it.
/// </summary>
public class GameContextView : ContextView
{
    protected override void Awake()
    {
        context = new GameContext(this).Start();
    }
}
