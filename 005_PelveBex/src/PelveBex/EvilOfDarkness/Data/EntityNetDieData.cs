namespace PelveBex.EvilOfDarkness.Data
{
	using System;

	/// <summary>
	/// [ 몬스터 사망시 ]
	/// </summary>
	[Serializable]
	public sealed class EntityNetDieData
	{
		#region public - variables

		// 죽은 몬스터의 키값;//
		public int		m_nDieEntityKey;
		// 죽인 놈의 키값;//
		public int		m_nAttackerEntityKey;

		// 몬스터 위치 값.. CopyInfo;//
		public int		m_nMonsterPosX;
		/// <summary>
		/// Position and the left and right points are all sent as ints.
		/// </summary>
		public int		m_nMonsterPosY;
		public int		m_nMonsterPosZ;
		public int		m_nRightX;
		public int		m_nRightY;
		public int		m_nRightZ;
		public int		m_nLeftX;
		public int		m_nLeftY;
		public int		m_nLeftZ;

		// 몬스터의 몸의 반높이;//
		public int		m_nMonsterHalfHeight;

		// 멀티플레이 유무;//
		public bool		m_bMultyPlayer;

		// 어그로 게이지;//
		public float	m_fMonsterGage;
		#endregion // public - variables
	}
}
