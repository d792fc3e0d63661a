namespace PelveBex.EvilOfDarkness.Data
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public sealed class CTriggerState
	{
		// 트리거 인덱스;//
		public int m_nTriggerIndex = -1;

		/// <summary>
		/// 스테이트
		/// m_nTriggerState = (int)eTriggerState.TableValue_FireInTriggerArea; //진입 감지
		/// </summary>
		public int m_nTriggerState = -1;

		/// <summary>
		/// Not initialised here, so it is null until assigned or filled by deserialisation.
		/// </summary>
		public List<int> m_lstRemainMonsterGenGroupIndex;
	}

	/// <summary>
	/// [ trigger state 저장 :: 지옥문 종료 클러어 후 다시 진입 시 복원용 ]
	/// </summary>
	[Serializable]
	public sealed class UsedTriggerStateNetData
	{
		/// <summary>
		/// Null until assigned; readers must handle a missing list.
		/// </summary>
		public List<CTriggerState> m_lstTriggerState;
	}
}
