/*
 * Holds servant-piece shop state with no constructor, so every field starts at its default.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class ShopServantPiece
	{
		public Int32[] productList;

		/// <summary>
		/// An Int32, not a Boolean.
		/// </summary>
		public Int32 isBought;

		public Int32 refreshedCountByGem;

		public DateTime refreshedDatetime;
	}
}
