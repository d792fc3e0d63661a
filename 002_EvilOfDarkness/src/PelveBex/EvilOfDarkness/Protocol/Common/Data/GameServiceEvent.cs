/*
 * Holds one service event as a type, an Int32 parameter and an expiry time.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class GameServiceEvent
	{
		public eGameServiceEventType eventType;
		public Int32 parameter;
		/// <summary>
		/// The expiry time is stored as given, with no time-zone conversion.
		/// </summary>
		public DateTime expiredDateTime;
		
		public GameServiceEvent()
		{
		}

		/// <summary>
		/// The constructor copies all three values straight into the fields.
		/// </summary>
		public GameServiceEvent(eGameServiceEventType eventType, Int32 parameter, DateTime expiredDateTime)
		{
			this.eventType = eventType;
			this.parameter = parameter;
			this.expiredDateTime = expiredDateTime;
		}
	}
}
