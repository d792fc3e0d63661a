/// <summary>
/// Three attach targets, where eOwner is zero and so the default value.
/// </summary>
public enum EAttatchObject
{
    eOwner,
    eEnemy,
    eOwnerForwardDirect
}
