/*
 * Serializable IP string and port of the server to connect to.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;


[System.Serializable]
public class CMainServerInfo
{
	//접속될 Server 정보..
	public string m_serServerIP;
	public int m_ServerPort;
}
