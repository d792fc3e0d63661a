/*
 * Runs a client test that logs in, sets a nickname, loads the player's characters, selects one,
 * has the server generate random equipment for that character through a cheat request, and then
 * decomposes the generated items. RegisterEventHandlers queues one network event per step. Each
 * event gets a preTransfer callback that fills the request from this component's fields and a
 * postComplete callback that writes the reply back into those fields. Those fields chain the steps
 * together: userID and authenticationNumber feed every later request, playerCharacters feeds the
 * selection, selectedCharacter feeds generation and decomposition, and the generated item IDs
 * become decomposeItems. So the steps work only in the order they are registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Client;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	using static PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem;
	public class EodTestDecomposeItem : EodTestBase
	{
		#region get user id network event
		private NetworkEventCreateAccount netEventCreateAccountUser = null;

		/// <summary>
		/// Public fields are Unity-serialized, so account, password, email, nickname,
		/// selectedCharacterSlot and decomposeItemCount can be set in the inspector, and Start
		/// fills in only the ones left empty or out of range.
		/// </summary>
		public string account;
		public string password;
		public string email;
		#endregion

		#region login by input
		private NetworkEventLoginUserByInput netEventLoginByInput = null;

		/// <summary>
		/// Both the account creation reply and the login reply set these two values, so whichever
		/// completes last wins, and every later request sends them.
		/// </summary>
		private ulong userID = 0;
		private ulong authenticationNumber = 0;
		#endregion

		#region change nickname
		private NetworkEventChangeNickname netEventChangeNickname = null;

		// userID, authenticationNumber;
		public string nickname;
		#endregion

		#region get the player data
		private NetworkEventGetPlayerData netEventGetPlayerData = null;

		// userID, authenticationNumber;
		private Player player = null;
		private PlayerCharacter[] playerCharacters = null;
		#endregion

		#region select the character

		private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;

		// userID, authenticationNumber;
		public int selectedCharacterSlot = 0;
		// selectCharacterID
		private ulong characterID = 0;
		private PlayerCharacter selectedCharacter;
		#endregion

		#region generate the item

		private NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem = null;

		/// <summary>
		/// Holds the server IDs of the items made by the cheat request. It stays null until a
		/// generation reply carries items and is sent unchanged in the decompose request.
		/// </summary>
		private ulong[] decomposeItems = null;

		#endregion

		#region decompose the item

		private NetworkEventDecomposeItem netEventDecomposeItem = null;

		/// <summary>
		/// Sets how many random item codes to request; Start turns zero or a negative value into
		/// 10.
		/// </summary>
		public int decomposeItemCount = 0;

		#endregion

		// Use this for initialization
		protected override void Start()
		{
			if (string.IsNullOrEmpty(account))
			{
				account = "testdecompose";
			}

			if (string.IsNullOrEmpty(nickname))
			{
				nickname = "아이템매니아";
			}

			// Clamps negative slots to 0, so -3 becomes 0. The upper end is not checked here, and
			// the value is later used directly as an index into playerCharacters.
			selectedCharacterSlot = Mathf.Max(selectedCharacterSlot, 0);

			if (decomposeItemCount <= 0)
			{
				decomposeItemCount = 10;
			}
		}

		/// <summary>
		/// Creates each step's network event, wires its two callbacks and appends it to
		/// networkEventHandlers, so the append order is the step order.
		/// </summary>
		protected override void RegisterEventHandlers()
		{
			#region get user id network event
			netEventCreateAccountUser = new NetworkEventCreateAccount(this);
			netEventCreateAccountUser.preTransfer = new NetworkEventCreateAccount.TransferCallback(CreateAccountUserPreTransfer);
			netEventCreateAccountUser.postComplete = new NetworkEventCreateAccount.CompleteCallback(CreateAccountUserPostComplete);

			networkEventHandlers.Add(netEventCreateAccountUser);
			#endregion

			#region login by input
			netEventLoginByInput = new NetworkEventLoginUserByInput(this);
			netEventLoginByInput.preTransfer = new NetworkEventLoginUserByInput.TransferCallback(LoginUserByInputPreTransfer);
			netEventLoginByInput.postComplete = new NetworkEventLoginUserByInput.CompleteCallback(LoginUserByInputPostComplete);

			networkEventHandlers.Add(netEventLoginByInput);
			#endregion

			#region change nickname
			netEventChangeNickname = new NetworkEventChangeNickname(this);
			netEventChangeNickname.preTransfer = new NetworkEventChangeNickname.TransferCallback(ChangeNicknamePreTransfer);
			netEventChangeNickname.postComplete = new NetworkEventChangeNickname.CompleteCallback(ChangeNicknamePostComplete);

			networkEventHandlers.Add(netEventChangeNickname);
			#endregion

			#region get the player data
			netEventGetPlayerData = new NetworkEventGetPlayerData(this);
			netEventGetPlayerData.preTransfer = new NetworkEventGetPlayerData.TransferCallback(GetPlayerDataPreTransfer);
			netEventGetPlayerData.postComplete = new NetworkEventGetPlayerData.CompleteCallback(GetPlayerDataPostComplete);

			networkEventHandlers.Add(netEventGetPlayerData);
			#endregion

			#region select the character
			netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
			netEventSelectPlayerCharacter.preTransfer = new NetworkEventSelectPlayerCharacter.TransferCallback(SelectPlayerCharacterPreTransfer);
			netEventSelectPlayerCharacter.postComplete = new NetworkEventSelectPlayerCharacter.CompleteCallback(SelectPlayerCharacterPostComplete);

			networkEventHandlers.Add(netEventSelectPlayerCharacter);
			#endregion

			#region generate the item
			netEventGenerateRandomItem = new NetworkEventCheatGenerateRandomItemEquipment(this);
			netEventGenerateRandomItem.preTransfer = new NetworkEventCheatGenerateRandomItemEquipment.TransferCallback(GenerateItemPreTranfer);
			netEventGenerateRandomItem.postComplete = new NetworkEventCheatGenerateRandomItemEquipment.CompleteCallback(GenerateItemPostComplete);

			networkEventHandlers.Add(netEventGenerateRandomItem);
			#endregion

			#region decompose the item
			netEventDecomposeItem = new NetworkEventDecomposeItem(this);
			netEventDecomposeItem.preTransfer = new NetworkEventDecomposeItem.TransferCallback(DecomposeItemPreTransfer);
			netEventDecomposeItem.postComplete = new NetworkEventDecomposeItem.CompleteCallback(DecomposeItemPostComplete);

			networkEventHandlers.Add(netEventDecomposeItem);
			#endregion
		}

		protected override void DoTest()
		{
			base.DoTest();
		}

		private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventCreateAccount ce = networkEvent as NetworkEventCreateAccount;
			ce.account = account;
		}

		private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventCreateAccount ce = networkEvent as NetworkEventCreateAccount;

			// Stores the new account's credentials so the following requests can authenticate; a
			// later login reply overwrites them.
			userID = ce.userID;
			authenticationNumber = ce.authenticationNumber;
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

		private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventChangeNickname ce = networkEvent as NetworkEventChangeNickname;

			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;
			ce.nickname = nickname;
		}

		private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
		{
			NetworkEventChangeNickname ce = networkEvent as NetworkEventChangeNickname;

			// Keeps the nickname carried back in the reply rather than the one that was sent.
			nickname = ce.nickname;
		}

		private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventGetPlayerData ce = networkEvent as NetworkEventGetPlayerData;

			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;
		}

		private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventGetPlayerData ce = networkEvent as NetworkEventGetPlayerData;

			// playerCharacters is indexed by slot during selection, so this reply must arrive
			// before SelectPlayerCharacterPreTransfer runs.
			player = ce.Player;
			playerCharacters = ce.PlayerCharacters;
		}

		private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventSelectPlayerCharacter ce = networkEvent as NetworkEventSelectPlayerCharacter;

			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;

			// A null entry means an empty slot. In that case ID 0 is sent and the slot number
			// itself is cast to the class, so slot 2 requests class value 2.
			PlayerCharacter pc = playerCharacters[selectedCharacterSlot];

			if (pc != null)
			{
				ce.selectCharacterID = pc.basicInfo.characterId;
				ce.selectCharacterClass = (eCharacterClass)pc.basicInfo.characterClass;
			}
			else
			{
				ce.selectCharacterID = 0;
				ce.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
			}
		}

		private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventSelectPlayerCharacter ce = networkEvent as NetworkEventSelectPlayerCharacter;

			characterID = ce.selectCharacterID;
			// selectedCharacter supplies the character ID to both the generation request and the
			// decompose request, and its class to the item filter.
			selectedCharacter = ce.SelectedCharacter;
		}

		private void GenerateItemPreTranfer(INetworkEvent networkEvent)
		{
			NetworkEventCheatGenerateRandomItemEquipment ce = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;

			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;
			ce.characterID = selectedCharacter.basicInfo.characterId;

			// Only items whose requiredClass matches the selected character's class become
			// candidates.
			var items = EodGameDatascriptManager.Get.ItemTable.AllItems.Where((GameDatascript.Item target) => { return (int)target.requiredClass == selectedCharacter.basicInfo.characterClass; }).ToList();

			var genItemTypeCode = new List<int>(items.Count);

			int itemsCount = items.Count;
			// Each pass picks a candidate independently, so the same type code can appear more
			// than once. With a decomposeItemCount of 10, ten codes are requested.
			for (int i = 0; i < decomposeItemCount; i++)
			{
				int boundNum = Utility.IndexInt.Last(itemsCount);
				// With int arguments, UnityEngine.Random.Range returns a value from 0 up to but
				// not including boundNum.
				int index = UnityEngine.Random.Range(0, boundNum);

				var item = items[index];
				genItemTypeCode.Add(item.generalTypeCode);
			}

			// The list is empty only when decomposeItemCount is zero or less, and then null is
			// sent instead of an empty array. The enhance grade is set to 0 for every generated
			// item.
			ce.generateItemCodes = genItemTypeCode.Count > 0 ? genItemTypeCode.ToArray() : null;
			ce.enhanceGrade = 0;
		}

		private void GenerateItemPostComplete(INetworkEvent networkEvent)
		{
			NetworkEventCheatGenerateRandomItemEquipment ce = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;

			// When the reply has no items, decomposeItems keeps its previous value, which is null
			// on a first run.
			if (ce.GenerateItems != null)
			{
				var itemIDs = new List<ulong>(ce.GenerateItems.Length);

				foreach (var genItem in ce.GenerateItems)
				{
					itemIDs.Add(genItem.itemId);
				}

				decomposeItems = itemIDs.ToArray();
			}
		}

		private void DecomposeItemPreTransfer(INetworkEvent networkEvent)
		{
			NetworkEventDecomposeItem ce = networkEvent as NetworkEventDecomposeItem;
			ce.userID = userID;
			ce.authenticationNumber = authenticationNumber;
			ce.characterID = selectedCharacter.basicInfo.characterId;
			// Sends every generated item ID, so all the items made by the cheat step are
			// decomposed in one request.
			ce.decomposeItems = decomposeItems;
		}

		private void DecomposeItemPostComplete(INetworkEvent networkEvent)
		{
			// The reply is cast, but none of its data is read or stored.
			NetworkEventDecomposeItem ce = networkEvent as NetworkEventDecomposeItem;
		}
	}
}
