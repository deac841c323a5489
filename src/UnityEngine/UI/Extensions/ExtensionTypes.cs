/*
 * Option enums and small interfaces for the UI extension components. They cover search type,
 * gradient direction and mode, navigation, line resolution, selectable items exposing selection
 * flags and a transform, and scroll-snap paging control.
 */
namespace UnityEngine.UI.Extensions
{
    public enum AutoCompleteSearchType
    {
        ArraySort,
        Linq
    }

    public enum GradientDir
    {
        Vertical,
        Horizontal,
        DiagonalLeftToRight,
        DiagonalRightToLeft
    }

    public enum GradientMode
    {
        Global,
        Local
    }

    public enum NavigationMode
    {
        Auto,
        Manual
    }

    public enum ResolutionMode
    {
        None,
        PerSegment,
        PerLine
    }

    public interface IBoxSelectable
    {
        bool selected { get; set; }
        bool preSelected { get; set; }
        Transform transform { get; }
    }

    internal interface IScrollSnap
    {
        void ChangePage(int page);
        void SetLerp(bool value);
        int CurrentPage();
        void StartScreenChange();
    }
}
