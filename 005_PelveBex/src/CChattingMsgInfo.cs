/*
 * Serializable holder for one chat message: sender, text and an option string, plus integer
 * chat-type, send-type and error codes.
 */
using UnityEngine;

[System.Serializable]
public class CChattingMsgInfo
{
	public string strSender;

	public string strMsg;

	public string strOpt;



	public int chattingType;

	public int sendType;

	public int errorCode;
}
