/// <summary>
/// Plain record holding the character id that identifies a gangster.
/// </summary>
public class GangsterData
{
    public CharacterId characterId;
}
