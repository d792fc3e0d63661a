/*
 * Defines the request and response messages for a set of game-server operations. Each static class
 * holds an eProtocolCode constant and a Version number. Each also holds a Request derived from
 * ProtocolGameRequest and a Response derived from ProtocolGameResponse. Requests pass the
 * authentication number and character id to the base type and add their own fields. Responses pass
 * two notice values and the server time to the base type and add the result payload. Enum
 * arguments are narrowed into sbyte fields, and some messages expose Set methods so an existing
 * instance can be refilled, header first and payload after.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	using Data = PelveBex.EvilOfDarkness.Protocol.Common.Data;
	/// <summary>
	/// ProtocolCode and Version are constants on the static class rather than on the messages, so
	/// both the Request and the Response share them and they can be read without creating an
	/// instance.
	/// </summary>
	public static class GetStageWeeklyAccomplishmentsInDay
	{
		/// <summary>
		/// Because this is a const, its value is copied into every assembly that reads it at
		/// compile time, so changing it means rebuilding those readers too.
		/// </summary>
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.GetStageWeeklyAccomplishmentsInDay;
		/// <summary>
		/// SelectPlayerCharacter is the only operation in this file at Version 2; every other
		/// operation here is at 1.
		/// </summary>
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// Holds the System.DayOfWeek number narrowed to one byte: Sunday is 0 and Saturday is
			/// 6, so every day fits. The reading side gets the day back with (DayOfWeek)dayOfWeek.
			/// </summary>
			public sbyte dayOfWeek;

			/// <summary>
			/// With this constructor dayOfWeek stays 0, which reads back as Sunday.
			/// </summary>
			public Request() {}
			/// <summary>
			/// Delegates to Set, so building a new instance and refilling an existing one assign
			/// the fields the same way.
			/// </summary>
			public Request( ulong authenticationNumber, ulong characterId, DayOfWeek dayOfWeek )
			{
				Set( authenticationNumber, characterId, dayOfWeek );
			}

			public void Set( ulong authenticationNumber, ulong characterId, DayOfWeek dayOfWeek )
			{
				// This call has two arguments, so it resolves to the base class's Set for the
				// request header, not to this three-argument overload. If it were skipped, a
				// reused instance would keep its previous header.
				Set( authenticationNumber, characterId );
				// For example, DayOfWeek.Wednesday (3) is stored as 3.
				this.dayOfWeek = (sbyte)dayOfWeek;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.StageWeekly[] accomplishments;
			public int remainPlayCount;
			public int playCountMax;
			public int resetCount;
			public DateTime resetDateTime;

			public Response() {}
			/// <summary>
			/// The base constructor already receives the three header values, and Set then assigns
			/// them again through the base Set before the payload, so the header ends up the same
			/// either way.
			/// </summary>
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.StageWeekly[] accomplishments, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				Set( playerNotice, playerCharacterNotice, nowTime, accomplishments, remainPlayCount, playCountMax, resetCount, resetDateTime );
			}

			public void Set( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.StageWeekly[] accomplishments, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime )
			{
				// This three-argument call resolves to the base Set for the header, because this
				// class's own Set takes eight arguments.
				Set( playerNotice, playerCharacterNotice, nowTime );
				// Stores the array reference as passed. A null array stays null, and later changes
				// to the caller's array show through this field.
				this.accomplishments = accomplishments;
				this.remainPlayCount = remainPlayCount;
				this.playCountMax = playCountMax;
				this.resetCount = resetCount;
				this.resetDateTime = resetDateTime;
			}
		}
	}

	public static class OpenAttendanceRecord
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.OpenAttendanceRecord;
		public const short Version = 1;

		/// <summary>
		/// This request carries only the header from the base type and has no fields of its own.
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId )
			: base( authenticationNumber, characterId )
			{}
		}

		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// The array reference is stored as given, with no null or length check.
			/// </summary>
			public Data.AttendanceRecord[] attendanceRecords;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.AttendanceRecord[] attendanceRecords )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.attendanceRecords = attendanceRecords;
			}
		}
	}

	/// <summary>
	/// The item is identified by its 64-bit instance id, and the response returns the resulting
	/// item as a Data.EquipmentItem.
	/// </summary>
	public static class PromoteItem
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.PromoteItem;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public ulong targetItemId;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, ulong targetItemId )
			: base( authenticationNumber, characterId )
			{
				this.targetItemId = targetItemId;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.EquipmentItem promotedItem;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.EquipmentItem promotedItem )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.promotedItem = promotedItem;
			}
		}
	}

	/// <summary>
	/// Unlike PromoteItem, the target is named by an int code plus a count, not by an instance id.
	/// The response returns the resulting code, the promoted count and the remaining count as three
	/// separate ints.
	/// </summary>
	public static class PromoteRunestone
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.PromoteRunestone;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// Runestones are identified by code, so the request can name a quantity of one kind
			/// rather than one owned instance.
			/// </summary>
			public int targetRunestoneCode;
			public int promotionCount;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int targetRunestoneCode, int promotionCount )
			: base( authenticationNumber, characterId )
			{
				this.targetRunestoneCode = targetRunestoneCode;
				this.promotionCount = promotionCount;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public int promotedRunestoneCode;
			public int promotedCount;
			public int remainCount;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int promotedRunestoneCode, int promotedCount, int remainCount )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.promotedRunestoneCode = promotedRunestoneCode;
				this.promotedCount = promotedCount;
				this.remainCount = remainCount;
			}
		}
	}

	/// <summary>
	/// The servant is named by an int code, and the response returns the whole Data.Servant after
	/// promotion.
	/// </summary>
	public static class PromoteServant
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.PromoteServant;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int servantCode;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int servantCode )
			: base( authenticationNumber, characterId )
			{
				this.servantCode = servantCode;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.Servant promotedServant;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.Servant promotedServant )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.promotedServant = promotedServant;
			}
		}
	}

	/// <summary>
	/// The request sends a batch of post numbers. The response returns an array of Data.Worth, with
	/// no field that links each entry to a number in nos.
	/// </summary>
	public static class ReceiveAllPost
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.ReceiveAllPost;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// The array is stored by reference. Null, empty or duplicate numbers are passed
			/// through unchanged.
			/// </summary>
			public ulong[] nos;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, ulong[] nos )
			: base( authenticationNumber, characterId )
			{
				this.nos = nos;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.Worth[] worthes;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.Worth[] worthes )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.worthes = worthes;
			}
		}
	}

	/// <summary>
	/// Takes a single post number. The response has both a Worth and an EquipmentItem field, and
	/// its constructor does not check that either one is set.
	/// </summary>
	public static class ReceivePost
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.ReceivePost;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public ulong no;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, ulong no )
			: base( authenticationNumber, characterId )
			{
				this.no = no;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.Worth worth;
			public Data.EquipmentItem item;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.Worth worth, Data.EquipmentItem item )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.worth = worth;
				this.item = item;
			}
		}
	}

	public static class ResetCharacterSkill
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.ResetCharacterSkill;
		public const short Version = 1;

		/// <summary>
		/// This request needs nothing beyond the header.
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId )
			: base( authenticationNumber, characterId )
			{}
		}

		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// The default and purchased skill points come back as two separate ints rather than as
			/// one total.
			/// </summary>
			public int remainDefaultSkillPoint;
			public int remainPurchasedSkillPoint;

			public Response() {}
			/// <summary>
			/// There is no base initializer here, so the base parameterless constructor runs first
			/// and Set then assigns the header and the payload.
			/// </summary>
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int remainDefaultSkillPoint, int remainPurchasedSkillPoint )
			{
				Set( playerNotice, playerCharacterNotice, nowTime, remainDefaultSkillPoint, remainPurchasedSkillPoint );
			}

			public void Set( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int remainDefaultSkillPoint, int remainPurchasedSkillPoint )
			{
				// Resolves to the base three-argument Set, since this class's own Set takes five
				// arguments.
				Set( playerNotice, playerCharacterNotice, nowTime );
				this.remainDefaultSkillPoint = remainDefaultSkillPoint;
				this.remainPurchasedSkillPoint = remainPurchasedSkillPoint;
			}
		}
	}

	public static class ResetGuardianSkill
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.ResetGuardianSkill;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId )
			: base( authenticationNumber, characterId )
			{}
		}

		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// This is a short here, unlike the int skill-point fields in ResetCharacterSkill.
			/// </summary>
			public short remainDefaultGuardianSkillPoint;

			public Response() {}
			/// <summary>
			/// Like ResetCharacterSkill, this constructor relies on the implicit base constructor
			/// and lets Set fill the header.
			/// </summary>
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, short remainDefaultGuardianSkillPoint )
			{
				Set( playerNotice, playerCharacterNotice, nowTime, remainDefaultGuardianSkillPoint );
			}

			public void Set( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, short remainDefaultGuardianSkillPoint )
			{
				Set( playerNotice, playerCharacterNotice, nowTime );
				this.remainDefaultGuardianSkillPoint = remainDefaultGuardianSkillPoint;
			}
		}
	}

	public static class SelectPlayerCharacter
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.SelectPlayerCharacter;
		public const short Version = 2;

		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// This field is -1 after the parameterless constructor. The other constructor
			/// overwrites it with the eCharacterClass number narrowed to sbyte.
			/// </summary>
			public sbyte characterClass = -1;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, eCharacterClass characterClass )
			: base( authenticationNumber, characterId )
			{
				this.characterClass = (sbyte)characterClass;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Carries the chosen character and all its collections in one message. Each array
			/// below is stored by reference exactly as passed.
			/// </summary>
			public Data.PlayerCharacter myCharacter;
			public Data.EquippedSkill[] selectedActiveSkills;
			public Data.EquippedSkill[] selectedSequenceSkills;
			public Data.EnchantEffect[] equippedEffects;
			public Data.EquipmentItem[] itemInventory;
			public Data.AvatarItem[] avatarItems;
			public Data.Skill[] skills;
			public Data.GuardianStone[] guardianStones;
			public Data.Servant[] servants;
			public Data.RuneStone[] runestones;
			public Data.Ticket[] tickets;
			public Data.Material[] materials;
			public Data.ServantPiece[] servantPieces;
			public Data.ServantExperienceItem[] servantExperienceItems;
			public Data.ConsumeItem[] itemConsumes;
			public Data.EnchantScroll[] enchantScrolls;
			public Data.Achievement[] achievements;
			public Data.Mission[] missions;
			public Data.Story[] stories;
			public Data.Tutorial[] tutorials;

			/// <summary>
			/// This is the only scalar in this response besides the header.
			/// </summary>
			public int remainCallFriendCount;

			public Response() {}
			/// <summary>
			/// This constructor assigns every field directly and has no Set counterpart, so an
			/// instance cannot be refilled in one call.
			/// </summary>
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.PlayerCharacter myCharacter, Data.EquippedSkill[] selectedActiveSkills, Data.EquippedSkill[] selectedSequenceSkills, Data.EnchantEffect[] equippedEffects, Data.EquipmentItem[] itemInventory, Data.AvatarItem[] avatarItems, Data.Skill[] skills, Data.GuardianStone[] guardianStones, Data.Servant[] servants, Data.RuneStone[] runestones, Data.Ticket[] tickets, Data.Material[] materials, Data.ServantPiece[] servantPieces, Data.ServantExperienceItem[] servantExperienceItems, Data.ConsumeItem[] itemConsumes, Data.EnchantScroll[] enchantScrolls, Data.Achievement[] achievements, Data.Mission[] missions, Data.Story[] stories, Data.Tutorial[] tutorials, int remainCallFriendCount )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.myCharacter = myCharacter;
				this.selectedActiveSkills = selectedActiveSkills;
				this.selectedSequenceSkills = selectedSequenceSkills;
				this.equippedEffects = equippedEffects;
				this.itemInventory = itemInventory;
				this.avatarItems = avatarItems;
				this.skills = skills;
				this.guardianStones = guardianStones;
				this.servants = servants;
				this.runestones = runestones;
				this.tickets = tickets;
				this.materials = materials;
				this.servantPieces = servantPieces;
				this.servantExperienceItems = servantExperienceItems;
				this.itemConsumes = itemConsumes;
				this.enchantScrolls = enchantScrolls;
				this.achievements = achievements;
				this.missions = missions;
				this.stories = stories;
				this.tutorials = tutorials;

				this.remainCallFriendCount = remainCallFriendCount;
			}
		}
	}

	public static class SellItemEquipment
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.SellItemEquipment;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// A batch of equipment item ids to sell. The response returns an id array of the same
			/// type beside the income.
			/// </summary>
			public ulong[] sellItems;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, ulong[] sellItems )
			: base( authenticationNumber, characterId )
			{
				this.sellItems = sellItems;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public ulong[] sellItems;
			/// <summary>
			/// The total income is a 32-bit int, so a very large total would need a wider type.
			/// </summary>
			public int income;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong[] sellItems, int income )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.sellItems = sellItems;
				this.income = income;
			}

		}
	}

	/// <summary>
	/// Sells a single Data.Worth, which the response returns beside the income instead of an id
	/// list.
	/// </summary>
	public static class SellItemWorth
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.SellItemWorth;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public Data.Worth sellItem;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, Data.Worth sellItem )
			: base( authenticationNumber, characterId )
			{
				this.sellItem = sellItem;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Data.Worth sellItem;
			public int income;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Data.Worth sellItem, int income )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.sellItem = sellItem;
				this.income = income;
			}
		}
	}

	/// <summary>
	/// This has the same field layout as StageResultNormal; only the protocol code differs.
	/// </summary>
	public static class StageResultElite
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.StageResultElite;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int stageCode;
			/// <summary>
			/// Sent back with the stage code so the result can be matched to a stage session.
			/// </summary>
			public ulong stageAuthNumber;
			/// <summary>
			/// Holds the Define.Stage.eResult number narrowed to sbyte, and the response reports
			/// its own resultType from the same enum.
			/// </summary>
			public sbyte stageResult;
			/// <summary>
			/// Elapsed play time in whole seconds, as an int.
			/// </summary>
			public int playSeconds;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int stageCode, ulong stageAuthNumber, Define.Stage.eResult stageResult, int playSeconds )
			: base( authenticationNumber, characterId )
			{
				this.stageCode = stageCode;
				this.stageAuthNumber = stageAuthNumber;
				this.stageResult = (sbyte)stageResult;
				this.playSeconds = playSeconds;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Stored as sbyte, so the reading side casts it back to Define.Stage.eResult.
			/// </summary>
			public sbyte resultType;
			public sbyte clearGrade;

			/// <summary>
			/// Experience is a long, unlike the int counters in this message.
			/// </summary>
			public long experience;

			public Data.EquipmentItem[] rewardEquipments;
			public Data.Worth[] rewardWorthes;

			/// <summary>
			/// The admission value is paired with admissionRechargeDateTime, the time it recharges.
			/// </summary>
			public int admission;
			public DateTime admissionRechargeDateTime;

			/// <summary>
			/// The act number is narrowed to sbyte, while actRepeatCount beside it is a full int.
			/// </summary>
			public sbyte actNumber;

			public int actRepeatCount;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Define.Stage.eResult resultType, sbyte clearGrade, long experience, Data.EquipmentItem[] rewardEquipments, Data.Worth[] rewardWorthes, int admission, DateTime admissionRechargeDateTime, sbyte actNumber, int actRepeatCount )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.resultType = (sbyte)resultType;
				this.clearGrade = clearGrade;
				this.experience = experience;
				this.rewardEquipments = rewardEquipments;
				this.rewardWorthes = rewardWorthes;
				this.admission = admission;
				this.admissionRechargeDateTime = admissionRechargeDateTime;
				this.actNumber = actNumber;
				this.actRepeatCount = actRepeatCount;
			}
		}
	}

	/// <summary>
	/// The same shape as StageResultElite, so a field change here usually needs the same change
	/// there.
	/// </summary>
	public static class StageResultNormal
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.StageResultNormal;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int stageCode;
			public ulong stageAuthNumber;
			/// <summary>
			/// This is the eResult number narrowed to one byte, written by the constructor below.
			/// </summary>
			public sbyte stageResult;
			public int playSeconds;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int stageCode, ulong stageAuthNumber, Define.Stage.eResult stageResult, int playSeconds )
			: base( authenticationNumber, characterId )
			{
				this.stageCode = stageCode;
				this.stageAuthNumber = stageAuthNumber;
				this.stageResult = (sbyte)stageResult;
				this.playSeconds = playSeconds;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public sbyte resultType;
			public sbyte clearGrade;

			public long experience;

			public Data.EquipmentItem[] rewardEquipments;
			public Data.Worth[] rewardWorthes;

			public int admission;
			public DateTime admissionRechargeDateTime;

			public sbyte actNumber;

			public int actRepeatCount;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Define.Stage.eResult resultType, sbyte clearGrade, long experience, Data.EquipmentItem[] rewardEquipments, Data.Worth[] rewardWorthes, int admission, DateTime admissionRechargeDateTime, sbyte actNumber, int actRepeatCount )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.resultType = (sbyte)resultType;
				this.clearGrade = clearGrade;
				this.experience = experience;
				this.rewardEquipments = rewardEquipments;
				this.rewardWorthes = rewardWorthes;
				this.admission = admission;
				this.admissionRechargeDateTime = admissionRechargeDateTime;
				this.actNumber = actNumber;
				this.actRepeatCount = actRepeatCount;
			}
		}
	}

	/// <summary>
	/// Names the stage by grade rather than by stage code, and reports progress as a cleared wave
	/// level with its own 32-bit wave auth number. The response has no act fields.
	/// </summary>
	public static class StageResultRift
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.StageResultRift;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int stageGrade;
			/// <summary>
			/// Holds the ePartyPlayMode number narrowed to sbyte.
			/// </summary>
			public sbyte partyPlayMode;

			public ulong stageAuthNumber;

			public int clearedWaveLevel;
			public uint waveAuthNumber;

			public int playSeconds;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int stageGrade, ePartyPlayMode partyPlayMode, ulong stageAuthNumber, int clearedWaveLevel, uint waveAuthNumber, int playSeconds )
			: base( authenticationNumber, characterId )
			{
				this.stageGrade = stageGrade;
				this.partyPlayMode = (sbyte)partyPlayMode;

				this.stageAuthNumber = stageAuthNumber;

				this.clearedWaveLevel = clearedWaveLevel;
				this.waveAuthNumber = waveAuthNumber;

				this.playSeconds = playSeconds;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public sbyte resultType;
			/// <summary>
			/// The response field is clearWaveLevel, while the request field is clearedWaveLevel;
			/// they are two separate fields.
			/// </summary>
			public int clearWaveLevel;
			public sbyte clearGrade;

			public long experience;

			public Data.EquipmentItem[] rewardEquipments;
			public Data.Worth[] rewardWorthes;

			public int admission;
			public DateTime admissionRechargeDateTime;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Define.Stage.eResult resultType, int clearWaveLevel, sbyte clearGrade, long experience, Data.EquipmentItem[] rewardEquipments, Data.Worth[] rewardWorthes, int admission, DateTime admissionRechargeDateTime )
			: base( playerNotice, playerCharacterNotice, nowTime )
			{
				this.resultType = (sbyte)resultType;
				this.clearWaveLevel = clearWaveLevel;
				this.clearGrade = clearGrade;

				this.experience = experience;

				this.rewardEquipments = rewardEquipments;
				this.rewardWorthes = rewardWorthes;

				this.admission = admission;
				this.admissionRechargeDateTime = admissionRechargeDateTime;
			}
		}
	}

	/// <summary>
	/// Adds partyPlayMode to the request and rewardGuardianStones to the response. Both message
	/// types build through Set rather than through a base initializer.
	/// </summary>
	public static class StageResultTranscendence
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.StageResultTranscendence;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int stageCode;
			public sbyte partyPlayMode;

			public ulong stageAuthNumber;

			public sbyte stageResult;

			public int playSeconds;

			public Request() {}
			public Request( ulong authenticationNumber, ulong characterId, int stageCode, ePartyPlayMode partyPlayMode, ulong stageAuthNumber, Define.Stage.eResult stageResult, int playSeconds )
			{
				// There is no base initializer, so the base parameterless constructor runs and Set
				// then fills the header through the base two-argument Set.
				Set( authenticationNumber, characterId, stageCode, partyPlayMode, stageAuthNumber, stageResult, playSeconds );
			}

			public void Set( ulong authenticationNumber, ulong characterId, int stageCode, ePartyPlayMode partyPlayMode, ulong stageAuthNumber, Define.Stage.eResult stageResult, int playSeconds )
			{
				// This two-argument call resolves to the base Set; the local overload takes seven
				// arguments.
				Set( authenticationNumber, characterId );

				this.stageCode = stageCode;
				this.partyPlayMode = (sbyte)partyPlayMode;

				this.stageAuthNumber = stageAuthNumber;

				this.stageResult = (sbyte)stageResult;

				this.playSeconds = playSeconds;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public sbyte resultType;
			public sbyte clearGrade;

			public long experience;

			public Data.EquipmentItem[] rewardEquipments;
			public Data.Worth[] rewardWorthes;

			/// <summary>
			/// The guardian stone rewards are kept apart from the equipment and worth rewards, and
			/// only this stage type has them.
			/// </summary>
			public Data.GuardianStone[] rewardGuardianStones;

			public int admission;
			public DateTime admissionRechargeDateTime;

			public Response() {}
			public Response( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Define.Stage.eResult resultType, sbyte clearGrade, long experience, Data.EquipmentItem[] rewardEquipments, Data.Worth[] rewardWorthes, Data.GuardianStone[] rewardGuardianStones, int admission, DateTime admissionRechargeDateTime )
			{
				// Relies on the implicit base constructor; Set assigns the header and then every
				// payload field.
				Set( playerNotice, playerCharacterNotice, nowTime, resultType, clearGrade, experience, rewardEquipments, rewardWorthes, rewardGuardianStones, admission, admissionRechargeDateTime );
			}

			public void Set( uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Define.Stage.eResult resultType, sbyte clearGrade, long experience, Data.EquipmentItem[] rewardEquipments, Data.Worth[] rewardWorthes, Data.GuardianStone[] rewardGuardianStones, int admission, DateTime admissionRechargeDateTime )
			{
				// The base three-argument Set runs before the payload, so refilling an instance
				// replaces both the header and the rewards.
				Set( playerNotice, playerCharacterNotice, nowTime );

				this.resultType = (sbyte)resultType;
				this.clearGrade = clearGrade;

				this.experience = experience;

				this.rewardEquipments = rewardEquipments;
				this.rewardWorthes = rewardWorthes;

				this.rewardGuardianStones = rewardGuardianStones;

				this.admission = admission;
				this.admissionRechargeDateTime = admissionRechargeDateTime;
			}
		}
	}
}
