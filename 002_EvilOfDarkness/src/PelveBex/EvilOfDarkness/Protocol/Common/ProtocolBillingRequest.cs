/*
 * Serves as the abstract base for billing requests and holds only an authentication number. The
 * constructor and Set assign it the same way.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common
{
	public abstract class ProtocolBillingRequest
	{
		public UInt64 authenticationNumber;

		public ProtocolBillingRequest()
		{
		}

		public ProtocolBillingRequest(UInt64 authenticationNumber)
		{
			Set(authenticationNumber);
		}

		/// <summary>
		/// Lets an existing instance take a new authentication number after it has been
		/// constructed.
		/// </summary>
		public void Set(UInt64 authenticationNumber)
		{
			this.authenticationNumber = authenticationNumber;
		}
	}
}
