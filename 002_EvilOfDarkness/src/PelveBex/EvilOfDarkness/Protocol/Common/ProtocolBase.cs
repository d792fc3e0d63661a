using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common
{
	/// <summary>
	/// 프로토콜 바탕
	/// </summary>
	public class ProtocolBase
	{
		#region Field

		/// <summary>
		/// 프로토콜 코드
		/// </summary>
		public eProtocolCode protocolCode;

		/// <summary>
		/// 현재 클라이언트 프로토콜 버전
		/// </summary>
		public short version;

		/// <summary>
		/// 실제 페이로드가 담긴 JSON
		/// </summary>
		public string content;

		/// <summary>
		/// 응답 코드
		/// 프로토콜을 사용하는 쪽에서 임의로 할당해 사용하십시오.
		/// 이를 사용하지 않을 것이라면 임의의 값을 주는 대신 -1을 디폴트 값으로 권장합니다.
		/// </summary>
		public int resultCode = -1;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public ProtocolBase()
		{
		}

		#endregion
	} // class ProtocolBase
} // namespace PelveBex.EvilOfDarkness.Protocol.Common
