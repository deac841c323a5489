/// <summary>
/// Police vehicles, from Beetle to Bike, are numbered 1 to 9, with None as 0.
/// </summary>
public enum PoliceCarId
{
    None           = 0,
    Beetle         = 1,
    Cruiser        = 2,
    CompactBus     = 3,
    SUV            = 4,
    Bus            = 5,
    Jeep           = 6,
    Bicycle        = 7,
    Segway         = 8,
    Bike           = 9,
}
