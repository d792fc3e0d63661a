/*
 * Tracks how many times a product has been bought and when.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class ShopBuyCount
	{
		public Int32 productCode;
		/// <summary>
		/// The count is a signed byte, so it cannot exceed 127.
		/// </summary>
		public SByte count;
		public DateTime purchasedDateTime;

		public ShopBuyCount()
		{
		}

		/// <summary>
		/// Stores the product code, count and time as given.
		/// </summary>
		public ShopBuyCount(Int32 productCode, SByte count, DateTime purchasedDateTime)
		{
			this.productCode = productCode;
			this.count = count;
			this.purchasedDateTime = purchasedDateTime;
		}
	}
}
