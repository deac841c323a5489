/// <summary>
/// Mission vehicles are numbered 1 to 4, with None as 0. This numbering is separate from
/// PoliceCarId.
/// </summary>
public enum MissionVehicleId
{
    None = 0,
    Truck = 1,
    Helicopter = 2, 
    Boat = 3, 
    Car = 4,

}
