/// <summary>
/// Three control point modes with implicit values 0, 1 and 2, so reordering them changes their
/// stored numbers.
/// </summary>
public enum BezierControlPointMode {
    Free,
    Aligned,
    Mirrored
}
