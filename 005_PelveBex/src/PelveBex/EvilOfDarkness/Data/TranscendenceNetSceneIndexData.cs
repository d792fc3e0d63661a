namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// netData : 초월 던전 서버 -> 클라 씬 이동 ( 0 - NpcTalkModal, 1 - GateStart) 
	/// 진행은 끝이나 랭킹에 등록이 안되고 일정 시간 대기 후 지옥문으로
	/// -1 : error, starttimer 끝나서 지옥문으로
	/// 0 : 챌린지 마을의 NpcTalkModal
	/// 1 : 문게이트 시작
	/// </summary>
	[System.Serializable]
	public sealed class TranscendenceNetSceneIndexData
	{
		#region public - variables

		// 마을 -> 위험지역 언락 16초
		public int m_nTriggerIndex;
		// 시간 초과로 hellgate로 이동
		public int m_nSceneIndex = -1;

		/// <summary>
		/// 마지막에 결과창 보여주기위해 
		/// -1: 선택없이 게임 종료, 0 - 실패, 1~8 - 클리어 한 단계
		/// </summary>
		public int m_nLastSelectTranscendenceStage = 1;
		#endregion // public - variables
	}
}
