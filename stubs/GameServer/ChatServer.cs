// Stands in for the game's servers: the chat server (socket).
namespace GameServer
{
    public sealed class ChatServer
    {
        readonly int port;
        public ChatServer(int port) { this.port = port; }
        public void Start() { }
    }
}
