/// <summary>
/// Plain record of a package: id, price as text, and whether it was purchased.
/// </summary>
public class IAPPackageData
{
    public string id;
    public string price;
    public bool purchased;
}
