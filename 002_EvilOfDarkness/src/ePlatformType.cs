/// <summary>
/// Platforms: None 0, Android 1, iOS 2.
/// </summary>
public enum ePlatformType
{
	None = 0,
	Android,
	iOS
}
