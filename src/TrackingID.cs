/// <summary>
/// String keys for tracked events: opening the parent area, cross-linking clicks, and A/B test
/// shows and clicks.
/// </summary>
public static class TrackingId
{
    public const string OPEN_PARENT_AREA = "OpenParentArea";
    public const string CLICKED_CROSS_LINKING = "ClickedCrossLinking";
    public const string AB_TEST_SHOW = "AB_Test_show";
    public const string AB_TEST_CLICK = "AB_Test_click";

}
