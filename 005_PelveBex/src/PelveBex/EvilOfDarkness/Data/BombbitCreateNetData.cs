namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 폭탄이 몬스터 생성과 설치 정보 네트화 ]
	/// </summary>
	[System.Serializable]
	public sealed class BombbitCreateNetData
	{
		// 폭탄 나를 설치하려는 놈의 위치;//
		public int m_nPosX;
		/// <summary>
		/// Integer coordinates, same as other packets.
		/// </summary>
		public int m_nPosY;
		public int m_nPosZ;

		// 폭탄 주인의 키값(고유 키값)
		public int m_nOwnerKey = -1;
		// 폭탄의 고유 키값
		public int m_nBombbitKey = -1;

		// 프리팹의 이름
		public string m_strPrefab = string.Empty;

		// 폭발 이펙트 이름;//
		public string m_strBombEffectName;

		// 폭발 데미지 거리;//
		public float m_fBombDamageRange;
	}
}
