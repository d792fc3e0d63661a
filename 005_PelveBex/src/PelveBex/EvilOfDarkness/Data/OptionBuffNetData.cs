/*
 * Serializable field bag for one buff effect: two int-coded enum values, an effect index and key,
 * a percent and a duration.
 */
namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// [ 몬스터 상태 처리 ]
	/// </summary>
	[System.Serializable]
	public sealed class OptionBuffNetData
	{
		#region public - variables
		/// <summary>
		/// Both enum fields are stored as plain ints and start at -1.
		/// </summary>
		public int		m_nForceTypeEnum = -1;

		public int		m_nOptionBaseEnum = -1;
		
		public int		m_nEffectIndex = 1;
		
		public string	m_strEffectKey = string.Empty;
		
		public float	m_fBuffPercent;
		
		public float	m_fEffectDuration;
		#endregion // public - variables
	}
}
