/*
 * Builds raw HTTP/1.1 GET or POST requests, sends them through a socket-level request client with
 * retries, and parses the status line, headers and body of the reply by hand. StartRequest picks
 * send and receive block sizes from the network type, writes the request line, headers and body
 * into BytesToSend on the data object, and runs the socket client until an attempt completes or
 * retries run out. ParseHeader then reads the status and headers from the shared ResponseData,
 * moves its start past the header, decodes chunked bodies and raises OnComplete; failures along
 * the way raise OnError. The static helpers wrap one request each with their own handlers and an
 * event. IpRequestData carries the per-request settings, timeouts and counters that this class and
 * the socket client share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Framework.Net;
using Framework.Extension;
using System.Globalization;

namespace Framework.Internet
{
    /// <summary>
    /// Each instance keeps only the socket client of its latest StartRequest, so handlers
    /// subscribed on an instance fire for every request started through it.
    /// </summary>
    public class IpHttpClient : IDisposable
    {
        /// <summary>
        /// Raised with the request's data object when there is no network, when the socket client
        /// reports an error, when retries run out or when nothing was received.
        /// </summary>
        public event Action<IpHttpClientData> OnError;
        /// <summary>
        /// Raised from ParseHeader for any status code, so handlers must check StatusCode
        /// themselves.
        /// </summary>
        public event Action<IpHttpClientData> OnComplete;
        /// <summary>
        /// Forwarded from both the send progress and the receive progress of the socket client.
        /// </summary>
        public event Action<IpHttpClientData> OnProgress;

        /// <summary>
        /// Holds the socket client of the most recent StartRequest so Dispose can reach it; the
        /// using block in StartRequest disposes it at the end of that call as well.
        /// </summary>
        private IpRequestClient _IpRequestClient;

        //####################################################
        #region Static
        //####################################################

        //------------------------------------------------------------
        public static IpHttpClientData CheckUrl(string a_Url, int a_Timeout = 10 * 1000)
        //------------------------------------------------------------
        {
            // The result is whichever data object reached OnComplete or OnError, so callers read
            // StatusCode, Error and SocketError from it; it stays null if neither handler ran.
            IpHttpClientData l_Result = null;

            using AutoResetEvent l_AutoResetEvent = new AutoResetEvent(true);

            using (IpHttpClient l_IpHttpClient = new IpHttpClient())
            {
                // Both handlers store the data object, so failures come back as a result instead
                // of being thrown.
                l_IpHttpClient.OnComplete += delegate(IpHttpClientData a_Data) 
                {
                    l_Result = a_Data;

                    l_AutoResetEvent.Set(); 
                };

                l_IpHttpClient.OnError += delegate(IpHttpClientData a_Data) 
                {
                    l_Result = a_Data;

                    l_AutoResetEvent.Set(); 
                };

                // JustCheckHeader makes StartRequest use 20-byte receive blocks and makes
                // ParseHeader read only the status line, so no body is processed.
                l_IpHttpClient.StartRequest(new IpHttpClientData
                {
                    Url = a_Url,

                    ConnectTimeoutMilliseconds = a_Timeout,
                    ReceiveTimeoutMilliseconds = a_Timeout,
                    SendTimeoutMilliseconds = a_Timeout,
                    JustCheckHeader=true
                });
            }

            l_AutoResetEvent.WaitOne();        

            return l_Result;
        }

        //------------------------------------------------------------
        public static byte[] GetBinary(string a_Url, int a_Timeout = 10 * 1000)
        //------------------------------------------------------------
        {
            // Only a 200 response yields bytes; any other status that completes leaves the result
            // null.
            byte[] l_Result = null;

            using AutoResetEvent l_AutoResetEvent = new AutoResetEvent(true);

            using (IpHttpClient l_IpHttpClient = new IpHttpClient())
            {
                l_IpHttpClient.OnComplete += delegate(IpHttpClientData a_Data)
                { 
                    if (a_Data.StatusCode == 200)
                    {
                         l_Result = a_Data.ResponseData.GetSingleArray();
                    }
                    l_AutoResetEvent.Set(); 
                };
                l_IpHttpClient.OnError += delegate(IpHttpClientData a_Data) 
                {
                    l_AutoResetEvent.Set();
                    // The event is set first, then the exception propagates out of Error and
                    // StartRequest to the caller of GetBinary.
                    throw(new Exception("GetStringUtf8 Http Error: " + a_Data.Error + "; Socket Error: " + a_Data.SocketError));   
                };

                l_IpHttpClient.StartRequest(new IpHttpClientData
                {
                    Url = a_Url,

                    ConnectTimeoutMilliseconds = a_Timeout,
                    ReceiveTimeoutMilliseconds = a_Timeout,
                    SendTimeoutMilliseconds = a_Timeout
                });
            }

            l_AutoResetEvent.WaitOne();

            return l_Result;
        }

        //------------------------------------------------------------
        public static string GetStringUtf8(string a_Url, int a_Timeout = 10 * 1000)
        //------------------------------------------------------------
        {
            string l_Result = null;

            // A null from GetBinary, meaning a non-200 status, passes straight through as null.
            byte[] l_Data = GetBinary(a_Url, a_Timeout);

            if (l_Data != null)
            {
                l_Result = l_Data.ToStringUtf8();
            }

            return l_Result;
        }

          //------------------------------------------------------------
        public static byte[] PostBinary(string a_Url, byte[] a_PostData)
        //------------------------------------------------------------
        {
            byte[] l_Result = null;

            using AutoResetEvent l_AutoResetEvent = new AutoResetEvent(true);


            using (IpHttpClient l_IpHttpClient = new IpHttpClient())
            {
                l_IpHttpClient.OnComplete += delegate(IpHttpClientData a_Data) 
                {
                    if (a_Data.StatusCode == 200)
                    {
                       l_Result =  a_Data.ResponseData.GetSingleArray();   
                    }

                    l_AutoResetEvent.Set(); 
                };

                l_IpHttpClient.OnError += delegate(IpHttpClientData a_Data) 
                { 
                    l_AutoResetEvent.Set();
                    throw(new Exception("GetStringUtf8 Http Error: " + a_Data.Error + "; Socket Error: " + a_Data.SocketError));   
                };

                // No timeouts are set here, so the IpRequestData defaults of 15 s connect, 130 s
                // send and 160 s receive apply.
                l_IpHttpClient.StartRequest(new IpHttpClientData
                {
                    Url = a_Url,
                    HttpPostData =  a_PostData,
                    SendBlockSize = 4 * 1024,//3G
                    ReceiveBlockSize = 8 * 1024
                });
             
            }

            l_AutoResetEvent.WaitOne();

            return l_Result;
        }

        #endregion





        //------------------------------------------------------------
        private void Error(IpHttpClientData a_IpHttpClientData)
        //------------------------------------------------------------
        {
            // Raises OnError only when at least one handler is subscribed.
            if (OnError != null)
            {
                OnError(a_IpHttpClientData); 
            }
        }

        //------------------------------------------------------------
        private void Progress(IpHttpClientData a_IpHttpClientData)
        //------------------------------------------------------------
        {
            if (OnProgress != null)
            {
                OnProgress(a_IpHttpClientData);
            }
        }

        //------------------------------------------------------------
        public void Cancel()
        //------------------------------------------------------------
        {
            
        }

        //------------------------------------------------------------
        public Task StartRequestAsync(IpHttpClientData a_IpHttpClientData)
        //------------------------------------------------------------
        {
            // Runs the whole synchronous request on a thread-pool task; events are raised on that
            // worker thread and exceptions end up in the returned Task.
            return Task.Factory.StartNew(new Action(() => { StartRequest(a_IpHttpClientData); }));
        }

        //------------------------------------------------------------
        public void StartRequest(IpHttpClientData a_IpHttpClientData)
        //------------------------------------------------------------
        {
            // Header checks and upload measurement need only a tiny reply, so receive blocks are
            // 20 bytes and the network type is not consulted, which also skips the NotConnected
            // check.
            if (a_IpHttpClientData.JustCheckHeader || a_IpHttpClientData.JustMeasureUpload)
            {
                a_IpHttpClientData.ReceiveBlockSize = 20;
            }
            else
            {           
                // Sizes are filled in only where the caller left them 0; e.g. on Mobile3G a
                // ReceiveBlockSize of 0 becomes 65536 while a preset 8192 is kept.
                switch (NetworkType.Get())
                {
                    case NetworkTypes.NotConnected:


                        //no network!
                        a_IpHttpClientData.Error = IpHttpClientError.NotConnected;
                        // Reported before the URL is parsed, so Host and Port stay unset on this
                        // path.
                        Error(a_IpHttpClientData);

                        return;

                    case NetworkTypes.Mobile2G:

                        //assumed network is slow
                        a_IpHttpClientData.ReceiveBlockSize = a_IpHttpClientData.ReceiveBlockSize == 0 ? 4 * 1024 : a_IpHttpClientData.ReceiveBlockSize;
                        a_IpHttpClientData.SendBlockSize = a_IpHttpClientData.SendBlockSize == 0 ? 4 * 1024 : a_IpHttpClientData.SendBlockSize;
                        break;

                    case NetworkTypes.Mobile3G:

                        //assumed network is a bit faster
                        a_IpHttpClientData.ReceiveBlockSize = a_IpHttpClientData.ReceiveBlockSize == 0 ? 64 * 1024 : a_IpHttpClientData.ReceiveBlockSize;
                        a_IpHttpClientData.SendBlockSize = a_IpHttpClientData.SendBlockSize == 0 ? 32 * 1024 : a_IpHttpClientData.SendBlockSize;
                        break;

                    case NetworkTypes.Mobile4G:
                        //assumed network is a bit faster
                        a_IpHttpClientData.ReceiveBlockSize = a_IpHttpClientData.ReceiveBlockSize == 0 ? 128 * 1024 : a_IpHttpClientData.ReceiveBlockSize;
                        a_IpHttpClientData.SendBlockSize = a_IpHttpClientData.SendBlockSize == 0 ? 64 * 1024 : a_IpHttpClientData.SendBlockSize;
                        break;

                    // These three get the same sizes as Mobile4G: 131072 = 128 * 1024 and 65536 =
                    // 64 * 1024.
                    case NetworkTypes.ConnectedButUnknown:                  
                    case NetworkTypes.Ethernet:                    
                    case NetworkTypes.Wifi:

                        //assumed network is very fast
                        a_IpHttpClientData.ReceiveBlockSize = a_IpHttpClientData.ReceiveBlockSize == 0 ? 131072 : a_IpHttpClientData.ReceiveBlockSize;
                        a_IpHttpClientData.SendBlockSize = a_IpHttpClientData.SendBlockSize == 0 ? 65536 : a_IpHttpClientData.SendBlockSize;
                        break;

                    // Any other network type leaves both block sizes as the caller set them,
                    // possibly 0.
                    default:
                        break;
                }
            }
           
           

            // new Uri throws UriFormatException for a relative or malformed URL, before any event
            // is raised.
            Uri l_Uri = new Uri(a_IpHttpClientData.Url);

            // Uri.Port supplies the scheme default, 80 for http and 443 for https, when the URL
            // names no port.
            a_IpHttpClientData.Port = l_Uri.Port;
            a_IpHttpClientData.Host = l_Uri.Host;

            Encoding l_Encoding = Encoding.UTF8;

            // AbsolutePath plus Query keeps the query string but drops any fragment.
            string l_QueryString = l_Uri.AbsolutePath + l_Uri.Query;

            if (l_QueryString.StartsWith("/"))
            {
                //startwith slash causes problems with some url
                l_QueryString = l_QueryString.Substring(1);
            }

           
              // JustMeasureUpload forces POST even when there is no data.
              bool l_Post = (a_IpHttpClientData.HttpPostData != null && a_IpHttpClientData.HttpPostData.Length > 0) || a_IpHttpClientData.JustMeasureUpload;

                string l_HttpMethod = l_Post ? "POST" : "GET";

                StringBuilder l_HttpRequestSB = new StringBuilder();

                l_HttpRequestSB.Append(l_HttpMethod);
                l_HttpRequestSB.Append(" /");
                l_HttpRequestSB.Append(l_QueryString);
                l_HttpRequestSB.Append(" HTTP/1.1");
                l_HttpRequestSB.Append(c_NewLine);



                if (a_IpHttpClientData.RequestHeaderFields == null)
                {
                    a_IpHttpClientData.RequestHeaderFields = new Dictionary<string, string>();
                }

                // Add throws ArgumentException if the caller already put a Host, Content-Length or
                // Connection key in the dictionary, or if the same data object is passed in twice,
                // since these entries stay in it; Authority gives "h:8080" but omits a default
                // port.
                a_IpHttpClientData.RequestHeaderFields.Add("Host", l_Uri.Authority);


                if (l_Post)
                {
                    int l_PostDataLength = a_IpHttpClientData.HttpPostData != null ? a_IpHttpClientData.HttpPostData.Length : 0;
                    // In upload measurement the declared length is 300 * 1024 * 1024 = 314572800
                    // bytes, although no body bytes are appended below.
                    a_IpHttpClientData.RequestHeaderFields.Add("Content-Length", a_IpHttpClientData.JustMeasureUpload ? (300 * 1024 * 1024).ToString(CultureInfo.InvariantCulture) : l_PostDataLength.ToString(CultureInfo.InvariantCulture));
                }

                // Connection: Close asks the server to close the connection after this one
                // response.
                a_IpHttpClientData.RequestHeaderFields.Add("Connection", "Close");

                // Each header field becomes "Name: Value" plus CRLF.
                AddRequestAttributes(l_HttpRequestSB, a_IpHttpClientData);         



            // The empty line that ends the header block.
            l_HttpRequestSB.Append(c_NewLine);

            // Headers are encoded as UTF-8, so non-ASCII characters in the path or in header
            // values are sent as multi-byte sequences.
            byte[] l_HttpRequestHeaderBytes = l_Encoding.GetBytes(l_HttpRequestSB.ToString());

            if (l_Post && !a_IpHttpClientData.JustMeasureUpload)
            {
                // The body follows the header bytes directly in the same buffer.
                l_HttpRequestHeaderBytes = l_HttpRequestHeaderBytes.Append(a_IpHttpClientData.HttpPostData);
            }
            

            // The socket client works on this same data object, and ResponseData is read back from
            // it once the client returns.
            a_IpHttpClientData.BytesToSend = l_HttpRequestHeaderBytes;

            // A fresh buffer per call, so bytes from an earlier reply are not parsed again.
            a_IpHttpClientData.ResponseData = new AutoGrowArray(8192);

            // Assigning both the local and the field lets Dispose reach the client, while the
            // using block disposes it when the request finishes.
            using (IpRequestClient l_IpRequestClient = _IpRequestClient = new IpRequestClient())
            {
                // Forwards socket errors and send and receive progress to this class's events,
                // passing the same data object cast back with as.
                _IpRequestClient.OnSocketRequestError += delegate(IpRequestData a_IpRequestData) { Error(a_IpRequestData as IpHttpClientData); };
                _IpRequestClient.OnProgressSend += delegate(IpRequestData a_IpRequestData) { Progress(a_IpRequestData as IpHttpClientData); };
                _IpRequestClient.OnProgressReceive += delegate(IpRequestData a_IpRequestData) { Progress(a_IpRequestData as IpHttpClientData); };

                while (true)
                {

                    // Blocking call; IpState on the data object afterwards tells whether the
                    // attempt completed.
                    _IpRequestClient.StartRequest(a_IpHttpClientData);

                    // Attempts total RetryOnFailCount + 1: with 2 the count falls to 1, 0 and then
                    // -1 over three failures, and the third ends with SocketError; with 0 a single
                    // failure aborts. Between attempts this thread sleeps
                    // RetryOnFailDelayMilliseconds.
                    if (a_IpHttpClientData.IpState == IpState.Complete)
                    {
                        //request successful

                        break;
                    }

                    //request failed, retry
                    if (--a_IpHttpClientData.RetryOnFailCount == -1)
                    {
                        //try aborted
                        a_IpHttpClientData.Error = IpHttpClientError.SocketError;
                        // Returning here skips parsing, so OnComplete is not raised for this
                        // request.
                        Error(a_IpHttpClientData);
                        return;
                    }

                    //wait
                    Thread.Sleep(a_IpHttpClientData.RetryOnFailDelayMilliseconds);
                }



                // Parsing starts by assuming the header fits in the first 1024 bytes; an empty
                // buffer is reported as NoResponse instead.
                if (a_IpHttpClientData.ResponseData.Count != 0)
                {
                    ParseHeader(a_IpHttpClientData, 1024);
                }
                else
                {
                    a_IpHttpClientData.Error = IpHttpClientError.NoResponse;
                    Error(a_IpHttpClientData); 
                }

            }
        }

        //------------------------------------------------------------
        void ParseHeader(IpHttpClientData a_IpHttpClientData, int a_AssumedHeaderSize)
        //------------------------------------------------------------
        {
            // The assumed size starts at 1024 and grows by 1024 per pass, so at most 32 passes
            // (1024 through 32768) run before a reply with no blank line throws here.
            if (a_AssumedHeaderSize > 32 * 1024)
            {
                System.Diagnostics.Debugger.Break();
                throw (new Exception("Unrealistic HTTP Header size!"));
            }

            int l_ByteArrayStartIndex;
            int l_ByteArrayLength;
            // Get exposes the buffer with a start offset and a valid length, so only
            // l_ByteArrayLength bytes from l_ByteArrayStartIndex are reply data.
            byte[] l_ResponseData = a_IpHttpClientData.ResponseData.Get(out l_ByteArrayStartIndex, out l_ByteArrayLength);

            int l_ASCIISubStringLength = a_AssumedHeaderSize;

            // Clamping keeps GetString inside the received bytes when the reply is shorter than
            // the assumed header size.
            if (l_ByteArrayLength < l_ASCIISubStringLength)
            {
                l_ASCIISubStringLength = l_ByteArrayLength;
            }

            // Despite its name the text is decoded as UTF-8; a multi-byte character cut at the
            // size limit decodes to a replacement character.
            string l_ASCIISubString = Encoding.UTF8.GetString(l_ResponseData, l_ByteArrayStartIndex, l_ASCIISubStringLength);             


            if (a_IpHttpClientData.JustCheckHeader)
            {
                // Only the first two fields are needed: for "HTTP/1.1 200 OK\r\n..." field 0 is
                // "HTTP/1.1" and field 1 is "200"; later fields still hold line breaks and are
                // ignored.
                var l_Fields = l_ASCIISubString.Split(new char[] { (char)32 });
                a_IpHttpClientData.HttpVersion = l_Fields[0];
                int l_CheckStatusCode;
                if (l_Fields.Length >= 2 && int.TryParse(l_Fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out l_CheckStatusCode))
                {
                    a_IpHttpClientData.StatusCode = l_CheckStatusCode;
                }
                // A status of 400 or above is logged and breaks into an attached debugger, but
                // OnComplete is still raised.
                if (a_IpHttpClientData.StatusCode >= 400)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }

                    Lib.Log(a_IpHttpClientData.Url + " - Status: " + a_IpHttpClientData.StatusCode);
                }
                Lib.Log(a_IpHttpClientData.StatusCode + " - (Socket header) - " + a_IpHttpClientData.Url);

                if (OnComplete != null)
                {
                    OnComplete(a_IpHttpClientData);
                }

                return;
            }

            //index of end of header
            int l_EOH;
            // The header ends at the first blank line, CRLF CRLF, and only text within the assumed
            // size is searched.
            l_EOH = l_ASCIISubString.IndexOf("\r\n\r\n", StringComparison.InvariantCultureIgnoreCase);

            // A header longer than the assumed size, e.g. 1500 bytes, has no terminator within the
            // first 1024 and is searched again with 2048.
            if (l_EOH == -1)
            {
                //increase assumed header size
                ParseHeader(a_IpHttpClientData, a_AssumedHeaderSize + 1024);

                return;
            }

            // A new dictionary on each parse, so field names from an earlier reply are not kept.
            a_IpHttpClientData.ResponseHeaderFields = new Dictionary<string, string>();

            string l_HeaderString = l_ASCIISubString.Substring(0, l_EOH);

            // Splitting on LF and trimming each line drops the CR, so both CRLF and bare LF line
            // ends work.
            var l_Lines = l_HeaderString.Split(new char[] { '\n' });

            bool l_FirstLine = true;
            foreach (string l_Line in l_Lines)
            {
                var l_LineTrim = l_Line.Trim();
                // The first line is the status line and never becomes a header field.
                if (l_FirstLine)
                {
                    string[] l_HttpStatusLineParams = l_LineTrim.Split(new char[] { (char)32 });

                    /*
                     * Example:
                     * HTTP/1.1 200 OK
                     */
                    if (l_HttpStatusLineParams.Count() >= 2)
                    {
                        a_IpHttpClientData.HttpVersion = l_HttpStatusLineParams[0];
                        int l_StatusCode;
                        // A non-numeric status leaves StatusCode at its previous value.
                        if (int.TryParse(l_HttpStatusLineParams[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out l_StatusCode))
                        {
                            a_IpHttpClientData.StatusCode = l_StatusCode;
                        }
                    }

                    // The reason phrase is every field after the status code, joined with spaces
                    // again, so "404 Not Found" is stored as "Not Found".
                    if (l_HttpStatusLineParams.Count() >= 3)
                    {
                        a_IpHttpClientData.ReasonPhrase = string.Join(" ", l_HttpStatusLineParams, 2, l_HttpStatusLineParams.Length - 2);
                    }

                    l_FirstLine = false;
                    continue;
                }

                var l_HeaderParams = l_LineTrim.Split(new char[] { ':' }, 2);
                if (l_HeaderParams.Length < 2)
                {
                    continue;
                }
                // Names are lower-cased so the lookups and cases below match regardless of the
                // server's casing.
                var l_FieldName = l_HeaderParams[0].Trim().ToLower();
                var l_FieldValue = l_HeaderParams[1].Trim();
                string l_ExistingValue;
                // Repeated fields are joined, e.g. two Set-Cookie lines "a" and "b" become "a, b".
                if (a_IpHttpClientData.ResponseHeaderFields.TryGetValue(l_FieldName, out l_ExistingValue))
                {
                    a_IpHttpClientData.ResponseHeaderFields[l_FieldName] = l_ExistingValue + ", " + l_FieldValue;
                }
                else
                {
                    a_IpHttpClientData.ResponseHeaderFields.Add(l_FieldName, l_FieldValue);
                }
                switch (l_FieldName)
                {
                    case "content-length":
                        long l_ResponseLength;
                        // An unparsable Content-Length leaves ResponseLength unchanged.
                        if (long.TryParse(l_FieldValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_ResponseLength))
                        {
                            a_IpHttpClientData.ResponseLength = l_ResponseLength;
                        }
                        break;
                    case "content-type":
                        a_IpHttpClientData.ContentType = l_FieldValue;
                        break;
                    case "content-encoding":
                        a_IpHttpClientData.ContentEncoding = l_FieldValue;
                        break;

                }

                

            }

            //index of first data after header; l_EOH counts characters, the data index counts bytes
            int l_FirstDataIndex = Encoding.UTF8.GetByteCount(l_HeaderString) + 4;
            // Example: a 100-character header holding one 2-byte UTF-8 character counts 101 bytes,
            // so the body starts at byte 105, after the four CRLF CRLF bytes.
            a_IpHttpClientData.ResponseData.StartIndex = l_FirstDataIndex;

            string l_TransferEncoding;
            // Transfer-Encoding is matched case-insensitively and by substring, so "gzip, chunked"
            // also counts as chunked.
            if (a_IpHttpClientData.ResponseHeaderFields.TryGetValue("transfer-encoding", out l_TransferEncoding) && l_TransferEncoding.ToLower().Contains("chunked"))
            {
                // The decoded body replaces ResponseData, so handlers see the payload without the
                // chunk framing.
                a_IpHttpClientData.ResponseData = DecodeChunked(a_IpHttpClientData.ResponseData.GetSingleArray());
            }

            // Error bodies are copied into ErrorBody as text; OnComplete still follows, so callers
            // tell failure apart by StatusCode.
            if (a_IpHttpClientData.StatusCode >= 400)
            {
                //when status code indicates error, read body as text
                a_IpHttpClientData.ErrorBody = a_IpHttpClientData.ResponseData.GetSingleArray().ToStringUtf8();

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
            }

            //parse success!
            Lib.Log(a_IpHttpClientData.StatusCode + " - (Socket) - " + a_IpHttpClientData.Url);

            if (OnComplete != null)
            {
                OnComplete(a_IpHttpClientData);
            }
        }

        /// <summary>
        /// Decodes a chunked body: each chunk is a hex size line, the data and a line end, until
        /// the chunk of size 0.
        /// </summary>
        internal static AutoGrowArray DecodeChunked(byte[] a_Chunked)
        {
            var l_Body = new AutoGrowArray(8192);
            int l_Index = 0;
            int l_LineEnd;
            // Stops when the input is used up or no further LF exists, returning the chunks
            // collected so far.
            while (l_Index < a_Chunked.Length && (l_LineEnd = Array.IndexOf(a_Chunked, (byte)'\n', l_Index)) >= 0)
            {
                // The text up to the LF, cut at any ';' extension and trimmed of its CR, is parsed
                // as hex; e.g. "1a\r" gives 26, and a non-hex line throws FormatException.
                int l_ChunkSize = int.Parse(Encoding.ASCII.GetString(a_Chunked, l_Index, l_LineEnd - l_Index).Split(';')[0].Trim(), NumberStyles.HexNumber);
                if (l_ChunkSize == 0)
                {
                    break;
                }
                // Skip and Take copy at most l_ChunkSize bytes, fewer if the input ends early.
                l_Body.Add(a_Chunked.Skip(l_LineEnd + 1).Take(l_ChunkSize).ToArray());
                // Skips the size line, the data and its two-byte CRLF: for
                // "5\r\nhello\r\n0\r\n\r\n" the LF is at 2, "hello" is copied and the next index
                // is 2 + 1 + 5 + 2 = 10, where "0" ends decoding.
                l_Index = l_LineEnd + 1 + l_ChunkSize + 2;
            }
            return l_Body;
        }

        //------------------------------------------------------------
        void AddRequestAttributes(StringBuilder a_StringBuilder, IpHttpClientData a_IpHttpClientData)
        //------------------------------------------------------------
        {
            // Writes each field as "Name: Value" followed by CRLF.
            foreach (var l_Field in a_IpHttpClientData.RequestHeaderFields)
            {
                a_StringBuilder.Append(l_Field.Key);
                a_StringBuilder.Append(": ");
                a_StringBuilder.Append(l_Field.Value);
                a_StringBuilder.Append(c_NewLine);
            }
        }

        //------------------------------------------------------------
        public static string GetStringFromBytes(List<byte[]> a_Data)
        //------------------------------------------------------------
        {
            StringBuilder l_Result = new StringBuilder();

            foreach (var l_Bytes in a_Data)
            {
                // Each array is decoded on its own, so a UTF-8 character must not be split across
                // two arrays or it decodes to replacement characters.
                string l_String = Encoding.UTF8.GetString(l_Bytes, 0, l_Bytes.Length);
                l_Result.Append(l_String);
            }


            return l_Result.ToString();
        }

        //------------------------------------------------------------
        public static byte[] GetSingleArray(List<byte[]> a_Data)
        //------------------------------------------------------------
        {
            // Null or empty input gives null rather than an empty array.
            if (a_Data == null || a_Data.Count == 0)
            {
                return null;
            }

            // With one element that same array is returned, not a copy.
            var l_Result = a_Data[0];

            if (a_Data.Count > 1)
            {
                for (int l_Index = 1; l_Index < a_Data.Count; l_Index++)
                {
                    // Each further array is appended in list order.
                    l_Result = l_Result.Append(a_Data[l_Index]); 
                }
            }

            return l_Result;
        }

        /// <summary>
        /// HTTP line terminator used for the request line, each header field and the closing blank
        /// line.
        /// </summary>
        const string c_NewLine = "\r\n";

        //------------------------------------------------------------
        public void Dispose()
        //------------------------------------------------------------
        {
            // Set only once StartRequest gets past the network check; otherwise there is nothing
            // to dispose.
            if (_IpRequestClient != null)
            {
                _IpRequestClient.Dispose();
            }
        }
    }

    /// <summary>
    /// Per-request settings and results shared with the socket client; the timeouts start at 15000
    /// ms connect, 130000 ms send and 2 * 80 * 1000 = 160000 ms receive.
    /// </summary>
    public class IpRequestData
    {  
        int _ConnectTimeoutMilliseconds = 15 * 1000;
        int _SendTimeoutMilliseconds = 130 * 1000;
        int _ReceiveTimeoutMilliseconds = 2 * 80 * 1000;

        public object Tag { get; set; }

        /// <summary>
        /// Do not connect to server, just take care about counter (optimal use for upload speed calculation)
        /// </summary>
        public bool JustMeasureUpload { get; set; }

        /// <summary>
        /// don't use HTTP POST, just download response until reached to the end (optimal use for download speed calculation)
        /// </summary>
        public bool JustMeasureDownload { get; set; }

        /// <summary>
        /// don't download response after header(optimal use for none-stop download speed calculation)
        /// </summary>
        public bool JustCheckHeader { get; set; }

        /// <summary>
        /// Download is canceled if the byte block received from the end of server data 
        /// </summary>
        public byte[] DownloadUntilByteBlock { get; set; }

        /// <summary>
        /// Read by StartRequest after each attempt; Complete ends the retry loop.
        /// </summary>
        public IpState IpState { get; set; }
        public System.Net.Sockets.SocketError SocketError { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// Set by StartRequest from the URL before sending.
        /// </summary>
        public int Port { get; set; }

        public bool DynamicBlockIncrease { get; set; }


        public int ConnectMilliseconds { get; set; }
        public int ConnectTimeoutMilliseconds
        {
            get { return _ConnectTimeoutMilliseconds; }
            set { _ConnectTimeoutMilliseconds = value; }
        }


        //Send
        public byte[] BytesToSend { get; set; }
        public long BytesSent { get; set; }
        /// <summary>
        /// 0 means unset; StartRequest fills it in from the network type.
        /// </summary>
        public int SendBlockSize { get; set; }
        public int SendMilliseconds { get; set; }
        public int SendTimeoutMilliseconds
        {
            get { return _SendTimeoutMilliseconds; }
            set { _SendTimeoutMilliseconds = value; }
        }

        //Receive
        public AutoGrowArray ResponseData { get; set; }
        public long BytesReceived { get; set; }
        /// <summary>
        /// Forced to 20 for header checks and upload measurement; otherwise 0 is filled in from the
        /// network type.
        /// </summary>
        public int ReceiveBlockSize { get; set; }
        public int ReceiveMilliseconds { get; set; }
        public int ReceiveTimeoutMilliseconds
        {
            get { return _ReceiveTimeoutMilliseconds; }
            set { _ReceiveTimeoutMilliseconds = value; }
        }


    }


}
