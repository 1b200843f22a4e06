/*
 * Runs one blocking TCP request against a host: it connects, sends a byte payload and then reads
 * until the peer closes the connection. It records state, errors, byte counts and per-phase times
 * on the IpRequestData it was given, and returns that same object. StartRequest runs Connect, Send
 * and Receive in that order, stops at the first that fails and raises OnSocketRequestError. Each
 * phase starts a SocketAsyncEventArgs operation and then blocks on the shared _AutoResetEvent
 * until the completion handler, a timeout or Dispose ends the wait. Send and Receive grow or
 * shrink their block size from the average time per block.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Framework.Extension;

namespace Framework.Internet
{
    /// <summary>
    /// An instance keeps one wait event and one running flag, which all phases of a request share
    /// and through which Dispose reaches whichever wait is active.
    /// </summary>
    public class IpRequestClient : IDisposable
    {
        /// <summary>
        /// Set by each phase's completion handler to release the blocked caller. Connect, Send and
        /// Receive each call Reset before starting their operation, so a signal left from an
        /// earlier step does not end the new wait at once.
        /// </summary>
        private readonly AutoResetEvent _AutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// True while StartRequest runs. It is volatile so the Dispose loop sees the update made by
        /// the thread running the request.
        /// </summary>
        private volatile bool _RequestRunning;

        /// <summary>
        /// Raised after each send is started, with the same IpRequestData, so BytesSent can be read
        /// as progress.
        /// </summary>
        public event Action<IpRequestData> OnProgressSend;
        /// <summary>
        /// Raised after each read is started, with the same IpRequestData, so BytesReceived can be
        /// read as progress.
        /// </summary>
        public event Action<IpRequestData> OnProgressReceive;
        /// <summary>
        /// Raised when a phase returns false, after its IpState and SocketError are set. Exceptions
        /// that escape StartRequest do not raise it.
        /// </summary>
        public event Action<IpRequestData> OnSocketRequestError;


        public Task<IpRequestData> StartRequestAsync(IpRequestData a_IpRequestData)
        {
            // LongRunning because StartRequest blocks its thread for up to the connect, send and
            // receive timeouts added together, or without end where a timeout is 0.
            return Task.Factory.StartNew(() => StartRequest(a_IpRequestData), TaskCreationOptions.LongRunning);
        }

        public IpRequestData StartRequest(IpRequestData a_IpRequestData)
        {
            // Set before any work. The finally block clears it, and Dispose keeps signalling the
            // wait event while it is true.
            _RequestRunning = true;

            try
            {
                // On success the state moves through Connecting, Sending, Receiving and Complete.
                // A failing phase overwrites it with its own timeout or error state.
                a_IpRequestData.IpState = IpState.Connecting;

                // One stopwatch times each phase in turn and is restarted after each reading.
                // ConnectMilliseconds, SendMilliseconds and ReceiveMilliseconds are therefore
                // separate durations, not running totals.
                var l_Stopwatch = new Stopwatch();
                l_Stopwatch.Start();

                // The socket used to send/receive data over a tcp connection.
                using (var l_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    // Disables Nagle's algorithm, so small writes go out without being held back
                    // to be merged.
                    l_Socket.NoDelay = true;

                    // Connect to the host.
                    if (Connect(l_Socket, a_IpRequestData))
                    {
                        a_IpRequestData.IpState = IpState.Sending;
                        // Send data
                        a_IpRequestData.ConnectMilliseconds = (int)l_Stopwatch.Elapsed.TotalMilliseconds;
                        l_Stopwatch.Restart();

                        if (Send(l_Socket, a_IpRequestData))
                        {
                            a_IpRequestData.IpState = IpState.Receiving;
                            // Receive response data.
                            a_IpRequestData.SendMilliseconds = (int)l_Stopwatch.Elapsed.TotalMilliseconds;
                            l_Stopwatch.Restart();
                            if (Receive(l_Socket, a_IpRequestData))
                            {
                                // ReceiveMilliseconds is only written when Receive succeeds; a
                                // failed receive leaves it untouched.
                                a_IpRequestData.ReceiveMilliseconds = (int)l_Stopwatch.Elapsed.TotalMilliseconds;
                                // Complete is set only here, after all three phases succeeded.
                                a_IpRequestData.IpState = IpState.Complete;
                            }
                            else
                            {
                                // Receive Error
                                FireError(a_IpRequestData);
                            }
                        }
                        else
                        {
                            // Send Error
                            FireError(a_IpRequestData);
                        }
                    }
                    else
                    {
                        // Connect Error
                        FireError(a_IpRequestData);
                    }

                    // The same object passed in is returned in every outcome, so IpState, not the
                    // return value, tells success from failure.
                    return a_IpRequestData;
                }
            }
            finally
            {
                // Cleared on every path, an exception too, so that a pending Dispose loop can stop.
                _RequestRunning = false;
            }

        }

        /// <summary>
        /// Raises OnSocketRequestError only if a handler is attached. The null check keeps a
        /// request without subscribers from failing here.
        /// </summary>
        private void FireError(IpRequestData a_IpRequestData)
        {
            if (OnSocketRequestError != null)
            {
                OnSocketRequestError(a_IpRequestData);
            }
        }


        /// <summary>
        /// Starts an asynchronous connect to Host and Port and blocks until it completes or
        /// ConnectTimeoutMilliseconds passes. It returns true only when the handler saw
        /// SocketError.Success.
        /// </summary>
        private bool Connect(Socket a_Socket, IpRequestData a_IpRequestData)
        {
            // Clears any signal left from an earlier use of the shared event before the new wait.
            _AutoResetEvent.Reset();
            var l_ConnectSuccess = false;

            // DnsEndPoint lets Host be a name or an address; resolution happens as part of the
            // connect.
            var l_Remote = new DnsEndPoint(a_IpRequestData.Host, a_IpRequestData.Port);

            // Disposed when Connect returns, including on the timeout return.
            using var l_SocketAsyncEventArgs = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgs.RemoteEndPoint = l_Remote;

            // Records the outcome and wakes the waiting thread. It runs either when the socket
            // raises Completed or directly from this method when the connect finishes at once.
            var l_ConnectCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                  {
                                                                                      if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                      {
                                                                                          l_ConnectSuccess = true;
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          a_IpRequestData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                      }

                                                                                      _AutoResetEvent.Set();
                                                                                  });

            l_SocketAsyncEventArgs.Completed += l_ConnectCompleteAction;

            try
            {
                // ConnectAsync returns false when the connect finished synchronously. Completed is
                // then not raised, which is why the handler is called by hand below.
                var l_ConnectPending = a_Socket.ConnectAsync(l_SocketAsyncEventArgs);
                if (l_ConnectPending)
                {
                    // A timeout of 0 means waiting without limit, not returning at once; only the
                    // handler or Dispose can then end the wait.
                    if (a_IpRequestData.ConnectTimeoutMilliseconds == 0)
                    {
                        _AutoResetEvent.WaitOne();
                    }
                    else if (!_AutoResetEvent.WaitOne(a_IpRequestData.ConnectTimeoutMilliseconds))
                    {
                        // On timeout the handler has not run, so the state and error are written
                        // here.
                        Lib.Log("IpRequestClient", "!!! Connect Timeout!");
                        a_IpRequestData.IpState = IpState.ConnectTimeout;
                        a_IpRequestData.SocketError = SocketError.TimedOut;
                        return false;
                    }
                }
                else
                {
                    // In this path the handler's Set is not matched by a WaitOne, so the event
                    // stays signalled; the Reset at the start of Send clears it.
                    l_ConnectCompleteAction(this, l_SocketAsyncEventArgs);
                }
            }
            catch (SocketException e)
            {
                // Only SocketException is caught. l_ConnectSuccess stays false, so this falls
                // through to ConnectError with the socket's code kept. Any other exception leaves
                // StartRequest, where the finally still clears the running flag.
                a_IpRequestData.SocketError = e.SocketErrorCode;
            }

            if (!l_ConnectSuccess)
            {
                a_IpRequestData.IpState = IpState.ConnectError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends BytesToSend in blocks, reusing one SocketAsyncEventArgs for every block. It blocks
        /// until all bytes are sent, an error occurs or SendTimeoutMilliseconds passes.
        /// </summary>
        private bool Send(Socket a_Socket, IpRequestData a_IpRequestData)
        {
            var l_Position = 0;

            var l_SendSuccess = false;
            a_IpRequestData.BytesSent = 0;
            // A SendBlockSize of 0 or less means one block holding the whole payload. Example:
            // 100000 bytes with SendBlockSize 0 give a first block of 100000.
            var l_BlockSize = a_IpRequestData.SendBlockSize > 0 ? a_IpRequestData.SendBlockSize : a_IpRequestData.BytesToSend.Length;

            // The socket's send buffer is set to half the first block, e.g. 32768 for a 65536-byte
            // block. It is not changed when the block size adapts later.
            a_Socket.SendBufferSize = l_BlockSize / 2;

            // l_BlockCount counts all completed blocks. l_BlockAverageCalIndex counts blocks since
            // the stopwatch was last restarted, which is the window for the average time per
            // block.
            int l_BlockCount = 0;
            int l_BlockAverageCalIndex = 0;

            var l_Stopwatch = new Stopwatch();
            l_Stopwatch.Start();

            // Declared before the handler so the handler can call it. l_SendOn lets the handler
            // ask the synchronous loop in l_SendNextBlock for another round.
            Action l_SendNextBlock = null;
            var l_SendOn = false;

            // Runs after each block. It advances the counters, ends the wait when the payload is
            // done or on error, adapts the block size, then starts the next block.
            var l_SendCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                  {
                                                                                      if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                      {
                                                                                          // BytesTransferred is what the socket took for this
                                                                                          // block. Adding it to the offset makes a short send
                                                                                          // continue from where it stopped.
                                                                                          l_Position += a_SocketAsyncEventArgs.BytesTransferred;
                                                                                          // Counted on its own, as l_Position restarts at 0 for each filler block.
                                                                                          a_IpRequestData.BytesSent += a_SocketAsyncEventArgs.BytesTransferred;

                                                                                          l_BlockCount++;
                                                                                          l_BlockAverageCalIndex++;

                                                                                          // Integer division in milliseconds: 3 blocks in 70
                                                                                          // ms give an average of 23.
                                                                                          var l_BlockAverageTime = l_Stopwatch.ElapsedMilliseconds / l_BlockAverageCalIndex;

                                                                                          // In JustMeasureUpload mode this check is skipped,
                                                                                          // because l_Position then counts within a filler
                                                                                          // block of l_BlockSize and may pass the payload
                                                                                          // length.
                                                                                          if (l_Position > a_IpRequestData.BytesToSend.Length && !a_IpRequestData.JustMeasureUpload)
                                                                                          {
                                                                                              Debugger.Break();
                                                                                              throw new Exception("Send position is greater than the bytes to be sent!");
                                                                                          }

                                                                                          // Completion needs the payload to be out exactly. In
                                                                                          // JustMeasureUpload mode this never happens, so Send
                                                                                          // ends only by the timeout (reported as
                                                                                          // SendTimeout), a socket error or a Set from
                                                                                          // Dispose.
                                                                                          if (l_Position == a_IpRequestData.BytesToSend.Length && !a_IpRequestData.JustMeasureUpload)
                                                                                          {
                                                                                              l_SendSuccess = true;
                                                                                              _AutoResetEvent.Set();
                                                                                              return;
                                                                                          }

                                                                                          // Adapts only after more than 2 blocks in the
                                                                                          // current window and never on the first block, so
                                                                                          // one quick or slow block does not change the size.
                                                                                          if (l_BlockCount > 1 && l_BlockAverageCalIndex > 2)
                                                                                          {
                                                                                              // Faster blocks grow the size more: below 25 ms ×5,
                                                                                              // 25–49 ×3, 50–74 ×2, 75–99 ×1.5, 100–149 ×1.25,
                                                                                              // 150–199 ×1.1. Example: 65536 at an average of 20
                                                                                              // ms becomes 327680; the next such step gives
                                                                                              // 1638400, which is cut to 524288 below.
                                                                                              if (l_BlockAverageTime < 200)
                                                                                              {
                                                                                                  var l_Change = 1.1;
                                                                                                  if (l_BlockAverageTime < 25)
                                                                                                      l_Change = 5.0;
                                                                                                  else if (l_BlockAverageTime < 50)
                                                                                                      l_Change = 3.0;
                                                                                                  else if (l_BlockAverageTime < 75)
                                                                                                      l_Change = 2.0;
                                                                                                  else if (l_BlockAverageTime < 100)
                                                                                                      l_Change = 1.5;
                                                                                                  else if (l_BlockAverageTime < 150)
                                                                                                      l_Change = 1.25;

                                                                                                  // The cast truncates: 10001 × 1.1 gives 11001.
                                                                                                  l_BlockSize = (int)(l_BlockSize * l_Change);
                                                                                                  l_BlockAverageCalIndex = 0;
                                                                                                  // Starts a new window at the new size, so the next
                                                                                                  // average reflects only blocks sent at that size.
                                                                                                  l_Stopwatch.Restart();
                                                                                              }

                                                                                              // Averages above 400 ms shrink the block to 80 %,
                                                                                              // e.g. 10000 to 8000. Averages from 200 to 400 ms
                                                                                              // leave it as it is.
                                                                                              if (l_BlockAverageTime > 400)
                                                                                              {
                                                                                                  l_BlockSize = (int)(l_BlockSize * 0.8);
                                                                                                  l_BlockAverageCalIndex = 0;
                                                                                                  l_Stopwatch.Restart();
                                                                                              }
                                                                                              // These limits apply only after the adaptation
                                                                                              // check, so a starting block size outside
                                                                                              // 4096..524288 is used as given until then.
                                                                                              if (l_BlockSize < 4096)
                                                                                              {
                                                                                                  l_BlockSize = 4096;
                                                                                              }
                                                                                              if (l_BlockSize > 524288) // 0,5 MB
                                                                                              {
                                                                                                  l_BlockSize = 524288;
                                                                                              }

                                                                                              // Restarts the window after more than 5 blocks with
                                                                                              // no size change, so the average follows recent
                                                                                              // blocks.
                                                                                              if (l_BlockAverageCalIndex > 5)
                                                                                              {
                                                                                                  l_BlockAverageCalIndex = 0;
                                                                                                  l_Stopwatch.Restart();
                                                                                              }
                                                                                          }
                                                                                          // Send the next block; after a send that completed at once the loop in
                                                                                          // l_SendNextBlock sends it.
                                                                                          if (a_Sender == this)
                                                                                          {
                                                                                              // Only the synchronous call passes this as sender.
                                                                                              // Setting the flag instead of calling avoids one
                                                                                              // nested call per block.
                                                                                              l_SendOn = true;
                                                                                          }
                                                                                          else
                                                                                          {
                                                                                              // A Completed event comes from the socket, so the
                                                                                              // next block is started on that completion's thread.
                                                                                              // l_SendNextBlock may then loop there on further
                                                                                              // synchronous completions.
                                                                                              l_SendNextBlock();
                                                                                          }
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          // Error path: l_SendSuccess stays false, so after
                                                                                          // the wait Send reports SendError with this code.
                                                                                          a_IpRequestData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                          _AutoResetEvent.Set();
                                                                                      }
                                                                                  });

            using var l_SocketAsyncEventArgsSend = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgsSend.Completed += l_SendCompleteAction;

            l_SendNextBlock = () =>
                                  {
                                      // A send that completes at once is handled here and this loop sends the next
                                      // block, so fast sends do not nest one call per block.
                                      bool l_Pending;
                                      do
                                      {
                                          // Reset each round. The loop repeats only when this send
                                          // finished synchronously and the handler then set
                                          // l_SendOn, that is, it neither finished the payload nor
                                          // failed.
                                          l_Pending = true;
                                          l_SendOn = false;
                                          int l_BytesToSend;
                                          // Taken fresh each round, so a filler array from the
                                          // previous round is not reused and is generated again
                                          // when needed.
                                          var l_ByteArray = a_IpRequestData.BytesToSend;

                                          // While payload remains, the next block is the rest of
                                          // it capped at l_BlockSize. Example: 100000 bytes at
                                          // position 65536 with a 65536 block send 34464.
                                          if (l_Position < a_IpRequestData.BytesToSend.Length)
                                          {
                                              l_BytesToSend = a_IpRequestData.BytesToSend.Length - l_Position;
                                              if (l_BytesToSend > l_BlockSize)
                                              {
                                                  l_BytesToSend = l_BlockSize;
                                              }
                                          }
                                          else
                                          {
                                              // Payload used up, or empty from the start: a filler
                                              // block of l_BlockSize is sent from offset 0. It is
                                              // the payload array itself when its length equals
                                              // the block size, otherwise new random bytes.
                                              if (l_ByteArray.Length != l_BlockSize)
                                              {
                                                  l_ByteArray = NumberExtension.GetRandomBytes(l_BlockSize);
                                              }
                                              l_Position = 0;
                                              l_BytesToSend = l_BlockSize;
                                          }

                                          Lib.IgnoreException(() =>
                                                                  {
                                                                      l_SocketAsyncEventArgsSend.SetBuffer(l_ByteArray, l_Position, l_BytesToSend);

                                                                      // SendAsync returning false means the send is
                                                                      // already done and Completed will not be raised. The
                                                                      // handler is called here with this as sender, so it
                                                                      // sets l_SendOn rather than recursing.
                                                                      if (!a_Socket.SendAsync(l_SocketAsyncEventArgsSend))
                                                                      {
                                                                          l_Pending = false;
                                                                          l_SendCompleteAction(this, l_SocketAsyncEventArgsSend);
                                                                      }
                                                                      if (OnProgressSend != null)
                                                                      {
                                                                          OnProgressSend(a_IpRequestData);
                                                                      }
                                                                  });
                                      } while (!l_Pending && l_SendOn);
                                  };

            // Clears a signal left by a synchronous connect before the first block is started.
            _AutoResetEvent.Reset();

            l_SendNextBlock();

            // 0 means no limit; in JustMeasureUpload mode that wait then ends only on a socket
            // error or a Set from Dispose.
            if (a_IpRequestData.SendTimeoutMilliseconds == 0)
            {
                _AutoResetEvent.WaitOne();
            }
            else if (!_AutoResetEvent.WaitOne(a_IpRequestData.SendTimeoutMilliseconds))
            {
                // For JustMeasureUpload this is the normal end of the send phase, with BytesSent
                // holding the bytes moved.
                a_IpRequestData.IpState = IpState.SendTimeout;
                a_IpRequestData.SocketError = SocketError.TimedOut;
                Lib.Log("IpRequestClient", "!!! Send Timeout!");
                return false;
            }

            // Reached after an error signal or a Set from Dispose; both leave l_SendSuccess false.
            if (!l_SendSuccess)
            {
                a_IpRequestData.IpState = IpState.SendError;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reads until the peer closes the connection and adds every chunk to ResponseData. It
        /// blocks until that close, an error, an all-zero first block, or the end of
        /// ReceiveTimeoutMilliseconds. A peer that keeps the connection open ends in
        /// ReceiveTimeout, or in a wait without end when the timeout is 0.
        /// </summary>
        private bool Receive(Socket a_Socket, IpRequestData a_IpRequestData)
        {
            int l_BlockCount = 0;
            int l_BlockAverageCalIndex = 0;

            var l_ReceiveSuccess = false;

            // Unlike SendBlockSize there is no fallback here; ReceiveBlockSize is used as the
            // first read size as given.
            var l_BlockSize = a_IpRequestData.ReceiveBlockSize;
            var l_ReceiveBuffer = new byte[l_BlockSize];
            a_IpRequestData.BytesReceived = 0;


            // The socket's receive buffer is set to half the first block, e.g. 8192 for 16384.
            a_Socket.ReceiveBufferSize = l_BlockSize / 2;

            var l_Stopwatch = new Stopwatch();
            l_Stopwatch.Start();

            Action l_ReceiveNextBlock = null;
            var l_ReadOn = false;

            // Runs after each read. The counters rise before the zero-byte check, so the closing
            // read also counts as a block.
            var l_ReceiveCompleteAction = new EventHandler<SocketAsyncEventArgs>((a_Sender, a_SocketAsyncEventArgs) =>
                                                                                     {
                                                                                         if (a_SocketAsyncEventArgs.SocketError == SocketError.Success)
                                                                                         {
                                                                                             l_BlockCount++;
                                                                                             l_BlockAverageCalIndex++;

                                                                                             // Zero bytes with Success is the peer's orderly
                                                                                             // close, and it is the only way Receive succeeds.
                                                                                             if (a_SocketAsyncEventArgs.BytesTransferred == 0)
                                                                                             {
                                                                                                 Lib.Log("Receive finished");
                                                                                                 l_ReceiveSuccess = true;
                                                                                                 _AutoResetEvent.Set();
                                                                                                 return;
                                                                                             }

                                                                                             if (a_SocketAsyncEventArgs.BytesTransferred > 0)
                                                                                             {
                                                                                                 a_IpRequestData.BytesReceived += a_SocketAsyncEventArgs.BytesTransferred;
                                                                                                 // Only the first BytesTransferred bytes of the
                                                                                                 // buffer belong to this read; the rest may hold
                                                                                                 // older data.
                                                                                                 a_IpRequestData.ResponseData.Add(l_ReceiveBuffer, a_SocketAsyncEventArgs.BytesTransferred);

                                                                                                 // Same integer average as in Send, e.g. 120 ms over
                                                                                                 // 4 blocks gives 30.
                                                                                                 var l_BlockAverageTime = l_Stopwatch.ElapsedMilliseconds / l_BlockAverageCalIndex;

                                                                                                 // A first block of only zero bytes is treated as an
                                                                                                 // empty response outside download measuring; the
                                                                                                 // wait ends with l_ReceiveSuccess false and the
                                                                                                 // state FirstReceiveBlockEmpty.
                                                                                                 if (l_BlockCount == 1 && !a_IpRequestData.JustMeasureDownload)
                                                                                                 {
                                                                                                     int l_BufferPosition;
                                                                                                     int l_Size;

                                                                                                     var l_ResponseData = a_IpRequestData.ResponseData.Get(out l_BufferPosition, out l_Size);
                                                                                                     if (l_ResponseData.AllZero(a_SocketAsyncEventArgs.BytesTransferred))
                                                                                                     {
                                                                                                         // SocketError is Success here, as this path is only
                                                                                                         // reached on a successful read; the state tells why
                                                                                                         // the receive stopped.
                                                                                                         a_IpRequestData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                                         a_IpRequestData.IpState = IpState.FirstReceiveBlockEmpty;
                                                                                                         _AutoResetEvent.Set();
                                                                                                         // Returns without starting another read; the
                                                                                                         // connection is closed by the using block in
                                                                                                         // StartRequest.
                                                                                                         return;
                                                                                                     }
                                                                                                 }

                                                                                                 // Same adaptation rules and limits as in Send. The
                                                                                                 // new size takes effect at the next read, where the
                                                                                                 // buffer is reallocated.
                                                                                                 if (l_BlockCount > 1 && l_BlockAverageCalIndex > 2)
                                                                                                 {
                                                                                                     if (l_BlockAverageTime < 200)
                                                                                                     {
                                                                                                         var l_Change = 1.1;
                                                                                                         if (l_BlockAverageTime < 25)
                                                                                                             l_Change = 5.0;
                                                                                                         else if (l_BlockAverageTime < 50)
                                                                                                             l_Change = 3.0;
                                                                                                         else if (l_BlockAverageTime < 75)
                                                                                                             l_Change = 2.0;
                                                                                                         else if (l_BlockAverageTime < 100)
                                                                                                             l_Change = 1.5;
                                                                                                         else if (l_BlockAverageTime < 150)
                                                                                                             l_Change = 1.25;

                                                                                                         l_BlockSize = (int)(l_BlockSize * l_Change);
                                                                                                         l_BlockAverageCalIndex = 0;
                                                                                                         l_Stopwatch.Restart();
                                                                                                     }

                                                                                                     if (l_BlockAverageTime > 400)
                                                                                                     {
                                                                                                         l_BlockSize = (int)(l_BlockSize * 0.8);
                                                                                                         l_BlockAverageCalIndex = 0;
                                                                                                         l_Stopwatch.Restart();
                                                                                                     }
                                                                                                     if (l_BlockSize < 4096)
                                                                                                     {
                                                                                                         l_BlockSize = 4096;
                                                                                                     }
                                                                                                     if (l_BlockSize > 524288) // 0,5 MB
                                                                                                     {
                                                                                                         l_BlockSize = 524288;
                                                                                                     }

                                                                                                     if (l_BlockAverageCalIndex > 5)
                                                                                                     {
                                                                                                         l_BlockAverageCalIndex = 0;
                                                                                                         l_Stopwatch.Restart();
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
                                                                                                     l_ReceiveNextBlock();
                                                                                                 }
                                                                                             }
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             // Error path: the wait ends with l_ReceiveSuccess
                                                                                             // false, which is mapped to ReceiveError below.
                                                                                             a_IpRequestData.SocketError = a_SocketAsyncEventArgs.SocketError;
                                                                                             _AutoResetEvent.Set();
                                                                                         }
                                                                                     });
            using var l_SocketAsyncEventArgsReceive = new SocketAsyncEventArgs();
            l_SocketAsyncEventArgsReceive.Completed += l_ReceiveCompleteAction;

            l_ReceiveNextBlock = () => Lib.IgnoreException(() =>
                                                               {
                                                                   bool l_Pending;
                                                                   do
                                                                   {
                                                                       l_Pending = true;
                                                                       l_ReadOn = false;
                                                                       // The event will be raised when data has been received
                                                                       if (l_ReceiveBuffer.Length != l_BlockSize)
                                                                       {
                                                                           // A new array is made only when the size changed;
                                                                           // otherwise the same buffer is reused for every
                                                                           // read.
                                                                           l_ReceiveBuffer = new byte[l_BlockSize];
                                                                       }
                                                                       // Always offers the whole buffer, so each read can
                                                                       // return up to l_BlockSize bytes.
                                                                       l_SocketAsyncEventArgsReceive.SetBuffer(l_ReceiveBuffer, 0, l_ReceiveBuffer.Length);

                                                                       // Synchronous completion does not raise Completed,
                                                                       // so the handler is called directly and this loop
                                                                       // reads the next block, not a nested call.
                                                                       if (!a_Socket.ReceiveAsync(l_SocketAsyncEventArgsReceive))
                                                                       {
                                                                           l_Pending = false;
                                                                           l_ReceiveCompleteAction(this, l_SocketAsyncEventArgsReceive);
                                                                       }

                                                                       // Raised after each read is started, also when the
                                                                       // handler already ran synchronously for it.
                                                                       if (OnProgressReceive != null)
                                                                       {
                                                                           OnProgressReceive(a_IpRequestData);
                                                                       }
                                                                   } while (!l_Pending && l_ReadOn);
                                                               });

            // Clears any leftover signal, e.g. a Set from Dispose that landed between phases.
            _AutoResetEvent.Reset();

            l_ReceiveNextBlock();

            // 0 means no limit.
            if (a_IpRequestData.ReceiveTimeoutMilliseconds == 0)
            {
                _AutoResetEvent.WaitOne();
            }
            else if (!_AutoResetEvent.WaitOne(a_IpRequestData.ReceiveTimeoutMilliseconds))
            {
                // After a timeout, BytesReceived and ResponseData keep what arrived so far.
                a_IpRequestData.IpState = IpState.ReceiveTimeout;
                a_IpRequestData.SocketError = SocketError.TimedOut;
                Lib.Log("IpRequestClient", "!!! Receive Timeout!");
                return false;
            }

            if (!l_ReceiveSuccess)
            {
                // Keeps FirstReceiveBlockEmpty as set by the handler. Every other failure,
                // including a wake from Dispose, becomes ReceiveError.
                if (a_IpRequestData.IpState != IpState.FirstReceiveBlockEmpty)
                {
                    a_IpRequestData.IpState = IpState.ReceiveError;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// The loop closes nothing itself. It repeatedly signals the shared event so that whichever
        /// phase is waiting returns with an error state; StartRequest then clears _RequestRunning
        /// and the loop stops.
        /// </summary>
        public void Dispose()
        {
            Lib.Pool(() =>
                         {
                             // Repeats every 100 ms because one Set can be cleared by the Reset at
                             // the start of the next phase before that phase waits.
                             while (_RequestRunning)
                             {
                                 _AutoResetEvent.Set();
                                 Thread.Sleep(100);
                             }
                         });
        }
    }
}
