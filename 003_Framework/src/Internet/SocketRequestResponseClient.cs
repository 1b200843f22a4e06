/*
 * Runs one IpRequestClient request and turns its result into callbacks. SendRequest builds an
 * IpRequestData and starts it; a continuation then maps the final IpState to OnGetCompleted (with
 * the response buffer) or to OnError (with one of three SocketCallbackError values and a text).
 * Byte counts from the inner client are passed on through OnProgress. Cancel sets a flag that both
 * the progress handler and the continuation check before raising anything, then disposes the inner
 * client.
 */
using System;
using System.Threading;

namespace Framework.Internet
{
    public delegate void OnErrorCallback(SocketCallbackError a_Error, string a_Message);

    public delegate void OnCompletedCallback(AutoGrowArray a_Response, string a_HostName, int a_ClientId);

    public delegate void OnProgressCallback(long a_BytesTransferred);

    /// <summary>
    /// Sends one request and collects the whole response in the background through an
    /// IpRequestClient; the outcome comes back through the events, on a pool thread.
    /// </summary>
    public class SocketRequestResponseClient : IDisposable
    {
        private static int s_LastClientId;

        private readonly int _ReceiveSegmentSize;
        /// <summary>
        /// Interlocked makes ids unique even when instances are created on several threads: the
        /// first instance gets 1, the next 2. The id travels with OnGetCompleted so a handler
        /// shared by several clients can tell them apart.
        /// </summary>
        private readonly int _ClientId = Interlocked.Increment(ref s_LastClientId);
        private readonly IpRequestClient _IpRequestClient = new IpRequestClient();
        /// <summary>
        /// Set only by Cancel and never reset.
        /// </summary>
        private bool _Cancelled;

        public event OnErrorCallback OnError;
        public event OnCompletedCallback OnGetCompleted;
        public event OnProgressCallback OnProgress;

        public SocketRequestResponseClient(int a_ReceiveSegmentSize)
        {
            _ReceiveSegmentSize = a_ReceiveSegmentSize;
            // Subscribed once, in the constructor, so every request sent through this instance
            // reports its BytesReceived here.
            _IpRequestClient.OnProgressReceive += a_IpRequestData =>
            {
                if (OnProgress != null && !_Cancelled)
                {
                    OnProgress(a_IpRequestData.BytesReceived);
                }
            };
        }

        /// <summary>
        /// Returns at once; OnGetCompleted gets every byte the server sent until it closed the
        /// connection, OnError the step that failed.
        /// </summary>
        public void SendRequest(string a_Host, int a_Port, byte[] a_RequestBytes, bool a_JustMeasureDownload, bool a_JustCheckHeader)
        {
            // ResponseData starts as an AutoGrowArray of 8192, and this same object is handed to
            // OnGetCompleted on success. ReceiveBlockSize is the segment size given to the
            // constructor.
            var l_IpRequestData = new IpRequestData
            {
                Host = a_Host,
                Port = a_Port,
                BytesToSend = a_RequestBytes,
                ReceiveBlockSize = _ReceiveSegmentSize,
                JustMeasureDownload = a_JustMeasureDownload,
                JustCheckHeader = a_JustCheckHeader,
                ResponseData = new AutoGrowArray(8192)
            };

            _IpRequestClient.StartRequestAsync(l_IpRequestData).ContinueWith(a_Task =>
            {
                if (_Cancelled)
                {
                    return;
                }
                // A faulted task's Result would throw, so this check must come first. The
                // innermost exception's message is reported as ConnectError, whichever step threw.
                if (a_Task.IsFaulted)
                {
                    ReportError(SocketCallbackError.ConnectError, a_Task.Exception.GetBaseException().Message);
                    return;
                }
                var l_Data = a_Task.Result;
                switch (l_Data.IpState)
                {
                    case IpState.Complete:
                        if (OnGetCompleted != null)
                        {
                            OnGetCompleted(l_Data.ResponseData, a_Host, _ClientId);
                        }
                        break;
                    case IpState.ConnectError:
                    case IpState.ConnectTimeout:
                        ReportError(SocketCallbackError.ConnectError, l_Data.IpState + ": " + l_Data.SocketError);
                        break;
                    case IpState.SendError:
                    case IpState.SendTimeout:
                        ReportError(SocketCallbackError.SendError, l_Data.IpState + ": " + l_Data.SocketError);
                        break;
                    // Every other state ends here: ReceiveError, ReceiveTimeout and
                    // FirstReceiveBlockEmpty, and Connecting, Sending or Receiving if the task
                    // ended in one of those. The message reads, for example, "ReceiveTimeout: "
                    // followed by the socket error.
                    default:
                        ReportError(SocketCallbackError.ReceiveError, l_Data.IpState + ": " + l_Data.SocketError);
                        break;
                }
            });
        }

        private void ReportError(SocketCallbackError a_Error, string a_Message)
        {
            if (OnError != null)
            {
                OnError(a_Error, a_Message);
            }
        }

        /// <summary>
        /// Ends a running request early; no event is raised for it afterwards.
        /// </summary>
        public void Cancel()
        {
            // The flag is set before disposing, so a continuation that runs after this point sees
            // it and raises nothing.
            _Cancelled = true;
            _IpRequestClient.Dispose();
        }

        public void Dispose()
        {
            // Unlike Cancel, this leaves _Cancelled false.
            _IpRequestClient.Dispose();
        }
    }
}
