namespace Framework.Internet
{
    /// <summary>
    /// Step a socket request has reached, or the step at which it failed.
    /// </summary>
    public enum IpState
    {
        Connecting,
        Sending,
        Receiving,
        Complete,
        ConnectError,
        ConnectTimeout,
        SendError,
        SendTimeout,
        ReceiveError,
        ReceiveTimeout,
        FirstReceiveBlockEmpty
    }

    /// <summary>
    /// None is the zero value, so an IpHttpClientData without an error reads as None.
    /// </summary>
    public enum IpHttpClientError
    {
        None,
        NotConnected,
        SocketError,
        NoResponse
    }

    public enum SocketHttpClientError
    {
        NotConnected,
        SocketError,
        NoResponse
    }

    /// <summary>
    /// The step of SocketRequestResponseClient's request that failed.
    /// </summary>
    public enum SocketCallbackError
    {
        ConnectError,
        SendError,
        ReceiveError
    }

    public delegate void DownloadCompletedHandler(object a_Sender, DownloadCompletedEventArgs a_DownloadCompletedEventArgs);
}
