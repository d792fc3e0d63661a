namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 몬스터 정보]
	/// </summary>
	[System.Serializable]
	public sealed class MonsterActiveStateNetData
	{
		// 몬스터 위치 값
		public int m_nPosX;
		/// <summary>
		/// Ints, as in the other position packets.
		/// </summary>
		public int m_nPosY;
		public int m_nPosZ;
		// 몬스터 키값;//
		public int m_nEntityKey = -1;
		// 몬스터 움직임 상태;//
		public int m_nState = -1;
	}
}
