/*
 * Stores a record key, taken as the text before the first ';' of a data string, and returns it as
 * text or an integer; derived classes override LoadValue to read their own values.
 */
using UnityEngine;
/// <summary>
/// csv 파일을 파싱하여 원하는 값을 뽑아내는 역할을 합니다.
/// </summary>
[System.Serializable]
public class CParse
{
    bool _Log = false;
	public string strKey = "-1";

    #region 파일 파싱
	public CParse()
	{
	}
	public void SetLog(bool bLog)
	{
		_Log = bLog;
	}

	virtual public void LoadValue(string stKeyDatar)
    {
		
	}

	public void SetKey(string pKeyData)
	{
		string[]		clSplit;
		// For example, "12;abc" keeps "12", and input without ';' is kept whole.
		clSplit			= pKeyData.Split(';');
		strKey			= clSplit[0];
	}
    public int GetKeyI()
    {
        // With the default key "-1" this returns -1; a key that is not a number makes int.Parse
        // throw.
        return int.Parse(strKey);
    }
    public string GetKeyS()
    {
        return strKey;
    }

	public int GetI32()
	{
		return int.Parse(strKey);
	}

	public string GetCheckNoneString( string strData )
	{
		// Matches either placeholder in any letter case.
		if( strData.ToLower() == "none_data" ||
			strData.ToLower() == "nonedata" )
		{
			return string.Empty;
		}
		return strData;
	}

    #endregion

}
