/*
 * Test guild record: name and mark code are editable in the Inspector; the ID and the member ID
 * array are serialized but hidden.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	[System.Serializable]
	public sealed class GuildData
	{
		public string guildName;
		public int guildMarkCode;
		
		[HideInInspector]
		public ulong guildId;
		
		[HideInInspector]
		public ulong[] guildMembers;

		public GuildData()
		{
		}

		public GuildData(string guildName, int guildMarkCode)
		{
			this.guildName = guildName;
			this.guildMarkCode = guildMarkCode;
		}
	}
}
