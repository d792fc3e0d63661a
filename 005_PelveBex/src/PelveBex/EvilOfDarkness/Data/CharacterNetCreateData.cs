namespace PelveBex.EvilOfDarkness.Data
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// [ 캐릭터 생성 데이터 ] : 수호자 차원의 섬에서 성소를 거치지 않고 바로 생성시 사용
	/// </summary>
	[Serializable]
	public sealed class CharacterNetCreateData
	{
		#region public - variables

		/// <summary>
		/// 파티장 (true : 파티장, false : 일반 멤버)
		/// </summary>
		public bool		m_bPartyMaster = false;

		/// <summary>
		/// 서버 entity key
		/// </summary>
		public int		m_nEntityKey;

		/// <summary>
		/// 캐릭터 코드
		/// CharacterInfo.TableData.characterCode;
		/// </summary>		
		public int		CharacterGeneralTypeCode;

		/// <summary>
		/// 좌표 값
		/// </summary>
		public int		m_PosX;
		/// <summary>
		/// Coordinates and rotation travel as ints; any scaling to and from Unity floats is done by
		/// the sender and receiver.
		/// </summary>
		public int		m_PosY;
		public int		m_PosZ;
		public int		m_RotateX;
		public int		m_RotateY;
		public int		m_RotateZ;

		/// <summary>
		/// 닉네임
		/// </summary>		
		public string	strName = string.Empty;
		/// <summary>
		/// Title defaults to empty so a character without one sends a blank string instead of null.
		/// </summary>
		public string	strTitle = string.Empty;

		/// <summary>
		/// 레벨
		/// </summary>		
		public int		m_nLevel = 1;

		/// <summary>
		/// 수호자 생성 그레이드 레벨
		/// </summary>
		public int		m_nGuardianLevel;

		/// <summary>
		/// 길드 칭호 색깔
		/// </summary>
		public int		m_nTitleColor;

		/// <summary>
		/// 아바타 장착 슬롯
		/// </summary>		
		public List<CharacterDataInfo>		AvatarRack = new List<CharacterDataInfo>();

		/// <summary>
		/// 아이템 장착 슬롯
		/// </summary>		
		public List<CharacterDataInfo>		ItemRack = new List<CharacterDataInfo>();

		/// <summary>
		/// 액티브 스킬 장비 슬롯
		/// </summary>		
		public List<SkillInfo>		ActiveSkillRack = new List<SkillInfo>();

		#endregion // public - variables
	}
}
