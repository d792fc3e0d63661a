/*
 * Serializable profile of a matched user: nickname, class, character and guardian levels, and
 * guild code, name and leader flag. Both strings default to empty rather than null.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Define;


[System.Serializable]
public class CMatchingUserInfo
{
	public string	strNickName = string.Empty;
	public int		characterClass;
	public int		characterLevel;
	public int		guardianLevel;
	
	public ulong	guildCode;
	public string	strGuildName = string.Empty;
	public bool		isGuildLeader;
}
