/*
 * Serializable wrapper pairing a PlayerCache, created new for each instance, with flags for
 * whether that player is already a friend or already requested.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;



[System.Serializable]
public class CPlayerCacheInfo
{
	public bool 	isAlreadyFriend ;
	public bool 	isAlreadyRequest ;
	public PlayerCache m_playerCacheInfo = new PlayerCache() ;
}
