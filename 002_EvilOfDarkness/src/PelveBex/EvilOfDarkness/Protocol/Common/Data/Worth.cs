namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 가치
	/// </summary>
	public sealed class Worth
	{
		#region Field

		/// <summary>
		/// 가치 코드
		/// </summary>
		public int worthCode;

		/// <summary>
		/// 수량
		/// </summary>
		public int amount;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public Worth()
			: this(0,0)
		{

		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worthCode">가치 코드</param>
		/// <param name="amount">수량</param>
		public Worth(int worthCode , int amount)
		{
			// Code and amount are stored unchecked. Zero and negative amounts are kept, and the
			// default constructor yields code 0 with amount 0.
			this.worthCode = worthCode;
			this.amount = amount;
		}

		#endregion
	} // class Worth
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
