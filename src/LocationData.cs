/// <summary>
/// Plain record of a location: numeric id, HiddenObjectSizeId size and room id.
/// </summary>
public class LocationData 
{
    public int id;
    public HiddenObjectSizeId size;
    public string roomId;
}
