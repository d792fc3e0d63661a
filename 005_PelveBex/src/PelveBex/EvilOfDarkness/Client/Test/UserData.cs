/*
 * Pairs an account and a player record; it starts with fresh instances, and the two-argument
 * constructor stores whatever references it is given.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	[System.Serializable]
	public sealed class UserData
	{
		public AccountData account = new AccountData();
		
		public PlayerData player = new PlayerData();

		public UserData()
		{

		}

		public UserData(AccountData account, PlayerData player)
		{
			this.account = account;
			this.player = player;
		}
	}
}
