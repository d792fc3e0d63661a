using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Type;


/// <summary>
/// One friend entry. playerCache is not created here and stays null until assigned.
/// </summary>
[System.Serializable]
public class CFriendInfoData
{
	public string		strFriendName = string.Empty;
    public ulong		friendID;
    public int		characterLevel;
    public eClass		ClassType;
	public PlayerCache	playerCache;
}
