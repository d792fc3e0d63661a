using System.Net.Sockets;

namespace EodNet
{
    /// <summary>
    /// 　state object for receiving data.
    /// </summary>
    public class StateObject
    {
        /// <summary>
        /// Static, and read only when a StateObject is constructed. Changing it resizes buffers for
        /// new instances only; existing ones keep their length.
        /// </summary>
        public static int max_packet_size = 20480;
        // client  socket.
        public Socket workSocket = null;
        // receive buffer.
        public byte[] buffer = new byte[max_packet_size];
    }
}
