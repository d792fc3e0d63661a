/// <summary>
/// A plain value pair of double-precision x and y coordinates.
/// </summary>
public struct POINT
{
    public double x;
    public double y;
}
