using System.Collections.Generic;

namespace Framework.Internet
{
    /// <summary>
    /// Holds Http Client related data. Can be reused on the way up / down. 
    /// Mapped to be sent over serialized communication like WCP, tcp, http ...
    /// </summary>
    public class IpHttpClientData : IpRequestData
    {
        /// <summary>
        /// One instance carries the request settings going out and the response details coming
        /// back.
        /// </summary>
        public int RetryOnFailCount { get; set; }

        public int RetryOnFailDelayMilliseconds { get; set; }

        public string Url { get; set;}

        public byte[] HttpPostData { get; set; }

        public long PostDataBlockSize { get; set; }

        public Dictionary<string, string> RequestHeaderFields { get; set;}

        public string HttpVersion { get; set;}

        public int StatusCode { get; set; }

        public string ReasonPhrase { get; set; }

        public string ErrorBody { get; set; }

        public long ResponseLength { get; set; }

        public string ContentEncoding { get; set; }

        public string ContentType { get; set;}

        /// <summary>
        /// Holds error information
        /// </summary>
        public IpHttpClientError Error { get; set; }

        public Dictionary<string, string> ResponseHeaderFields { get; set; }
    }
}
