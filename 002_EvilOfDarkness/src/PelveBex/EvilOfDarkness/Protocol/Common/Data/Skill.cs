using System;
using ProtoBuf;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 스킬
	/// </summary>
	[ProtoContract()]
    public class Skill
	{
		#region Field

		/// <summary>
		/// 스킬 코드
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
        public int skillCode;

		/// <summary>
		/// 레벨
		/// </summary>
		[ProtoMember(2, IsRequired = true)]
        public int level;

        /// <summary>
        /// 장착 라인
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        [Obsolete("This member is obsoleted. Use ActiveSkill.skillLane instead.")]
        public sbyte skillLane;

        /// <summary>
        /// 장착 슬롯 인덱스 (-1이면 미장착)
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        [Obsolete("This member is obsoleted. Use ActiveSkill.slotIndex instead.")]
        public sbyte slotIndex = -1;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
        public Skill()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="skillCode">스킬 코드</param>
		/// <param name="level">레벨</param>
        /// <param name="skillLane">장착 라인</param>
        /// <param name="slotIndex">장착 슬롯 인덱스 (-1이면 미장착)</param>
        [Obsolete("This member is obsoleted. Use Another Constructor instead.")]
        public Skill(int skillCode, int level, eSkillLane skillLane = eSkillLane.None, sbyte slotIndex = -1)
		{
			// skillLane and slotIndex are obsolete, but they still carry protobuf tags 3 and 4.
			// Their tag numbers must not be reused while older peers may still send them.
			this.skillCode = skillCode;
			this.level = level;
            // The lane enum is narrowed to sbyte for the wire field. eSkillLane.None is the
            // default when no lane is given.
            this.skillLane = (sbyte)skillLane;
            // The default of -1 means not equipped, the same as the field initializer.
            this.slotIndex = slotIndex;
		}

		#endregion
	} // class Skill
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
