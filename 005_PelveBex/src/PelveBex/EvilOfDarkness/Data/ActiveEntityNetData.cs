namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 오브젝트 정보]
	/// </summary>
	[System.Serializable]
	public sealed class ActiveEntityNetData
	{
		#region public - variables

		// 몬스터 위치 값
		public int m_nPosX;
		/// <summary>
		/// Position fields are ints, same scale as other packets.
		/// </summary>
		public int m_nPosY;
		public int m_nPosZ;

		// 몬스터 키값;//
		public int m_nEntityKey = -1;

		#endregion // public - variables
	}
}
