/*
 * Defines the request and response payloads for calling a friend's character into a stage. Unlike
 * base-constructor variants, both constructors fill the object through a public Set method. Each
 * Set first calls the inherited header overload and then stores its own fields. The Request names
 * the friend character by a 64-bit id. The Response returns the remaining call count and a
 * snapshot of the friend's character.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class CallFriendInStage
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.CallFriendInStage;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public UInt64 friendCharacter;

			public Request()
			{
			}
			
			/// <summary>
			/// No base arguments are given, so the parameterless base constructor runs first. The
			/// header values are then applied through Set.
			/// </summary>
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				UInt64 friendCharacter
				)
			{
				Set(
					authenticationNumber,
					characterId,
					friendCharacter
					);
			}

			/// <summary>
			/// This class declares only the three-argument Set, so the two-argument call inside
			/// resolves to the inherited base overload. Calling Set on an existing Request refills
			/// it completely.
			/// </summary>
			public void Set(
				UInt64 authenticationNumber,
				UInt64 characterId,
				UInt64 friendCharacter
				)
			{
				Set(
					authenticationNumber,
					characterId
					);

				this.friendCharacter = friendCharacter;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public Int32 remainCallCount;
            /// <summary>
            /// The Request's friend is only an id, while the Response carries a full
            /// PlayerCharacter.Basic.
            /// </summary>
            public PlayerCharacter.Basic friendCharacter;

			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				Int32 remainCallCount,
                PlayerCharacter.Basic friendCharacter
				)
			{
				Set(
					playerNotice,
					playerCharacterNotice,
					nowTime,
					
					remainCallCount,
                    friendCharacter
					);
			}

			/// <summary>
			/// The three-argument call resolves to the inherited header Set, because this class
			/// defines only the five-argument form.
			/// </summary>
			public void Set(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,

				Int32 remainCallCount,
                PlayerCharacter.Basic friendCharacter
				)
			{
				Set(
					playerNotice, 
					playerCharacterNotice, 
					nowTime
					);

				this.remainCallCount = remainCallCount;
				this.friendCharacter = friendCharacter;
			}
		}
		#endregion
	}
}
