/// <summary>
/// Values of EodGameManager.Language, the column that TextDataTable reads: Korean, English, Chinese.
/// </summary>
public static class eLanguage
{
	public const int Korean = 0;
	public const int English = 1;
	public const int Chinese = 2;
}
