public class VehicleSkinData 
{
    public CharacterId characterId;
    public LootTypeId lootTypeId;
}
