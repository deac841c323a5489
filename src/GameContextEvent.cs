// Various events for the game context
public enum GameContextEvent
{
    /// <summary>
    /// INIT is the only member and has the implicit value 0, which is also the default.
    /// </summary>
    INIT,
}
