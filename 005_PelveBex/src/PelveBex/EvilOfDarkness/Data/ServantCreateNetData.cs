namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 소환몹 생성 ]
	/// </summary>
	[System.Serializable]
	public sealed class ServantCreateNetData
	{
		// 소환자 위치;//
		public int m_nPosX;
		/// <summary>
		/// Summoner position as ints.
		/// </summary>
		public int m_nPosY;
		public int m_nPosZ;
		
		// 몬스터의 레벨;//
		public int m_nLevel;
		
		// 스킨 번호;//
		public int m_nForceType;
		
		// 체력;//
		public float m_fLife;
		
		// 주인;//
		public int m_nOwnerIndex = -1;
		
		// 소환몹 종류;//
		public int m_nServantCode = -1;
		
		// 소환몹 종류;//
		public int m_nEntityCode = -1;
		
		// 주인중 몇번째인지;//
		public int m_nCountIndex = -1;
	}
}
