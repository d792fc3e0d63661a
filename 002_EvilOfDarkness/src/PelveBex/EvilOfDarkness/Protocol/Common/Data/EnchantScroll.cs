/*
 * Wraps a single Worth value, which is either given directly or built from a code and an amount.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class EnchantScroll
	{
		public Worth worth;

		/// <summary>
		/// Chains to the Worth constructor with null, so the worth field starts as null.
		/// </summary>
		public EnchantScroll()
			: this(null)
		{
		}

		public EnchantScroll(Worth worth)
		{
			this.worth = worth;
		}

		/// <summary>
		/// Builds a new Worth from the code and the amount.
		/// </summary>
		public EnchantScroll(Int32 worthCode, Int32 amount)
		{
			if (this.worth == null)
			{
				this.worth = new Worth(worthCode, amount);
			}
		}
	}
}
