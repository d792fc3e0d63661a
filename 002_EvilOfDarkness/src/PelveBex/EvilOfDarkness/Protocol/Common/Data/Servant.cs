using ProtoBuf;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 용병
	/// </summary>
	[ProtoContract()]
	public sealed class Servant
	{
		#region Field

		/// <summary>
		/// 종류 코드
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public int typeCode;

		/// <summary>
		/// 등급
		/// </summary>
		[ProtoMember(2, IsRequired = true)]
		public sbyte grade;

		/// <summary>
		/// 장착 슬롯 인덱스 (-1이면 미장착)
		/// </summary>
		[ProtoMember(3, IsRequired = true)]
		public sbyte equipSlotIndex = -1;

		/// <summary>
		/// 레벨
		/// </summary>
		[ProtoMember(4, IsRequired = true)]
		public int level;

		/// <summary>
		/// 경험치
		/// </summary>
		[ProtoMember(5)]
		public long experience;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public Servant()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="typeCode">종류 코드</param>
		/// <param name="grade">등급</param>
		/// <param name="equipSlotIndex">장착 슬롯 인덱스 (-1이면 미장착)</param>
		/// <param name="experience">경험치</param>
		public Servant(int typeCode , TableEnum.eSummonGrade grade , sbyte equipSlotIndex , long experience)
		{
			// level is not among the parameters, so this constructor leaves it at its default of
			// zero.
			this.typeCode = typeCode;
			// The enum is narrowed to sbyte to match the serialized field. Enum values outside
			// -128..127 would wrap on this cast.
			this.grade = (sbyte)grade;
			// Pass -1 to mark the mercenary as not equipped, matching the field default.
			this.equipSlotIndex = equipSlotIndex;
			this.experience = experience;
		}

		#endregion
	} // class Servant
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
