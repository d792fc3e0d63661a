namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 옵션 핸들러에게 몬스터 옵션 날림 ] 회복 물약
	/// </summary>
	[System.Serializable]
	public sealed class OptionCreateNetData
	{
		#region public - variables
		
		// 기본 옵션 enum 값;//
		public int m_nBaseOption;

		// 수치;//
		public float m_fValue;

		// 지속 시간
		public float m_fDuration = 0.1f;

		// 몹 키값;//
		public int m_nEntityKey = -1;
		#endregion // public - variables
	}
}
