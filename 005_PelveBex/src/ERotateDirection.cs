/// <summary>
/// Two direction enums with two members each, where each first member is zero.
/// </summary>
public enum ERotateXDirection
{
    FrontToUp,
    FrontToDown
}

public enum ERotateYDirection
{
    Clockwise,
    CounterClockwise
}
