/// <summary>
/// Four camera actions valued zero to three, with eTargetAttatch as the default.
/// </summary>
public enum ECameraAction
{
    eTargetAttatch,
    eTargetPositonFollow,
    eTargetFollow,
    eRotate,
}
