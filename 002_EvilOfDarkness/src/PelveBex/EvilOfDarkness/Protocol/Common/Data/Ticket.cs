namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 티켓
	/// </summary>
	public sealed class Ticket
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
		public Ticket()
			: this(null)
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worth">가치</param>
		public Ticket(Worth worth)
		{
			// The reference is stored as passed. Null, from the default constructor, leaves the
			// ticket without a value.
			this.worth = worth;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worthCode">가치 코드</param>
		/// <param name="amount">수량</param>
		public Ticket(int worthCode, int amount)
		{
			// During construction worth is still null, so a new Worth is always created from the
			// given code and amount.
			if (this.worth == null)
			{
				this.worth = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth(worthCode , amount);
			}
		}

		#endregion
	} // class Ticket
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
