/// <summary>
/// Test groups A and B are 1 and 2, with None as 0 for no group.
/// </summary>
public enum Testgroup
{
    None = 0,
    A = 1,
    B = 2,
}
