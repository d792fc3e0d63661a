namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// 데이터의 종류가 불명확하여 추후 직접 지정해서 사용
	/// </summary>
	[System.Serializable]
	public sealed class BaseNetData
	{
		#region public - variables
		// 정수 데이터 값
		public int			m_nData = -1;
		
		/// <summary>
		/// Meaning depends on the message that uses this packet.
		/// </summary>
		public bool			m_bData = false;
		
		/// <summary>
		/// Primary and secondary float slots; both start at zero.
		/// </summary>
		public float		m_fData;
		public float		m_fDataSub = 0f;

		/// <summary>
		/// Empty rather than null by default, so it serialises as a blank string.
		/// </summary>
		public string		m_strData = string.Empty;
		#endregion // public - variables
	}

	/// <summary>
	/// [ 몬스터 체력 퍼센트 설정 ]
	/// </summary>
	[System.Serializable]
	public sealed class BaseIntNetData
	{
		#region public - variables
		// 몬스터 체력
		public int m_nData = 0;

		// 몹 키값;//
		public int m_nEntityKey = -1;
		#endregion // public - variables
	}

	/// <summary>
	/// [ 몬스터 체력 퍼센트 설정 ]
	/// </summary>
	[System.Serializable]
	public sealed class BaseFloatNetData
	{
		#region public - variables
		// 몬스터 체력
		public float m_fData = 0;

		// 몹 키값;//
		public int m_nEntityKey = -1;
		#endregion // public - variables
	}

	/// <summary>
	/// [ 몬스터 Ai 그룹 변경 처리 ]
	/// </summary>
	[System.Serializable]
	public sealed class BaseStringNetData
	{
		#region public - variables
		// 몬스터 AI 그룹
		public string m_strData = string.Empty;

		// 몹 키값;//
		public int m_nEntityKey = -1;
		#endregion // public - variables
	}

	/// <summary>
	/// Carries an entity key with a user name; -1 marks no entity.
	/// </summary>
	[System.Serializable]
	public sealed class Send_EntityBaseData
	{
		#region public - variables

		// 몹 키값;//
		public int m_nEntityKey = -1;
		/// <summary>
		/// Empty by default so it is never null when sent.
		/// </summary>
		public string m_strUserName = string.Empty;
		#endregion // public - variables
	}

	/// <summary>
	/// Single float play time; zero when not set.
	/// </summary>
	[System.Serializable]
	public sealed class Send_GamePlayTime
	{
		public float m_fPlayTime;
	}
}
