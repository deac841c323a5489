/// <summary>
/// The app version for which the rating prompt was last shown.
/// </summary>
public static class ReviewState
{
    public static string appVersionReviewed;
}
