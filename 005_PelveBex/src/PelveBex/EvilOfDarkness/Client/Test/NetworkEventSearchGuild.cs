/*
 * Searches for a guild by name for one character from the client test harness and keeps the guild
 * the server returns. The constructor stores the index, key and transfer condition, calls Clear
 * and fetches the search-guild handler. SetupTransfer gives that handler this object's OnTransfer
 * and OnComplete. Transfer copies authenticationNumber, characterID and name into the request. On
 * success, Complete saves response.findGuild for ReceivedGuild and then formats a success text.
 */
using System.Text;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild;

namespace PelveBex.EvilOfDarkness.Client.Test

{
	public sealed class NetworkEventSearchGuild : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		/// <summary>
		/// Guild name to search for, copied into request.name when Transfer runs.
		/// </summary>
		public string name;
		/// <summary>
		/// Holds response.findGuild, which may be null. Complete leaves it unchanged when the
		/// result is nonzero or the response is null.
		/// </summary>
		private Guild receivedGuild;
		
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor with -1, string.Empty or
		/// null for the arguments it omits.
		/// </summary>
		public NetworkEventSearchGuild(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventSearchGuild(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		
		public NetworkEventSearchGuild(IEodTestBase testObject, int index, string key, NetworkEvent<Request,Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			
			this.Clear();
			
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SearchGuildEvent>(eProtocolCode.REQ_SEARCH_GUILD);
		}
		
		//===============================================
		public Guild ReceivedGuild
		{
			get { return this.receivedGuild; }
		}
		
		protected override void SetupTransfer()
		{
			// Repeats the constructor's lookup when that lookup returned null. A handler of
			// another type still makes the as-cast below null, and the callback assignment then
			// throws.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SearchGuildEvent>(eProtocolCode.REQ_SEARCH_GUILD);
			}

			var eventHandler = this.networkEventhandler as SearchGuildEvent;

			eventHandler.OnTransfer = this.OnTransfer;
			eventHandler.OnComplete = this.OnComplete;
		}
		
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.name = this.name;
		}
		
		protected override void Complete(int result, Response response)
		{
			// A nonzero result goes to Error and leaves receivedGuild at its previous value.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}
			
			if (response == null)
				return;
			
			this.receivedGuild = response.findGuild;
			
			StringBuilder builder = new StringBuilder();
			
			builder.AppendLine("[ Response ] : Success");
			
			builder.AppendLine("********** 길드 검색 **********");

					// Only a non-null guild is formatted. For example, guildId 12, name Alpha and
					// markCode 3 give "[Guild ID] : 12 [Guild Name] : Alpha [Guild Mark] : 3".
					if (this.receivedGuild != null)
					{
						string str = string.Format("[Guild ID] : {0} [Guild Name] : {1} [Guild Mark] : {2}", this.receivedGuild.guildId, this.receivedGuild.name, this.receivedGuild.markCode);
						builder.AppendLine(str);
					}
		}
		
		protected override void Error(int result, Response response)
		{
			switch (result)
			{

				default:
				{
					
				}
					break;
			}
		}
	}
}
