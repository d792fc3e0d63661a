/*
 * Test account record: account and nickname are editable in the Inspector, while the two IDs are
 * serialized but hidden.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	[System.Serializable]
	public sealed class AccountData
	{
		public string account;
		public string nickname;

		[HideInInspector]
		public ulong userID;

		[HideInInspector]
		public ulong authenticationNumber;

		public AccountData()
		{

		}

		public AccountData(string account, string nickname)
		{
			this.account = account;
			this.nickname = nickname;
		}
	}
}
