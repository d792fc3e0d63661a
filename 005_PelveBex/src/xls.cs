/// <summary>
/// Row keys of the CDN information sheet (EodCdnDownManager.Get_InfomationDataTable); row 0 is the
/// sheet's first row, which the download manager reads itself.
/// </summary>
public static class xls
{
	public static class eInfomation
	{
		public const int ANTI_CHECK = 1;
	}
}
