namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ trigger state 저장 :: 지옥문 종료 클러어 후 다시 진입 시 그룹 지워줌 ]
	/// </summary>
	[System.Serializable]
	public sealed class RemoveMonsterGroupIndexNetData
	{
		#region public - variables

		/// <summary>
		/// trigger에 의해 몬스터가 제거 됨
		/// 지옥문 종료 클러어 후 다시 진입 하는 경우 제거 처리를 위함
		/// 트리거 상황 번호
		/// </summary>
		public int m_nTriggerIndex = -1;

		// 몬스터 제거 그룹 번호
		public int m_nRemoveMonsterGroupIndex = -1;

		#endregion // public - variables
	}
}
