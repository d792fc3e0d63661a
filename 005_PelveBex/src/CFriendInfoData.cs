/*
 * Serializable friend entry holding the name, a ulong ID, the character level, the eClass value
 * and that player's PlayerCache. The name starts empty rather than null.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Define.Character;


[System.Serializable]
public class CFriendInfoData
{
	public string		strFriendName = string.Empty;
    public ulong		friendID;
    public int		characterLevel;
    public eClass		ClassType;
	public PlayerCache	playerCache;
}
