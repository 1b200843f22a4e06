using System;
using System.Collections.Generic;

namespace Framework.Internet
{
    /// <summary>
    /// Outcome of one HttpClient request: on success the string or binary result, otherwise the
    /// status and the error body where the server sent one.
    /// </summary>
    public class DownloadCompletedEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public int StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public string StringResult { get; set; }
        public List<byte[]> BinaryResultList { get; set; }
        public string ErrorResponseText { get; set; }

        /// <summary>
        /// Filled only when HttpClient.ReadResponseHeaderValues is set.
        /// </summary>
        public Dictionary<string, string> ResponseHeaderValues { get; set; }
    }
}
