/*
 * Runs the player-data request for a test client and keeps the reply's account record and
 * characters. The constructor stores the index, key and condition and looks up the player-data
 * handler by protocol code. SetupTransfer points the handler's callbacks at this object. Transfer
 * sends only the base class's authentication number. Complete logs the account fields, stores the
 * player, and files each returned character into a four-slot array by its class.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventGetPlayerData : NetworkEvent<Request, Response>
	{
		#region Public members
		#endregion

		#region Private(internal) members class
		Player player;
		/// <summary>
		/// There are four fixed slots, indexed by characterClass, so a class value outside 0 to 3
		/// throws IndexOutOfRangeException in Complete. The slots are not cleared between
		/// responses, so a class that is missing from a later reply keeps the character from an
		/// earlier one.
		/// </summary>
		PlayerCharacter[] playerCharacters = new PlayerCharacter[ 4 ];
		#endregion

		#region Initialize
		/// <summary>
		/// Shorter overloads forward to the four-argument one, using -1, string.Empty and null for
		/// the arguments they leave out.
		/// </summary>
		public NetworkEventGetPlayerData( IEodTestBase testObject )										: this( testObject, -1, string.Empty, null ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, int index )									: this( testObject, index, string.Empty, null ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, string key )									: this( testObject, -1, key, null ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, ConditionCallback transferCondition )		: this( testObject, -1, string.Empty, transferCondition ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, int index, string key )						: this( testObject, index, key, null ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, int index, ConditionCallback transferCondition ): this( testObject, index, string.Empty, transferCondition ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, string key, ConditionCallback transferCondition ): this( testObject, -1, key, transferCondition ) { }
		public NetworkEventGetPlayerData( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition ) : base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;


			Clear();


			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetPlayerDataEvent>( Protocol.Common.Define.eProtocolCode.ProtocolGame_GetPlayerData );
		}

		public Player Player { get { return player; } }
		public PlayerCharacter[] PlayerCharacters { get { return playerCharacters; } }
		#endregion

		#region Inherited methods
		protected override void SetupTransfer()
		{
			// Looks the handler up again if the constructor's lookup returned null.
			if( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetPlayerDataEvent>( Protocol.Common.Define.eProtocolCode.ProtocolGame_GetPlayerData );

			// The handler must be a GetPlayerDataEvent, because a failed as-cast gives null and
			// the callback assignments below throw.
			GetPlayerDataEvent gev = networkEventhandler as GetPlayerDataEvent;
			gev.OnTransfer = OnTransfer;
			gev.OnComplete = OnComplete;
		}
		protected override void Transfer( Request request )
		{
			// Unlike the inventory and guild requests, this request sets no character ID.
			request.authenticationNumber = authenticationNumber;
		}		
		protected override void Complete( int result, Response response )
		{
			// A nonzero result is passed to Error, and Player and PlayerCharacters are left
			// unchanged.
			if( result != 0 )
			{
				Error( result, response );
				return;
			}
			// A null response returns without logging anything and without touching the stored
			// player or characters.
			if( response == null )
				return;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[ Response ] : Success");
            sb.AppendLine("********** 플레이어 데이터 수신 **********");
            sb.AppendLine("계정 식별 번호 : " + response.player.userId);
            sb.AppendLine("계정 별명 : " + response.player.nickname);
            sb.AppendLine("VIP 레벨 : " + response.player.vipLevel);
            sb.AppendLine("VIP 포인트 : " + response.player.vipPoint);
            sb.AppendLine("통지 상태 : " + response.player.noticeState);
            sb.AppendLine("마지막으로 플레이한 캐릭터 : " + response.player.lastPlayedCharacter);
            sb.AppendLine("과금 화폐 : " + response.player.moneyGameCash);

            sb.AppendLine("수호자 레벨 : " + response.player.guardianLevel);
            sb.AppendLine("수호자 경험치 : " + response.player.guardianExperience);
            sb.AppendLine("수호석 강화 포인트 : " + response.player.guardianStoneEnhancePoint);

            player = response.player;

            if (response.playerCharacters != null)
            {
                sb.AppendLine("캐릭터 목록 : " + response.playerCharacters.Length + " 명");
                foreach (PlayerCharacter cData in response.playerCharacters)
                {
                    // Two characters of the same class share one slot, and the later one wins. For
                    // example, classes {2, 0, 2} fill slot 0 with the second entry and slot 2 with
                    // the third.
                    playerCharacters[cData.basicInfo.characterClass] = cData;
                    sb.Remove(0, sb.Length);
                    sb.AppendLine("캐릭터 ID : " + cData.basicInfo.characterId);
                    sb.AppendLine("캐릭터 직업 : " + cData.basicInfo.characterClass);
                    sb.AppendLine("캐릭터 레벨 : " + cData.basicInfo.level);
                    sb.AppendLine("캐릭터 길드 : " + cData.basicInfo.guild);
                }
            }

            Log(sb.ToString());
		}
		#endregion
	}
}
