namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 용병 조각
	/// </summary>
	public class ServantPiece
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
		public ServantPiece()
			: this(null)
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worth">가치</param>
		public ServantPiece(Worth worth)
		{
			// The Worth reference is stored as given. Null, from the default constructor, means no
			// value has been set yet.
			this.worth = worth;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="worthCode">가치 코드</param>
		/// <param name="amount">수량</param>
		public ServantPiece(int worthCode, int amount)
		{
			// A fresh instance never has a worth yet, so this always builds one from the code and
			// amount.
			if (this.worth == null)
			{
				this.worth = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth(worthCode, amount);
			}
		}

		#endregion
	} // class ServantPiece
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
