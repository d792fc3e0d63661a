using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// Mail entry with one item code and amount attached. The text key selects the message body
	/// rather than carrying the text itself.
	/// </summary>
	public sealed class Post
	{
		#region Field

		/// <summary>
		/// No.
		/// </summary>
		public ulong no;

		/// <summary>
		/// 발신자 플레이어 ID
		/// </summary>
		public ulong senderId;

		/// <summary>
		/// 우편 내용 텍스트 키
		/// </summary>
		public int textKey;

		/// <summary>
		/// 아이템 코드
		/// </summary>
		public int itemCode;

		/// <summary>
		/// 수량
		/// </summary>
		public int amount;

		/// <summary>
		/// 수신 날짜 / 시간
		/// </summary>
		public DateTime receivedDatetime;

		/// <summary>
		/// 플레이어 캐시
		/// </summary>
		public PlayerCache playerCache;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public Post()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="no">No.</param>
		/// <param name="senderId">발신자 플레이어 ID</param>
		/// <param name="textKey">우편 내용 텍스트 키</param>
		/// <param name="itemCode">아이템 코드</param>
		/// <param name="amount">수량</param>
		/// <param name="receivedDatetime">수신 날짜 / 시간</param>
		/// <param name="playerCache">플레이어 캐시</param>
		public Post(ulong no , ulong senderId , int textKey , int itemCode , int amount , DateTime receivedDatetime , PlayerCache playerCache)
		{
			// Every field is assigned straight from its argument with no range or null checks.
			// Zero amounts and a null playerCache are kept as given.
			this.no = no;
			this.senderId = senderId;
			this.textKey = textKey;
			this.itemCode = itemCode;
			this.amount = amount;
			this.receivedDatetime = receivedDatetime;
			// The PlayerCache reference is shared with the caller, not copied.
			this.playerCache = playerCache;
		}

		#endregion
	} // class Post
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
