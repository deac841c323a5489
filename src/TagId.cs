/// <summary>
/// Holds the Room tag string as a constant.
/// </summary>
public class TagId
{
    public const string ROOM = "Room";
}
