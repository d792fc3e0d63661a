/// <summary>
/// Parses a semicolon-separated server record, in fixed column order, into two integers, a name, an
/// address type, a URL, two flags and a group ID.
/// </summary>
public class CServerListData : CParse
{
	public CServerListData()
	{
	}
	public int ServerGtc;
	public int TextName;
	public string ServerName;
	public eDataDownLoadAddressType ServerType;
	public string ServerUrl;
	public bool ServerShow;
	public bool Inspection;
	public int TagStateGroupID;

	public override void LoadValue(string stKeyDatar)
	{
		string[] sSplits = stKeyDatar.Split(';');

		int i = 0;

		ServerGtc = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		TextName = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
		ServerName = GetCheckNoneString(sSplits[i++]);
		// Enum.Parse with ignoreCase true accepts a member name in any letter case or a numeric
		// value, and throws ArgumentException on an unknown name; bool.Parse accepts only true or
		// false.
		ServerType = (eDataDownLoadAddressType)System.Enum.Parse(typeof(eDataDownLoadAddressType), GetCheckNoneString(sSplits[i++]), true);
		ServerUrl = GetCheckNoneString(sSplits[i++]);
		ServerShow = bool.Parse(GetCheckNoneString(sSplits[i++]));
		Inspection = bool.Parse(GetCheckNoneString(sSplits[i++]));
		TagStateGroupID = System.Int32.Parse(GetCheckNoneString(sSplits[i++]));
	}
};
