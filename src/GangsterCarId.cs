/// <summary>
/// Gangster vehicles are numbered 1 to 4, with None as 0 for no car.
/// </summary>
public enum GangsterCarId
{
    None = 0,
    Buick = 1,
    Chevy = 2, 
    Van = 3, 
    Truck = 4,
}
