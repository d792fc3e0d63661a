namespace PelveBex.EvilOfDarkness.Data
{
	using System;

    /// <summary>
    /// [ 이동 동기화 용 ]
    /// </summary>
    [Serializable]
	public sealed class EntityActMoveNetData
	{
		#region public - variables
		// 현재 객체 키값
		public int		m_nEntityKey;
		// 위치좌표
		public int		m_PosX;
		/// <summary>
		/// Position is sent as ints, same as other net packets.
		/// </summary>
		public int		m_PosY;
		public int		m_PosZ;
		// 방향 회전;//
		public int		m_nDirect;
		/// <summary>
		/// Speeds are sent as ints, so any fractional part must be scaled before sending.
		/// </summary>
		public int		m_nMoveSpeed;
		public int		m_nMoveSpeedRatio;
		public int		m_nAttackSpeedRatio;
		// 액션코드값(이동, 공격, 대기)
		public int		m_nActionCode;
		// 패킷 전송 인덱스;//
		public int		m_nPacktetIndex;
		// 추적형 폭탄;//
		public int		m_nBombbitEntityKey = -1;
		#endregion // public - variables
	}
}
