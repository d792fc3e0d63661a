namespace PelveBex.EvilOfDarkness.Data
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// [ 매칭 캐릭터 데이터 ] 지옥문 개방, 수호자의 섬 입장 시 
	/// </summary>
	[Serializable]
	public sealed class CharacterMatchingData
	{
		#region public - variables

		/// <summary>
		/// 파티장 (true : 파티장, false : 일반 멤버)
		/// </summary>
		public bool m_bPartyMaster;

		/// <summary>
		///  각각의 던전마다 주어지는 인덱스
		/// </summary>
		public int m_nInstaceID;

		/// <summary>
		/// 캐릭터 코드
		/// CharacterInfo.TableData.characterCode;
		/// </summary>		
		public int CharacterGeneralTypeCode;

		/// <summary>
		/// 닉네임
		/// </summary>		
		public string strName = string.Empty;

		/// <summary>
		/// 레벨
		/// </summary>		
		public int m_nLevel = 1;

		/// <summary>
		/// 수호자 생성 그레이드 레벨
		/// </summary>
		public int m_nGuardianLevel;

		/// <summary>
		/// 아바타 장착 슬롯
		/// </summary>		
		public List<CharacterDataInfo> AvatarRack = new List<CharacterDataInfo>();

		/// <summary>
		/// 아이템 장착 슬롯
		/// </summary>		
		public List<CharacterDataInfo> ItemRack = new List<CharacterDataInfo>();

		/// <summary>
		/// 액티브 스킬 장비 슬롯
		/// </summary>		
		public List<SkillInfo> ActiveSkillRack = new List<SkillInfo>();
		#endregion // public - variables
	}
}
