/*
 * Holds the target host and port, the three timeouts and the outcome (IpState, SocketError) of one
 * IpSocketClient session. The defaults are 15 s to connect, 130 s per send and 160 s for the whole
 * receive session.
 */
using System.Net.Sockets;

namespace Framework.Internet
{
    public class IpSocketData
    {
        private int _ConnectTimeoutMilliseconds = 15000;
        private int _SendTimeoutMilliseconds = 130000;
        private int _ReceiveTimeoutMilliseconds = 160000;
        public object Tag { get; set; }
        public IpState IpState { get; set; }
        public SocketError SocketError { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public int ConnectMilliseconds { get; set; }
        /// <summary>
        /// A value of 0 makes IpSocketClient wait without limit for that step rather than fail at
        /// once.
        /// </summary>
        public int ConnectTimeoutMilliseconds { get { return _ConnectTimeoutMilliseconds; } set { _ConnectTimeoutMilliseconds = value; } }
        public int SendTimeoutMilliseconds { get { return _SendTimeoutMilliseconds; } set { _SendTimeoutMilliseconds = value; } }
        public int ReceiveTimeoutMilliseconds { get { return _ReceiveTimeoutMilliseconds; } set { _ReceiveTimeoutMilliseconds = value; } }



    }
}
