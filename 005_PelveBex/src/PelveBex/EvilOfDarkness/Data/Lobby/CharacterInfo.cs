/*
 * Serializable lobby records: a character's ID, type code and nick, plus the items listed as its
 * parts.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.Data.Lobby
{
	[System.Serializable]
	public sealed class ItemInfo
	{
		public int GeneralTypeCode {get;set;}
	}
	
    [System.Serializable]
    public sealed class CharacterInfo
    {
        public ulong ID { get; set; }
        public int GeneralTypeCode {get;set;}
        public string nick {get;set;}
        public List<ItemInfo> partList;
    }
}
