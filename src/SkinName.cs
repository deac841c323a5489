/// <summary>
/// Values are implicit, from 0 to 3, so charGUSTAVy is the default member.
/// </summary>
public enum SkinName
{
    charGUSTAVy,
    charGARRYy,
    charGISELAx,
    charGERDy
}
