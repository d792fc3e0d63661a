/*
 * Defines the messages for entering a guardian raid stage, under the EnterStageGuardianRaid code
 * and version 1. The request names the stage, the party play mode, the enchanted effects to apply,
 * two option flags and the party member ids. The response returns entry and reset data, the
 * auto-skill flag and basic info for the characters. Both classes route their full constructor
 * through a public Set, which writes the base header first and then the payload, so an instance
 * can be refilled in place.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnterStageGuardianRaid
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.EnterStageGuardianRaid;
		public const short					Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public Int32							stageCode;
			/// <summary>
			/// Holds an ePartyPlayMode value narrowed to sbyte. The enum value must lie in
			/// -128..127 to be read back unchanged.
			/// </summary>
			public sbyte							partyPlayMode;			// ePartyPlayMode
			public int[]							applyEnchantedEffects;
			public bool								autoUsingSequalceSkill;
			public bool								ignoreInventoryWarning;
			public ulong[]							partyMembers;
			
			
			public							Request()
			{
			}
			
			/// <summary>
			/// Does not pass arguments to the base constructor; Set fills the header.
			/// </summary>
			public							Request(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, ePartyPlayMode partyPlayMode, int[] applyEnchantedEffects, bool autoUsingSequalceSkill, bool ignoreInventoryWarning, ulong[] partyMembers)
			{
				Set(authenticationNumber, characterId, stageCode, partyPlayMode, applyEnchantedEffects, autoUsingSequalceSkill, ignoreInventoryWarning, partyMembers);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, ePartyPlayMode partyPlayMode, int[] applyEnchantedEffects, bool autoUsingSequalceSkill, bool ignoreInventoryWarning, ulong[] partyMembers)
			{
				Set(authenticationNumber, characterId);
				
				this.stageCode						= stageCode;
				this.partyPlayMode					= (sbyte)partyPlayMode;
				// The array references are stored as given, not copied, so later changes to the
				// caller's arrays show up in this request. A null argument stays null.
				this.applyEnchantedEffects			= applyEnchantedEffects;
				this.autoUsingSequalceSkill			= autoUsingSequalceSkill;
				this.ignoreInventoryWarning			= ignoreInventoryWarning;
				this.partyMembers					= partyMembers;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public ulong									areanAsyncAuthNumber;	// 입장 인증번호
			public int										remainPlayCount;		// 남은입장횟수
			public int										playCountMax;			// 입장횟수Max
			public int										resetCount;				// 리셋카운트
			public DateTime									resetDateTime;			// 리셋시간
			public bool										autoUsingSequalceSkill;	// 속행기 자동스킬 사용여부
			public Common.Data.PlayerCharacter.Basic[]		characterInfos;


			public								Response()
			{
			}
			
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
															, ulong areanAsyncAuthNumber, int remainPlayCount, int playCountMax
															, int resetCount, DateTime resetDateTime, bool autoUsingSequalceSkill
															, Common.Data.PlayerCharacter.Basic[] characterInfos)
			{
				// Forwards every argument unchanged, so this constructor and Set always leave the
				// instance in the same state.
				Set(playerNotice, playerCharacterNotice, nowTime
									, areanAsyncAuthNumber, remainPlayCount, playCountMax
									, resetCount, resetDateTime, autoUsingSequalceSkill
									, characterInfos);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
															, ulong areanAsyncAuthNumber, int remainPlayCount, int playCountMax
															, int resetCount, DateTime resetDateTime, bool autoUsingSequalceSkill
															, Common.Data.PlayerCharacter.Basic[] characterInfos)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.areanAsyncAuthNumber			= areanAsyncAuthNumber;
				this.remainPlayCount				= remainPlayCount;
				this.playCountMax					= playCountMax;
				this.resetCount						= resetCount;
				this.resetDateTime					= resetDateTime;
				this.autoUsingSequalceSkill			= autoUsingSequalceSkill;
				// Stores the caller's array reference directly, so changes made to that array
				// after Set are visible through this response.
				this.characterInfos					= characterInfos;
			}
		}
	}
}
