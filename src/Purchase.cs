/// <summary>
/// Carries one configuration package in packageToAdd.
/// </summary>
public class Purchase
{
    public Configuration.Purchase.Package packageToAdd;
}
