namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 소비 아이템
	/// </summary>
	public sealed class ConsumeItem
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
		public ConsumeItem()
			: this(null)
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worth">가치</param>
		public ConsumeItem(Worth worth)
		{
			// The instance keeps the passed reference rather than a copy, so later changes to that
			// Worth show through here. Null is allowed and is what the default constructor passes.
			this.worth = worth;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worthCode">가치 코드</param>
		/// <param name="amount">수량</param>
		public ConsumeItem(int worthCode, int amount)
		{
			// A fresh instance has no Worth yet, so this branch always runs and builds a new Worth
			// from the code and amount.
			if (this.worth == null)
			{
				this.worth = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth(worthCode, amount);
			}
		}

		#endregion
	} // class ConsumeItem
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
