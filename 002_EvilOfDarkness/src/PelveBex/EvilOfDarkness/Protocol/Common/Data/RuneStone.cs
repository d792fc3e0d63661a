namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 룬석
	/// </summary>
	public sealed class RuneStone
	{
		#region Field

		/// <summary>
		/// 가치
		/// </summary>
		public Worth worth;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public RuneStone()
			: this(null)
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worth">가치</param>
		public RuneStone(Worth worth)
		{
			// The reference is kept as given, and null is allowed. The default constructor relies
			// on this to leave worth empty.
			this.worth = worth;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worthCode">가치 코드</param>
		/// <param name="amount">수량</param>
		public RuneStone(int worthCode, int amount)
		{
			// In a constructor this field is still null, so a new Worth is always created here
			// from worthCode and amount.
			if (this.worth == null)
			{
				this.worth = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth(worthCode , amount);
			}
		}

		#endregion
	} // class RuneStone
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
