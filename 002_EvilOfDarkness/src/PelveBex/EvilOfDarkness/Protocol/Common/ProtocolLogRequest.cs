/*
 * Serves as the abstract base for log requests, holding user, character, level and a general type
 * code with a creation timestamp. The constructor routes through Set.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common
{
	public abstract class ProtocolLogRequest
	{
		public UInt64 userId;
		public UInt64 characterId;
		public Int32 characterLevel;
		public Int32 generalTypeCode;
		/// <summary>
		/// Captures local time once, when the object is created. Set does not refresh it, so
		/// reusing an instance keeps the original time.
		/// </summary>
		public DateTime logTime = DateTime.Now;

		public ProtocolLogRequest()
		{
		}

		public ProtocolLogRequest(UInt64 userId, UInt64 characterId, Int32 characterLevel, Int32 generalTypeCode)
		{
			Set(userId, characterId, characterLevel, generalTypeCode);
		}

		/// <summary>
		/// Assigns the four identity fields only. logTime is left as it was.
		/// </summary>
		public void Set(UInt64 userId, UInt64 characterId, Int32 characterLevel, Int32 generalTypeCode)
		{
			this.userId = userId;
			this.characterId = characterId;
			this.characterLevel = characterLevel;
			this.generalTypeCode = generalTypeCode;
		}
	}
}
