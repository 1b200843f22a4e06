/*
 * Keeps a long-lived TCP connection that exchanges length-prefixed messages. Each outgoing message
 * is written as a 4-byte BitConverter length followed by its bytes. Incoming bytes are gathered
 * and split on the same prefix, and OnDataReceived is raised once per message. StartClientAsync
 * runs StartClient on its own task, which connects and then stays blocked in StartReceiver while
 * the receive loop runs, raising OnError if either step fails. StartClient stores the socket and
 * IpSocketData in fields that SendBytesAsync reads, so sends need a completed connect first.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Framework.Extension;

namespace Framework.Internet
{
    /// <summary>
    /// _Socket and _IpSocketData are overwritten by each StartClient call.
    /// </summary>
    public class IpSocketClient
    {
        /// <summary>
        /// Held for a whole Send, which writes the prefix and the payload in two separate
        /// operations. Without it another message could land between them and break the framing for
        /// the peer.
        /// </summary>
        private readonly object _SendLock = new object();
        /// <summary>
        /// Created in StartClient and used both by the receive loop and by Send.
        /// </summary>
        private Socket _Socket;
        /// <summary>
        /// Receive errors and timeouts are also written here from the receive handler and
        /// StartReceiver.
        /// </summary>
        private IpSocketData _IpSocketData;

        /// <summary>
        /// Raised once per complete message with its payload, the 4-byte prefix removed, on the
        /// thread that handled the read.
        /// </summary>
        public event Action<byte[]> OnDataReceived;
        /// <summary>
        /// Raised from StartReceiver just before the first read, on the StartClient thread.
        /// </summary>
        public event Action OnConnected;
        /// <summary>
        /// Raised when the peer closes the connection in an orderly way; OnError is not raised
        /// then.
        /// </summary>
        public event Action OnDisconnect;
        /// <summary>
        /// Raised by StartClient when connecting or receiving fails or times out, with IpState and
        /// SocketError set.
        /// </summary>
        public event Action<IpSocketData> OnError;




        public Task StartClientAsync(IpSocketData a_IpSocketData)
        {
            // LongRunning because the task stays blocked while the connection is read, up to
            // ReceiveTimeoutMilliseconds or without end when that is 0.
            return Task.Factory.StartNew(() => { StartClient(a_IpSocketData); }, TaskCreationOptions.LongRunning);
        }

        private void StartClient(IpSocketData a_IpSocketData)
        {
            // Stored first because StartReceiver and Send read it through the field.
            _IpSocketData = a_IpSocketData;
            a_IpSocketData.IpState = IpState.Connecting;

            // Kept in the field and not disposed here, so SendBytesAsync can still use it after
            // StartClient returns.
            _Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _Socket.NoDelay = true;

            // Connect blocks on its own event, then StartReceiver blocks until the receive loop
            // ends. A clean close by the peer returns true and raises no OnError.
            if (Connect(_Socket, a_IpSocketData))
            {
                if (!StartReceiver())
                {
                    if (OnError != null)
                    {
                        OnError(a_IpSocketData);
                    }
                }
            }
            else
            {
                if (OnError != null)
                {
                    OnError(a_IpSocketData);
                }
            }
        }



        /// <summary>
        /// Same connect-and-wait as in IpRequestClient, but with an event created per call instead
        /// of a shared one. It returns true only on SocketError.Success, and a timeout of 0 waits
        /// without limit.
        /// </summary>
        private bool Connect(Socket a_Socket, IpSocketData a_IpSocketData)
        {
            var l_AutoResetEvent = new AutoResetEvent(false);
            var l_ConnectSuccess = false;

            var l_Remote = new DnsEndPoint(a_IpSocketData.Host, a_IpSocketData.Port);

            var l_SocketAsyncEventArgs = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgs.RemoteEndPoint = l_Remote;

            var l_ConnectCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                  {
                                                                                      if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                      {
                                                                                          l_ConnectSuccess = true;
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          a_IpSocketData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                      }

                                                                                      l_AutoResetEvent.Set();
                                                                                  });

            l_SocketAsyncEventArgs.Completed += l_ConnectCompleteAction;

            try
            {
                // False means the connect finished at once and Completed will not be raised, so
                // the handler is invoked directly.
                var l_ConnectPending = a_Socket.ConnectAsync(l_SocketAsyncEventArgs);
                if (l_ConnectPending)
                {
                    if (a_IpSocketData.ConnectTimeoutMilliseconds == 0)
                    {
                        l_AutoResetEvent.WaitOne();
                    }
                    else if (!l_AutoResetEvent.WaitOne(a_IpSocketData.ConnectTimeoutMilliseconds))
                    {
                        // The handler did not signal within the timeout, so the state is set here.
                        a_IpSocketData.IpState = IpState.ConnectTimeout;
                        a_IpSocketData.SocketError = SocketError.TimedOut;
                        return false;
                    }
                }
                else
                {
                    l_ConnectCompleteAction(this, l_SocketAsyncEventArgs);
                }
            }
            catch (SocketException e)
            {
                // Only SocketException is caught; l_ConnectSuccess stays false and ConnectError
                // follows. Other exceptions leave StartClient into its task.
                a_IpSocketData.SocketError = e.SocketErrorCode;
            }

            if (!l_ConnectSuccess)
            {
                a_IpSocketData.IpState = IpState.ConnectError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the receive loop and blocks until the peer closes, an error occurs or the receive
        /// timeout passes; the completion handler issues the next read, or after a read that
        /// completed at once leaves it to the loop in l_ReceiveNextBlock.
        /// </summary>
        private bool StartReceiver(int a_BufferSize = 4096)
        {
            // A new event for each session; the handler sets it on close and on error.
            var l_AutoResetEvent = new AutoResetEvent(false);

            // Fixed-size read buffer that never changes (4096 by default), so a longer message is
            // gathered over several reads.
            var l_ReceiveBuffer = new byte[a_BufferSize];
            // Holds bytes across reads until a whole message is present. A message can span reads,
            // and one read can hold several messages.
            var l_ReceiveBufferAutoGrow = new AutoGrowArray(8192 * 1);

            Action l_ReceiveNextBlock = null;
            var l_ReadOn = false;

            var l_ReceiveCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                     {
                                                                                         if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                         {
                                                                                             // Zero bytes with Success is the peer's orderly
                                                                                             // close. IpState is left as it is, so StartReceiver
                                                                                             // returns true.
                                                                                             if (a_SocketAsyncEventArgs.BytesTransferred == 0)
                                                                                             {
                                                                                                 Lib.Log("Receive finished");
                                                                                                 // Set runs before OnDisconnect, so StartClient may
                                                                                                 // already be returning while OnDisconnect handlers
                                                                                                 // run.
                                                                                                 l_AutoResetEvent.Set();
                                                                                                 if (OnDisconnect != null)
                                                                                                 {
                                                                                                     OnDisconnect();
                                                                                                 }

                                                                                                 return;
                                                                                             }

                                                                                             if (a_SocketAsyncEventArgs.BytesTransferred > 0)
                                                                                             {
                                                                                                 // Only the first BytesTransferred bytes of the
                                                                                                 // buffer are new; the buffer is reused for the next
                                                                                                 // read.
                                                                                                 l_ReceiveBufferAutoGrow.Add(l_ReceiveBuffer, a_SocketAsyncEventArgs.BytesTransferred);

                                                                                                 // Needs more than the 4-byte length prefix before a
                                                                                                 // message can be checked; with exactly 4 bytes the
                                                                                                 // length is not read yet. Every whole message in the
                                                                                                 // buffer is taken, so a read holding two raises both.
                                                                                                 while (l_ReceiveBufferAutoGrow.Count > 4)
                                                                                                 {
                                                                                                     // Reads the 4-byte length without removing it, so a
                                                                                                     // partial message stays buffered intact.
                                                                                                     var l_ReceiveRequestBytesCount = l_ReceiveBufferAutoGrow.PreviewFirstBytesAsInt();
                                                                                                     // Example: a prefix of 10 needs at least 14 buffered
                                                                                                     // bytes before the message is taken.
                                                                                                     if (l_ReceiveBufferAutoGrow.Count >= l_ReceiveRequestBytesCount + 4)
                                                                                                     {
                                                                                                         // Takes prefix and payload from the start of the
                                                                                                         // buffer. The loop ends only when Count drops to 4
                                                                                                         // or less or a message is incomplete, so it relies
                                                                                                         // on this call shrinking Count.
                                                                                                         var l_Response = l_ReceiveBufferAutoGrow.PullSingleArrayFromStart(l_ReceiveRequestBytesCount, 4);
                                                                                                         if (OnDataReceived != null)
                                                                                                         {
                                                                                                             // Handlers run inside the receive handler, so a slow
                                                                                                             // handler delays the next read.
                                                                                                             OnDataReceived(l_Response);
                                                                                                         }
                                                                                                     }
                                                                                                     else
                                                                                                     {
                                                                                                         // Stops at an incomplete message, whose rest comes
                                                                                                         // with a later read. A last message with prefix 0
                                                                                                         // leaves Count at exactly 4 and also waits, since
                                                                                                         // the loop needs more than 4.
                                                                                                         break;
                                                                                                     }
                                                                                                 }

                                                                                                 // Read the next block; after a read that completed at once the loop in
                                                                                                 // l_ReceiveNextBlock reads it.
                                                                                                 if (a_Sender == this)
                                                                                                 {
                                                                                                     l_ReadOn = true;
                                                                                                 }
                                                                                                 else
                                                                                                 {
                                                                                                     // From a Completed event the next read is started on
                                                                                                     // that event's thread.
                                                                                                     l_ReceiveNextBlock();
                                                                                                 }
                                                                                             }
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             // On a socket error the loop stops and StartReceiver
                                                                                             // reports ReceiveError.
                                                                                             _IpSocketData.IpState = IpState.ReceiveError;
                                                                                             // StartReceiver then returns false, and StartClient
                                                                                             // raises OnError with this code.
                                                                                             _IpSocketData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                             l_AutoResetEvent.Set();
                                                                                         }
                                                                                     });
            var l_SocketAsyncEventArgsReceive = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgsReceive.Completed += l_ReceiveCompleteAction;

            l_ReceiveNextBlock = () => Lib.IgnoreException(() =>
                                                               {
                                                                   bool l_Pending;
                                                                   do
                                                                   {
                                                                       l_Pending = true;
                                                                       l_ReadOn = false;
                                                                       // The same buffer is offered whole for every read,
                                                                       // so each read returns at most a_BufferSize bytes.
                                                                       l_SocketAsyncEventArgsReceive.SetBuffer(l_ReceiveBuffer, 0, l_ReceiveBuffer.Length);
                                                                       // A synchronous finish does not raise Completed, so
                                                                       // the handler is called here and this loop reads the
                                                                       // next block, so buffered data does not nest calls.
                                                                       if (!_Socket.ReceiveAsync(l_SocketAsyncEventArgsReceive))
                                                                       {
                                                                           l_Pending = false;
                                                                           l_ReceiveCompleteAction(this, l_SocketAsyncEventArgsReceive);
                                                                       }
                                                                   } while (!l_Pending && l_ReadOn);
                                                               });

            l_AutoResetEvent.Reset();

            // Raised after the handlers and event are set up but before any read, so a handler
            // that sends at once finds _Socket connected.
            if (OnConnected != null)
            {
                OnConnected();
            }

            // Starts the first read; later reads are chained from the handler.
            l_ReceiveNextBlock();

            // The timeout covers the whole session, not each read: with the default 160000 ms,
            // StartReceiver returns ReceiveTimeout after 160 s even while messages are flowing.
            // With 0 it waits until close or error.
            if (_IpSocketData.ReceiveTimeoutMilliseconds == 0)
            {
                l_AutoResetEvent.WaitOne();
            }
            else if (!l_AutoResetEvent.WaitOne(_IpSocketData.ReceiveTimeoutMilliseconds))
            {
                _IpSocketData.IpState = IpState.ReceiveTimeout;
                _IpSocketData.SocketError = SocketError.TimedOut;
                return false;
            }

            // True after an orderly close; false after a receive error recorded by the handler.
            return _IpSocketData.IpState != IpState.ReceiveError;
        }



        /// <summary>
        /// Returns at once and hands the send to Lib.Pool. The result of Send is discarded, so
        /// failures show only in _IpSocketData's IpState and SocketError.
        /// </summary>
        public void SendBytesAsync(byte[] a_Bytes2Send)
        {
            Lib.Pool(() =>
                         {
                             lock (_SendLock)
                             {
                                 Send(_Socket, _IpSocketData, a_Bytes2Send);
                             }
                         });
        }

        /// <summary>
        /// Sends the 4-byte length from BitConverter.GetBytes, in the machine's byte order, then
        /// the payload. It blocks until both are done, an error occurs or SendTimeoutMilliseconds
        /// passes. Example: a 300-byte payload goes out as 4 prefix bytes, then 300 bytes.
        /// </summary>
        private bool Send(Socket a_Socket, IpSocketData a_IpSocketData, byte[] a_Bytes2Send)
        {
            // True while the prefix is in flight; the handler clears it after the first successful
            // send.
            var l_WasLengthBlock = true;

            // Send length block, then data
            var l_CurrentBlock = BitConverter.GetBytes(a_Bytes2Send.Length);

            var l_SendSuccess = false;
            Action l_SendNextBlock = null;

            // Created per call, separate from the receive loop's event.
            var l_AutoResetEvent = new AutoResetEvent(false);

            var l_SendCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                  {
                                                                                      if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                      {
                                                                                          // After the prefix succeeds, the payload is started
                                                                                          // from inside the handler. Only the payload's
                                                                                          // success sets l_SendSuccess and ends the wait.
                                                                                          if (l_WasLengthBlock)
                                                                                          {
                                                                                              l_CurrentBlock = a_Bytes2Send;
                                                                                              l_WasLengthBlock = false;
                                                                                              // Send the next block.
                                                                                              l_SendNextBlock();
                                                                                              return;
                                                                                          }

                                                                                          l_SendSuccess = true;
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          // An error on either send ends the wait with
                                                                                          // l_SendSuccess false, reported as SendError.
                                                                                          a_IpSocketData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                      }

                                                                                      l_AutoResetEvent.Set();
                                                                                  });

            using var l_SocketAsyncEventArgsSend = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgsSend.Completed += l_SendCompleteAction;

            l_SendNextBlock = () =>
                                  {
                                      try
                                      {
                                          l_SocketAsyncEventArgsSend.SetBuffer(l_CurrentBlock, 0, l_CurrentBlock.Length);
                                          // False means the send finished at once without
                                          // Completed, so the handler is called here. This nests
                                          // at most once, as there are only two blocks.
                                          if (!a_Socket.SendAsync(l_SocketAsyncEventArgsSend))
                                          {
                                              l_SendCompleteAction(this, l_SocketAsyncEventArgsSend);
                                          }
                                      }
                                      catch (Exception)
                                      {
                                          // A send that cannot start, e.g. on a socket not
                                          // connected or closed, ends the wait as SendError.
                                          l_AutoResetEvent.Set();
                                      }
                                  };

            l_AutoResetEvent.Reset();

            l_SendNextBlock();

            // 0 means no limit.
            if (a_IpSocketData.SendTimeoutMilliseconds == 0)
            {
                l_AutoResetEvent.WaitOne();
            }
            else if (!l_AutoResetEvent.WaitOne(a_IpSocketData.SendTimeoutMilliseconds))
            {
                // The handler did not signal in time, so the timeout state is set here.
                a_IpSocketData.IpState = IpState.SendTimeout;
                a_IpSocketData.SocketError = SocketError.TimedOut;
                return false;
            }

            if (!l_SendSuccess)
            {
                // Covers both a socket error and a send that threw before starting.
                a_IpSocketData.IpState = IpState.SendError;
                return false;
            }

            return true;
        }
    }
}
