namespace PelveBex.EvilOfDarkness.Data
{
	using System;

	/// <summary>
	/// [ 피격 시 damageUI 표시와 효과]
	/// </summary>
	[Serializable]
	public sealed class DamageNetUIData
	{
		/// <summary>
		/// Key of the entity that took the hit.
		/// </summary>
		public int m_nEntityKey;
		
		// 몬스터 damage;//
		public int m_nDamaged;
		
		// MaxLife;//
		public float m_fMaxLife;
		
		// Life;//
		public float m_fLife;
		
		// 크리티컬;//
		public bool m_bIsCritical;
		
		// 몹이 만들어낸 소환몹 key값;//
		public int m_nOwnerEntityKey = -1;
		
		// 소환몹 key값;//
		public int m_nServantOwnerKey = -1;
		// 소환몹 index;//
		public int m_nServantCountIndex = -1;
		
		//애너지 스킬 경우 정상색;//
		public bool m_bIsNormalColor = true;
	}
}
