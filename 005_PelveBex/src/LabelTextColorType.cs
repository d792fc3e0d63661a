/// <summary>
/// Indexes of EodDataManager.LabelTextColor that the stage windows pick by how far a value falls
/// short: Normal and SubName (red) are those of eTextColor; LevelCheck (orange) follows them.
/// </summary>
public static class LabelTextColorType
{
	public const int Normal = (int)eTextColor.Default;
	public const int SubName = (int)eTextColor.Red;
	public const int LevelCheck = (int)eTextColor.DisableText + 1;
}
