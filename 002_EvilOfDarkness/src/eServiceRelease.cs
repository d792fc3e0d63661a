/// <summary>
/// Release stages from LocalMachine at 0 up to Eod3TestRelease at 5, in declaration order.
/// </summary>
public enum eServiceRelease
{
	LocalMachine = 0,
	Development,
	QA,
	Publish,
	BalanceTest,
	Eod3TestRelease,
}
