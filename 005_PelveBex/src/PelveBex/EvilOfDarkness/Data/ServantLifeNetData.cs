namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 소환몹 체력 변함 ]
	/// </summary>
	[System.Serializable]
	public sealed class ServantLifeNetData
	{
		// 주인 key값;//
		public int   m_nOwnerEntityKey = -1;
		
		// 소환몹;//
		public int   m_nServantIndex = -1;
		
		// 체력;//
		public float m_fLife = -1f;
	}
}
