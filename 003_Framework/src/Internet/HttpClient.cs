/*
 * Sends one asynchronous HTTP GET or POST through HttpWebRequest and reports its outcome through
 * the DownloadCompleted event. A Begin method or BinaryGetAsync records the method, the post bytes
 * and whether request and response are text. CreateWebRequest then appends a cache-busting ticks
 * value and the UI culture to WebAdress and starts the request. For POST, RequestReady writes the
 * body before asking for the response. ResponseReady builds the event arguments from the response,
 * and HandleGetResponseException builds them for failures. Every path ends in CompleteCallback,
 * which can restart the request once against WebAdressFallback before raising the event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Framework.Extension;

namespace Framework.Internet
{
    public class HttpClient
    {
        /// <summary>
        /// Set by CreateWebRequest and cleared by CompleteCallback just before the event is raised,
        /// or by Abort; Abort acts only while it is true.
        /// </summary>
        public bool IsRequestRunning { get; set; }

        #region Request response data

        #region Events

        /// <summary>
        /// Raised from CompleteCallback on the thread that ran the completion path, or on the
        /// caller's thread when creating the POST stream fails synchronously; it is not raised
        /// while a fallback retry is running.
        /// </summary>
        public event DownloadCompletedHandler DownloadCompleted;

        #endregion

        /// <summary>
        /// When true, ResponseReady copies every header of a successful response into a
        /// name-to-value dictionary on the event arguments; error responses never carry headers.
        /// </summary>
        public bool ReadResponseHeaderValues { get; set; }

        /// <summary>
        /// Set when the fallback request starts or when Abort runs, so CompleteCallback retries at
        /// most once for the lifetime of this instance.
        /// </summary>
        private bool _FallbackUsed = false;

        /// <summary>
        /// Start is stamped on each CreateWebRequest and stop on each CompleteCallback, so after a
        /// fallback the measured time covers only the fallback attempt.
        /// </summary>
        private DateTime _RequestStart;
        private DateTime _RequestStop;

        public TimeSpan RequestResponseTime
        {
            get { return _RequestStop - _RequestStart; }
        }

        /// <summary>
        /// Bodies queued by AddPostData and by the single-argument Begin overloads; RequestReady
        /// writes them in order, and uses the ranged _PostBytes only when this list is empty.
        /// </summary>
        private readonly List<byte[]> _PostBytesList = new List<byte[]>();

        /// <summary>
        /// Changed in place by CreateWebRequest, which appends the nc and Culture parameters, and
        /// replaced by WebAdressFallback on retry.
        /// </summary>
        public string WebAdress { get; set; }

        public string WebAdressFallback { get; set; }

        public bool NoDispatch { get; set; }

        public object Context { get; set; }

        private const string c_PostMethod = "POST";
        private const string c_GetMethod = "GET";

        /// <summary>
        /// Body for the ranged BinaryResultPostBegin overload, written only when _PostBytesList is
        /// empty.
        /// </summary>
        private byte[] _PostBytes;
        private int _PostStartIndex;
        private int _PostLength;

        /// <summary>
        /// _IsStringRequest selects the form-urlencoded content type over octet-stream, and
        /// _IsStringResponse makes ResponseReady fill StringResult instead of BinaryResultList;
        /// neither is cleared once set.
        /// </summary>
        private bool _IsStringRequest;
        private bool _IsStringResponse;

        /// <summary>
        /// The response body arrives as a single array in BinaryResultList.
        /// </summary>
        public void BinaryGetAsync()
        {
            _RequestMethod = c_GetMethod;
            CreateWebRequest();
        }

        public void StringResultGetBegin()
        {
            _IsStringResponse = true;

            _RequestMethod = c_GetMethod;
            CreateWebRequest();
        }

        /// <summary>
        /// Sends a_Length bytes of a_PostData starting at a_StartIndex; if AddPostData was called
        /// first, the queued list is sent instead and these bytes are ignored.
        /// </summary>
        public void BinaryResultPostBegin(byte[] a_PostData, int a_StartIndex, int a_Length)
        {
            _PostBytes = a_PostData;
            _PostStartIndex = a_StartIndex;
            _PostLength = a_Length;

            _RequestMethod = c_PostMethod;
            CreateWebRequest();
        }

        /// <summary>
        /// a_PostData is queued after anything added by AddPostData, so the body is their
        /// concatenation in call order.
        /// </summary>
        public void BinaryResultPostBegin(byte[] a_PostData)
        {
            _PostBytesList.Add(a_PostData);

            _RequestMethod = c_PostMethod;
            CreateWebRequest();
        }

        /// <summary>
        /// Works like the byte overload but uses the form-urlencoded content type; the response
        /// still arrives as bytes.
        /// </summary>
        public void BinaryResultPostBegin(string a_PostData)
        {
            _IsStringRequest = true;
            _PostBytesList.Add(a_PostData.ToBytesUtf8());
            _RequestMethod = c_PostMethod;
            CreateWebRequest();
        }

        public void StringResultPostBegin(byte[] a_PostData)
        {
            _PostBytesList.Add(a_PostData);
            _IsStringResponse = true;
            _RequestMethod = c_PostMethod;
            CreateWebRequest();
        }

        public void StringResultPostBegin(string a_PostData)
        {
            _IsStringRequest = true;
            _PostBytesList.Add(a_PostData.ToBytesUtf8());
            _IsStringResponse = true;
            _RequestMethod = c_PostMethod;
            CreateWebRequest();
        }

        /// <summary>
        /// Queued bytes must be added before a Begin method, because RequestReady reads the list
        /// once the request stream is ready.
        /// </summary>
        public void AddPostData(byte[] a_bytes)
        {
            _PostBytesList.Add(a_bytes);
        }

        /// <summary>
        /// BitConverter uses the machine's byte order, so on little-endian hardware 1L is sent as
        /// 01 followed by seven zero bytes.
        /// </summary>
        public void AddPostData(long a_LongValue)
        {
            AddPostData(BitConverter.GetBytes(a_LongValue));
        }

        /// <summary>
        /// Adds four bytes in machine byte order.
        /// </summary>
        public void AddPostData(int a_IntValue)
        {
            AddPostData(BitConverter.GetBytes(a_IntValue));
        }

        public void AddPostData(string a_Data)
        {
            _PostBytesList.Add(a_Data.ToBytesUtf8());
        }


        protected void CreateWebRequest()
        {
            IsRequestRunning = true;

            _RequestStart = DateTime.Now;

            if (WebAdress.Contains("?"))
            {
                WebAdress += "&nc=";
            }
            else
            {
                WebAdress += "?nc=";
            }

            WebAdress += DateTime.Now.Ticks.ToString();

            WebAdress += "&Culture=" + Thread.CurrentThread.CurrentUICulture.Name;

            // The request is kept in the field so that Abort can reach the request in flight.
            _HttpWebRequest = (HttpWebRequest) WebRequest.Create(WebAdress);

            if (_RequestMethod == c_PostMethod)
            {
                try
                {
                    _HttpWebRequest.Method = c_PostMethod;
                    _HttpWebRequest.ContentType = _IsStringRequest ? "application/x-www-form-urlencoded" : "application/octet-stream";
                    // The request is passed as the async state; RequestReady and ResponseReady
                    // recover it from there rather than from the field.
                    _HttpWebRequest.BeginGetRequestStream(RequestReady, _HttpWebRequest);
                }
                catch (Exception e)
                {
                    var completeArgs = new DownloadCompletedEventArgs {StatusMessage = "Exception while creating POST request stream: " + e.Message};
                    CompleteCallback(completeArgs);
                }
            }
            else
            {
                _HttpWebRequest.Method = c_GetMethod;
                _HttpWebRequest.BeginGetResponse(ResponseReady, _HttpWebRequest);
            }
        }

        private HttpWebRequest _HttpWebRequest;

        /// <summary>
        /// Writes the body, closes the stream by disposing it, and then chains to ResponseReady;
        /// any failure here reaches CompleteCallback without a status code.
        /// </summary>
        protected void RequestReady(IAsyncResult a_AsyncResult)
        {
            var httpWebRequest = a_AsyncResult.AsyncState as HttpWebRequest;

            if (httpWebRequest == null)
            {
                CompleteCallback(new DownloadCompletedEventArgs{StatusMessage = @"AsyncResult is no HttpWebRequest in RequestReady!"});
                return;
            }

            try
            {
                using (var postStream = httpWebRequest.EndGetRequestStream(a_AsyncResult))
                {
                    if (_PostBytesList.Count > 0)
                    {
                        foreach (var postBytes in _PostBytesList)
                        {
                            postStream.Write(postBytes, 0, postBytes.Length);
                        }
                    }
                    else
                    {
                        // Reached only through the ranged overload, since GETs never come here.
                        postStream.Write(_PostBytes, _PostStartIndex, _PostLength);
                    }

                    postStream.Flush();
                }

                // The response is requested only after the request stream is closed, so the whole
                // body has been handed to HttpWebRequest first.
                httpWebRequest.BeginGetResponse(ResponseReady, httpWebRequest);
            }
            catch (Exception e)
            {
                var completeArgs = new DownloadCompletedEventArgs {StatusMessage = "Exception while sending request data: " + e.Message};
                CompleteCallback(completeArgs);
            }
        }

        /// <summary>
        /// Success is true for any response that EndGetResponse returns, because HttpWebRequest
        /// throws WebException for error statuses, and those go to HandleGetResponseException.
        /// </summary>
        protected void ResponseReady(IAsyncResult a_AsyncResult)
        {
            var httpWebRequest = a_AsyncResult.AsyncState as HttpWebRequest;

            if (httpWebRequest == null)
            {
                CompleteCallback(new DownloadCompletedEventArgs { StatusMessage = @"AsyncResult is no HttpWebRequest in ResponseReady!" });
                return;
            }

            DownloadCompletedEventArgs args;

            try
            {
                var response = (HttpWebResponse)httpWebRequest.EndGetResponse(a_AsyncResult);

                byte[] dataReceived;

                var responseStream = response.GetResponseStream();

                using (responseStream)
                {
                    dataReceived = responseStream.ReadToEnd(32 * 1024);
                }

                args = new DownloadCompletedEventArgs {Success = true, StatusCode = (int) response.StatusCode, StatusMessage = response.StatusDescription};

                if (ReadResponseHeaderValues)
                {
                    var responseHeaderValues = new Dictionary<string, string>();
                    // Enumerating Headers yields names that are unique in the collection, so Add
                    // never meets a duplicate key.
                    foreach (var header in response.Headers)
                    {
                        string name = header.ToString();
                        string value = response.Headers[name];
                        responseHeaderValues.Add(name, value);
                    }
                    args.ResponseHeaderValues = responseHeaderValues;
                }

                if (_IsStringResponse)
                {
                    args.StringResult = dataReceived.ToStringUtf8();
                }
                else
                {
                    args.BinaryResultList = new List<byte[]> {dataReceived};
                }
            }
            catch (Exception e)
            {
                HandleGetResponseException(e);
                return;
            }

            // Outside the try, so an exception from a DownloadCompleted handler is not taken for a
            // failed request.
            CompleteCallback(args);
        }

        /// <summary>
        /// For a WebException that carries an HTTP response, this takes the status code,
        /// description and body text; for any other exception it takes only the message. Success
        /// stays false, so CompleteCallback may still retry on the fallback.
        /// </summary>
        private void HandleGetResponseException(Exception a_Exception)
        {
            var args = new DownloadCompletedEventArgs {StatusMessage = a_Exception.Message};

            var webException = a_Exception as WebException;

            if (webException != null)
            {
                var response = webException.Response as HttpWebResponse;

                if (response != null)
                {
                    args.StatusCode = (int) response.StatusCode;
                    args.StatusMessage = response.StatusDescription;
                    // Set to empty first, so a failed body read leaves empty text rather than
                    // null; the empty catch keeps that read from ending the callback.
                    args.ErrorResponseText = string.Empty;

                    try
                    {
                        var responseStream = response.GetResponseStream();
                        using (responseStream)
                        {
                            byte[] dataReceived = responseStream.ReadToEnd(32 * 1024);

                            args.ErrorResponseText = dataReceived.ToStringUtf8();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            CompleteCallback(args);
        }

        /// <summary>
        /// Also called from CreateWebRequest's catch, so the event can be raised synchronously
        /// inside a Begin call when the POST stream cannot be started.
        /// </summary>
        private void CompleteCallback(DownloadCompletedEventArgs a_DownloadCompletedEventArgs)
        {
            _RequestStop = DateTime.Now;

            // Any failure but an abort retries once against the fallback address; only the second
            // outcome reaches DownloadCompleted, and _RequestStop is set again then.
            if (!a_DownloadCompletedEventArgs.Success && !_FallbackUsed && !String.IsNullOrEmpty(WebAdressFallback))
            {
                _FallbackUsed = true;

                WebAdress = WebAdressFallback;
                CreateWebRequest();
                return;
            }

            // Cleared before the handler runs, so a handler already sees the request as finished.
            IsRequestRunning = false;

            if (DownloadCompleted != null)
            {
                DownloadCompleted(this, a_DownloadCompletedEventArgs);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Cancels the request in flight; the pending callback then ends with a WebException, which
        /// reaches CompleteCallback as a failure and still raises DownloadCompleted.
        /// </summary>
        public void Abort()
        {
            try
            {
                if (IsRequestRunning)
                {
                    // The abort arrives as a failure, which must not start the fallback request.
                    _FallbackUsed = true;
                    _HttpWebRequest.Abort();
                    IsRequestRunning = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set by each Begin method before CreateWebRequest reads it to choose between the POST
        /// path and the GET path.
        /// </summary>
        private string _RequestMethod;

        #endregion
    }
}
