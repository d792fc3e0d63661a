/*
 * Pairs a socket with a receive buffer sized by rank_max_packet_size when each object is created.
 */
namespace EodNet
{
    public class RankStateObject
    {
        /// <summary>
        /// Changing this affects only objects created afterwards; existing objects keep their
        /// original array.
        /// </summary>
        public static int rank_max_packet_size = 100000;
        public System.Net.Sockets.Socket rankWorkSocket = null;
        public byte[] rankBuffer = new byte[RankStateObject.rank_max_packet_size];
    }
}
