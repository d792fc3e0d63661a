/*
 * Holds a destination IP endpoint together with a payload of bytes.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;

namespace EodNet
{
    public class UdpJob
    {
        public IPEndPoint mDst;
        public byte[] mData;
    }
}
