using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 친구
	// </summary>
    public sealed class Friend
	{
		// <summary>
		// 친구 유저 식별자
		// </summary>
		public UInt64 friendUserId;

		// <summary>
		// 트로피를 보낸 일시
		// </summary>
		public DateTime trophySendDatatime;

		// <summary>
		// 참조 - 플레이어 캐시
		// </summary>
		public PlayerCache playerCache;

        // <summary>
        // 기본 생성자
        // </summary>
        public Friend() { }

        // <summary>
        // 생성자
        // </summary>
        public Friend(
			UInt64 friendUserId,
			DateTime trophySendDatatime,
			PlayerCache playerCache
            )
        {
            // playerCache is stored by reference, not copied, so later changes to that object show
            // through this Friend.
            this.friendUserId = friendUserId;
            this.trophySendDatatime = trophySendDatatime;
            this.playerCache = playerCache;
        }
	}
}
