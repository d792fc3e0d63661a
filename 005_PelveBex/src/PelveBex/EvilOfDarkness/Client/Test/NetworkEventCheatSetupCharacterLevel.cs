/*
 * Sends the cheat request that forces a character's level and adds experience. The constructor
 * overloads all end in the four-argument form, which stores index and key, runs Clear and fetches
 * this cheat's protocol handler. SetupTransfer fetches it again if it is null and binds OnTransfer
 * and OnComplete to it. Transfer copies the fields into the request, and Complete reads the
 * resulting character and guardian levels and experience.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel;
using PelveBex.EvilOfDarkness.Client.Test;
using System.Text;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/**
		- 치트(Cheat) : 캐릭터 레벨 조정
	 */
	public sealed class NetworkEventCheatSetupCharacterLevel : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		/// <summary>
		/// Sent as a short, so values outside the short range wrap: 70000 becomes 4464.
		/// </summary>
		public int forceSetupCharacterLevel = 1;
		public int forceAddCharacterExperience;

		/// <summary>
		/// Overloads that omit index pass -1, and those that omit key pass string.Empty.
		/// </summary>
		public NetworkEventCheatSetupCharacterLevel( IEodTestBase testObject ) : this( testObject, -1, string.Empty ) { }
		public NetworkEventCheatSetupCharacterLevel( IEodTestBase testObject, int index ) : this( testObject, index, string.Empty ) { }
		public NetworkEventCheatSetupCharacterLevel( IEodTestBase testObject, string key ) : this( testObject, -1, key ) { }

		public NetworkEventCheatSetupCharacterLevel( IEodTestBase testObject, int index, string key ) : base( testObject )
		{
			this.index = index;
			this.key = key;
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupCharacterLevelEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_CHARACTER_LEVEL );
		}

		protected override void SetupTransfer()
		{
			if ( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupCharacterLevelEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_CHARACTER_LEVEL );
			// The handler for this code must be a CheatSetupCharacterLevelEvent, or the as-cast
			// yields null.
			CheatSetupCharacterLevelEvent e = networkEventhandler as CheatSetupCharacterLevelEvent;
			e.OnTransfer = OnTransfer;
			e.OnComplete = OnComplete;
		}
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = characterID;
			request.characterLevel = (short)forceSetupCharacterLevel;
			request.addCharacterExperience = forceAddCharacterExperience;
		}

		/// <summary>
		/// A nonzero result goes to Error; a null response returns without reading anything.
		/// </summary>
		protected override void Complete(int result, Response response)
		{
			if ( result != 0 )
			{
				Error( result, response );
				return;
			}
			if ( response == null )
				return;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );

			sb.AppendLine( "********** 캐릭터 레벨 조정 **********" );
			sb.AppendLine( "[대상 캐릭터 ID] : " + characterID );
			// The response also carries the guardian level and experience, which are read below.
			sb.AppendLine( "[캐릭터 레벨] : " + response.characterLevel );
			sb.AppendLine( "[캐릭터 경험치] : " + response.characterExperience );
			sb.AppendLine( "[수호자 레벨] : " + response.guardianLevel );
			sb.AppendLine( "[수호자 경험치] : " + response.guardianExperience );
	    }

		protected override void Error(int result, Response protocol)
		{
			switch (result)
			{
				
			}
		}
	}
}
