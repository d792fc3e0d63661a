namespace PelveBex
{
    /// <summary>
    /// Platform an asset of an SfAssetContainer is built for: the client runs on Android and iOS.
    /// </summary>
    public enum PlatformTarget
    {
        Android = 0,
        iOS = 1,
    }
}
