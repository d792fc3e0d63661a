/*
 * Provides a logout step that fits the same NetworkEvent sequence as the protocol events but sends
 * no request. FakeProtocolLogout supplies empty Request and Response types only to fill
 * NetworkEvent's type parameters. NetworkEventLogout calls EodNetworkManager's Logout from
 * SetupTransfer and leaves Transfer and Complete empty.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
    // Client only, This response doesnt exist on the server.
    public static class FakeProtocolLogout
    {
        public sealed class Request
        {
            public Request() { }
        }
    
        public sealed class Response
        {
            public Response() { }
        }
    }

    // Custom class to emulate network event.
    public sealed class NetworkEventLogout : NetworkEvent<FakeProtocolLogout.Request, FakeProtocolLogout.Response>
    {
		/// <summary>
		/// The shorter overloads forward to the four-argument constructor with -1, string.Empty and
		/// null for whatever is left out.
		/// </summary>
		public NetworkEventLogout(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventLogout(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventLogout(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventLogout(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventLogout(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventLogout(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventLogout(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventLogout(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Unlike the protocol events, no handler is looked up, because logout goes straight to
			// the network manager.
			Clear();
		}

		protected override void SetupTransfer()
		{
			// The whole logout happens here, so no request is built and no response arrives for
			// Transfer or Complete to process.
			EodNetworkManager.Get.Logout();
		}
        
        protected override void Transfer(FakeProtocolLogout.Request request) {}

		protected override void Complete(int result, FakeProtocolLogout.Response response) {}
    }
}
