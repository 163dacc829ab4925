// Stand-in for the commercial Chilkat socket library, which no registry here serves and which
// would not load under Mono. It holds only the members that the monitor calls, written from
// those callers on top of System.Net.Sockets.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Chilkat
{
    public class Socket : IDisposable
    {
        private TcpClient _client;
        private NetworkStream _stream;
        private volatile bool _finished = true;

        public string LastErrorText { get; private set; } = "";
        public bool AsyncReceiveFinished { get { return _finished; } }
        public bool AsyncReceiveSuccess { get; private set; }
        public string AsyncReceivedString { get; private set; } = "";
        public string AsyncReceiveLog { get; private set; } = "";

        /// <summary>
        /// Connects to hostname:port within maxWaitMs. TLS is not part of this stand-in, so ssl
        /// must be false.
        /// </summary>
        public bool Connect(string hostname, int port, bool ssl, int maxWaitMs)
        {
            Close(0);
            var client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(hostname, port).Wait(maxWaitMs))
                {
                    throw new TimeoutException("No answer within " + maxWaitMs + " ms");
                }
            }
            catch (Exception ex)
            {
                client.Close();
                LastErrorText = "Connect to " + hostname + ":" + port + " failed: " + (ex.InnerException ?? ex).Message;
                return false;
            }
            _client = client;
            _stream = client.GetStream();
            LastErrorText = "";
            return true;
        }

        /// <summary>
        /// Starts reading in the background until the received text ends with match; the match is
        /// kept in AsyncReceivedString.
        /// </summary>
        public bool AsyncReceiveUntilMatch(string match)
        {
            if (_stream == null)
            {
                LastErrorText = "Not connected";
                return false;
            }
            if (!_finished)
            {
                LastErrorText = "A receive is already in progress";
                return false;
            }
            _finished = false;
            NetworkStream stream = _stream;
            byte[] tail = Encoding.UTF8.GetBytes(match);
            Task.Run(() =>
            {
                var bytes = new List<byte>();
                try
                {
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        bytes.Add((byte)b);
                        if (EndsWith(bytes, tail))
                        {
                            AsyncReceivedString = Encoding.UTF8.GetString(bytes.ToArray());
                            AsyncReceiveLog = "";
                            AsyncReceiveSuccess = true;
                            return;
                        }
                    }
                    AsyncReceiveLog = "Connection closed by server";
                }
                catch (Exception ex)
                {
                    AsyncReceiveLog = "Receive failed: " + ex.Message;
                }
                AsyncReceiveSuccess = false;
            }).ContinueWith(t => _finished = true);
            return true;
        }

        private static bool EndsWith(List<byte> bytes, byte[] tail)
        {
            if (bytes.Count < tail.Length)
            {
                return false;
            }
            for (int i = 0; i < tail.Length; i++)
            {
                if (bytes[bytes.Count - tail.Length + i] != tail[i])
                {
                    return false;
                }
            }
            return true;
        }

        public void SleepMs(int millisec)
        {
            Thread.Sleep(millisec);
        }

        public void Close(int maxWaitMs)
        {
            if (_client != null)
            {
                _client.Close();
            }
            _client = null;
            _stream = null;
        }

        public void Dispose()
        {
            Close(0);
        }
    }
}
