/*
 * Holds one log line's text and source name. Each method first empties the shared builder, so
 * ToStringData yields "(source) message". GetString joins its arguments with no separators.
 */
using UnityEngine;
using System.Text;

public class EodLogMessage
{
	string message;
	string scriptName;
	StringBuilder sb = new StringBuilder();

	public EodLogMessage(string msg, string name)
	{
		message = msg;
		scriptName = name;
		
		sb.Length = 0;
		sb.Append(name);
		sb.Append(" : ");
		sb.Append(message);		
	}

	public string ToStringData()
	{
		sb.Length = 0;
		sb.Append("(");
		sb.Append(scriptName);
		sb.Append(") ");
		sb.Append(message);

		return sb.ToString();
	}
	
	public string GetString(params object[] oData)
	{
		sb.Length = 0;
		for(int i=0; i<oData.Length; ++i) {
			sb.Append(oData[i]);
		}
		return sb.ToString();
	}
}
