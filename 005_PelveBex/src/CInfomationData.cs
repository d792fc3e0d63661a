/// <summary>
/// Parses a semicolon-separated record into an integer index followed by four text parameters, each
/// column taken by position after passing through GetCheckNoneString.
/// </summary>
public class CInfomationData : CParse
{
	public CInfomationData()
	{
	}
	public int Index;
	public string ParamData1;
	public string ParamData2;
	public string ParamData3;
	public string ParamData4;

	public override void LoadValue(string stKeyDatar)
	{
		string[] sSplits = stKeyDatar.Split(';');

		int i = 0;

		Index = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		ParamData1  = GetCheckNoneString(sSplits[i++]);
		ParamData2  = GetCheckNoneString(sSplits[i++]);
		ParamData3  = GetCheckNoneString(sSplits[i++]);
		ParamData4  = GetCheckNoneString(sSplits[i++]);
	}
};
