/// <summary>
/// Text of a text-table code (eText) in the current language.
/// </summary>
public static class StringManager
{
	public static string GetString(int key)
	{
		return EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(key);
	}
}
