/// <summary>
/// Parses one semicolon-separated record into public fields in a fixed column order: an index,
/// three version numbers, a check state, check start and end hour and minute, then three text
/// columns. Each numeric column passes through GetCheckNoneString before Int32.Parse, which throws
/// on non-numeric text.
/// </summary>
public class CCdnFileLoader : CParse
{
	public CCdnFileLoader()
	{
	}
	public int Index;
	public int VerMain;
	public int VerMid;
	public int VerLow;
	public int ServerCheckState;
	public int CheckTimeStarttHour;
	public int CheckTimeStartMinitue;
	public int CheckTimeEndHour;
	public int CheckTimeEndMinitue;
	public string Msg;
	public string StoreAddress;
	public string LimitVerList;

	public override void LoadValue(string stKeyDatar)
	{
		string[] sSplits = stKeyDatar.Split(';');

		int i = 0;

		// Columns are read by position through the shared counter i, so reordering breaks every
		// later field; fewer than twelve columns throws IndexOutOfRangeException and extra ones
		// are ignored.
		Index = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		VerMain = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		VerMid = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		VerLow = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		ServerCheckState = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		CheckTimeStarttHour = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		CheckTimeStartMinitue = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		CheckTimeEndHour = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		CheckTimeEndMinitue = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		Msg = GetCheckNoneString(sSplits[i++]);
		StoreAddress  = GetCheckNoneString(sSplits[i++]);
		LimitVerList  = GetCheckNoneString(sSplits[i++]);
	}
};
