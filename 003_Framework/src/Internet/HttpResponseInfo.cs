/*
 * Plain settable properties with no logic, named after the status-line parts and content headers
 * of an HTTP response.
 */
namespace Framework.Internet
{
    public class HttpResponseInfo
    {
        public string HttpVersion { get; set; }
        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }
        public long ContentLength { get; set; }
        public string ContentEncoding { get; set; }
        public string ContentType { get; set; }
    }
}
