/*
 * Test player state: only selectedCharacterSlot shows in the Inspector. The player, the character
 * array, the selected ID and the selected character are serialized but hidden. The one-argument
 * constructor sets only the slot.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	[System.Serializable]
	public sealed class PlayerData
	{
		[HideInInspector]
		public Player player;
		
		[HideInInspector]
		public PlayerCharacter[] playerCharacters;
		
		public int selectedCharacterSlot;
		
		[HideInInspector]
		public ulong selectedCharacterID;

		[HideInInspector]
		public PlayerCharacter selectedCharacter;

		public PlayerData()
		{
		}

		public PlayerData(int selectedCharacterSlot)
		{
			this.selectedCharacterSlot = selectedCharacterSlot;
		}
	}
}
