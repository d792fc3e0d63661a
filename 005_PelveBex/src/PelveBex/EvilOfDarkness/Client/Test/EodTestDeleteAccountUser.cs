/*
 * Runs a client test that makes sure a test account exists and then deletes it.
 * RegisterEventHandlers queues a login, an account creation gated by CreateAccountUserCondition,
 * the same login event a second time, and finally the delete request. userID and
 * authenticationNumber are the shared state. The first login sets them, creation is skipped when
 * they already hold a valid ID, the second login refreshes them, and DeleteAccountUserPreTransfer
 * sends whatever values they hold last.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Client;


namespace PelveBex.EvilOfDarkness.Client.Test
{
	public class EodTestDeleteAccountUser : EodTestBase
	{
		#region login by input
		private NetworkEventLoginUserByInput netEventLoginByInput = null;

		private ulong userID = 0;
		private ulong authenticationNumber = 0;
		#endregion

		#region get user id network event
		private NetworkEventCreateAccount netEventCreateAccountUser = null;

		public string account;
		public string password;
		public string email;
		#endregion

		#region delete account
		private NetworkEventDeleteAccount netEventDeleteAccountUser = null;
		#endregion

		// Use this for initialization
		protected override void Start()
		{
			// Defaults apply only to fields left empty in the inspector, so any values set there
			// are kept.
			if (string.IsNullOrEmpty(account))
			{
				account = "testdelete";
			}
			if (string.IsNullOrEmpty(password))
			{
				password = "<password>";
			}
			if (string.IsNullOrEmpty(email))
			{
				email = "testdelete@mail.example";
			}
		}

		protected override void RegisterEventHandlers()
		{
			#region login by input
			netEventLoginByInput = new Test.NetworkEventLoginUserByInput(this);
			netEventLoginByInput.preTransfer = new NetworkEventLoginUserByInput.TransferCallback(LoginUserByInputPreTransfer);
			netEventLoginByInput.postComplete = new NetworkEventLoginUserByInput.CompleteCallback(LoginUserByInputPostComplete);

			networkEventHandlers.Add(netEventLoginByInput);
			#endregion

			#region get user id network event
			// The condition is handed to the event when it is built and checks userID as the first
			// login left it.
			netEventCreateAccountUser = new NetworkEventCreateAccount(this
				, CreateAccountUserCondition);
			netEventCreateAccountUser.preTransfer = new NetworkEventCreateAccount.TransferCallback(CreateAccountUserPreTransfer);
			netEventCreateAccountUser.postComplete = new NetworkEventCreateAccount.CompleteCallback(CreateAccountUserPostComplete);

			networkEventHandlers.Add(netEventCreateAccountUser);
			#endregion

			// The same login instance is added a second time, so its callbacks run again after the
			// creation step and overwrite userID and authenticationNumber with that login's reply.
			networkEventHandlers.Add(netEventLoginByInput);

			#region delete account (this must be last)
			netEventDeleteAccountUser = new NetworkEventDeleteAccount(this);
			netEventDeleteAccountUser.preTransfer = new NetworkEventDeleteAccount.TransferCallback(DeleteAccountUserPreTransfer);
			netEventDeleteAccountUser.postComplete = new NetworkEventDeleteAccount.CompleteCallback(DeleteAccountUserPostComplete);

			networkEventHandlers.Add(netEventDeleteAccountUser);
			#endregion
		}

		protected override void DoTest()
		{
			base.DoTest();
		}

		private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventLoginUserByInput ce = networkEvent as NetworkEventLoginUserByInput;

			ce.account = account;
			ce.password = password;
		}

		private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventLoginUserByInput ce = networkEvent as NetworkEventLoginUserByInput;

			userID = ce.userID;
			authenticationNumber = ce.authenticationNumber;
		}

		private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventCreateAccount ce = networkEvent as NetworkEventCreateAccount;

			ce.account = account;
		}

		private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventCreateAccount ce = networkEvent as NetworkEventCreateAccount;

			// Stores the new account's credentials; the second login that follows replaces them.
			userID = ce.userID;
			authenticationNumber = ce.authenticationNumber;
		}

		/// <summary>
		/// Returns false when the first login gave a valid userID: the account is made only when it is not there.
		/// </summary>
		private bool CreateAccountUserCondition(INetworkEvent eventHandler)
		{
			if (PelveBex.EvilOfDarkness.Define.Player.IsValidID(userID))
			{
				return false;
			}
			return true;
		}

		private void DeleteAccountUserPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventDeleteAccount ce = networkEvent as NetworkEventDeleteAccount;

			// Sends the credentials from the most recent login or creation reply, which identify
			// the account named by account.
			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;
		}

		private void DeleteAccountUserPostComplete(INetworkEvent networkEvent)
		{
			// The reply is cast, but none of its data is read.
			NetworkEventDeleteAccount ce = networkEvent as NetworkEventDeleteAccount;
		}
	}
}
