/*
 * Sends one HTTP/1.1 GET or POST over SocketRequestResponseClient and parses the raw response it
 * returns. StartRequest picks a receive segment size from the network type, builds the request
 * line and headers by hand, appends any PostData and passes the bytes to the socket client. That
 * client's error, progress and completion callbacks are forwarded as this class's events, tagged
 * with Id. On completion the header is decoded from the start of the buffer and its status line
 * and a few fields are parsed. The buffer's StartIndex is then moved past the header, and a
 * chunked body is decoded before OnComplete. In check mode only the status line is read, and
 * OnComplete gets no data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Framework.Extension;
using Framework;

namespace Framework.Internet
{
	public class SocketHttpClient : IDisposable
	{
		public string Id { get; set; }

		/// <summary>
		/// Stays set across requests, so a non-empty PostData makes every later StartRequest on
		/// this instance a POST with Content-Length.
		/// </summary>
		public byte[] PostData { get; set; }
		public bool JustMeasureDownload { get; set; }
		public bool JustCheckHeader { get; set; }

		/// <summary>
		/// The events start with empty delegates, so they can be raised without null checks.
		/// </summary>
		public event Action<SocketHttpClientError, string> OnError = delegate { };
		public event Action<AutoGrowArray, HttpResponseInfo, string> OnComplete = delegate { };
		public event Action<long, string> OnProgress = delegate { };

		private void Error(SocketHttpClientError a_SocketHttpClientError)
		{
			OnError(a_SocketHttpClientError, Id);
		}

		private void SocketRequestResponseClientOnOnProgress(long a_BytesTransferred)
		{
			OnProgress(a_BytesTransferred, Id);
		}

		/// <summary>
		/// Every socket-level error is reported as SocketError; the callback's error kind and
		/// message are not passed on.
		/// </summary>
		private void SocketRequestResponseClientOnOnError(SocketCallbackError a_Error, string a_Message)
		{
			Error(SocketHttpClientError.SocketError);
		}

		public void Post(string a_Url, byte[] a_PostData)
		{
			PostData = a_PostData;

			StartRequest(a_Url);
		}

		public void Get(string a_Url, bool a_JustMeasureDownload = false)
		{
			JustMeasureDownload = a_JustMeasureDownload;
			
			StartRequest(a_Url);
		}

		/// <summary>
		/// Sets JustCheckHeader, which stays true for later requests on this instance and sets the
		/// receive segment to 20.
		/// </summary>
		public void Check(string a_Url)
		{
			JustCheckHeader = true;
			StartRequest(a_Url);
		}

		public void Cancel()
		{
			if (_SocketRequestResponseClient != null)
			{
				_SocketRequestResponseClient.Cancel();
			}
		}

		private string _Url;
		private SocketRequestResponseClient _SocketRequestResponseClient;

		private const string c_NewLine = "\r\n";

		public void StartRequest(string a_Url)
		{
			_Url = a_Url;
			int receiveSegmentSize = 512*1024;
			if (JustCheckHeader)
			{
				receiveSegmentSize = 20;
			}
			else
			{
				switch (Net.NetworkType.Get())
				{
					case Net.NetworkTypes.NotConnected:
						// Without a network no request is sent.
						Error(SocketHttpClientError.NotConnected);
						return;
					case Net.NetworkTypes.Mobile2G:
						receiveSegmentSize = 4*1024;
						break;
					case Net.NetworkTypes.Mobile3G:
						receiveSegmentSize = 128*1024;
						break;
					case Net.NetworkTypes.Mobile4G:
						receiveSegmentSize = 256*1024;
						break;
				} 
			}
			// The client of an earlier request on this instance is released before it is replaced.
			Dispose();
			_SocketRequestResponseClient = new SocketRequestResponseClient(receiveSegmentSize);
			_SocketRequestResponseClient.OnError += new OnErrorCallback(SocketRequestResponseClientOnOnError);
			_SocketRequestResponseClient.OnGetCompleted += new OnCompletedCallback(SocketRequestResponseClientOnOnGetCompleted);
			_SocketRequestResponseClient.OnProgress += new OnProgressCallback(SocketRequestResponseClientOnOnProgress);

			var url = new Uri(a_Url);
			var enc = Encoding.UTF8;

			string fileName = url.AbsolutePath + url.Query;

			// The leading slash is removed because the request line supplies its own.
			if (fileName.StartsWith("/"))
			{
				fileName = fileName.Substring(1);
			}

			bool isPost = PostData != null && PostData.Length > 0;

			var method = isPost ? "POST" : "GET";

			var requestString = new StringBuilder();

			requestString.Append(method);
			requestString.Append(" /");
			requestString.Append(fileName);
			requestString.Append(" HTTP/1.1");
			requestString.Append(c_NewLine);
			AddHttpAttribute(requestString, "Host", url.Authority);
			// "Connection: Close" makes the server end the stream after one response, which marks
			// the end of the body since no keep-alive handling is done.
			AddHttpAttribute(requestString, "Connection", "Close");

			if (isPost)
			{
				// Content-Length counts the PostData bytes, which are appended after the blank
				// line that ends the header.
				AddHttpAttribute(requestString, "Content-Length", PostData.Length.ToString(CultureInfo.InvariantCulture));
			}
			requestString.Append(c_NewLine);
			byte[] requestBytes = enc.GetBytes(requestString.ToString());
			if (isPost)
			{
				requestBytes = requestBytes.Append(PostData);
			}

			int port = url.Port;

			_SocketRequestResponseClient.SendRequest(url.Host, port, requestBytes, JustMeasureDownload, JustCheckHeader);
		}

		/// <summary>
		/// Number of bytes first decoded as header; it grows by 1024 each time the blank line is
		/// not found, and the larger value is kept for later responses on this instance.
		/// </summary>
		private int _AssumedHeaderSize = 1024;

		private void AddHttpAttribute(StringBuilder a_StringBuilder, string a_Name, string a_Value)
		{
			a_StringBuilder.Append(a_Name);
			a_StringBuilder.Append(": ");
			a_StringBuilder.Append(a_Value);
			a_StringBuilder.Append(c_NewLine);
		}

		/// <summary>
		/// Decodes up to _AssumedHeaderSize bytes from the range returned by Get and parses them as
		/// the status line and headers.
		/// </summary>
		private void SocketRequestResponseClientOnOnGetCompleted(AutoGrowArray a_HttpResponse, string a_HostName, int a_ClientId)
		{
			if (a_HttpResponse == null || a_HttpResponse.Count == 0)
			{
				Error(SocketHttpClientError.NoResponse);
				return;
			}

			int startindex;
			int length;

			byte[] headerBytes = a_HttpResponse.Get(out startindex, out length);

			int maxHeaderSize = _AssumedHeaderSize;

			if (length < _AssumedHeaderSize)
			{
				maxHeaderSize = length;
			}
			
			// Example: with 3000 bytes received, the first try decodes 1024 bytes. If those lack
			// the blank line, the method calls itself with 2048 and then 3072, which is capped at
			// 3000.
			string header = Encoding.UTF8.GetString(headerBytes, startindex, maxHeaderSize);

			var headerInfo = new HttpResponseInfo();

			// Check mode takes the version and status code from the first two space-separated
			// words and completes with no data.
			if (JustCheckHeader)
			{
				string[] headerParams = header.Split(' ');

				headerInfo.HttpVersion = headerParams[0];
				headerInfo.StatusCode = int.Parse(headerParams[1]);

				if (headerInfo.StatusCode >= 400)
				{
					// Statuses of 400 and above break into an attached debugger and are logged
					// with the URL.
					if (System.Diagnostics.Debugger.IsAttached)
					{
						System.Diagnostics.Debugger.Break();
					}
					Lib.Log(_Url + " - Status: " + headerInfo.StatusCode);
				}

				Lib.Log(headerInfo.StatusCode + " - (Socket header) - " + _Url);

				OnComplete(null, headerInfo, Id);
				return;
			}

			// The blank line is searched for only within the decoded prefix.
			int separatorIndex = header.IndexOf("\r\n\r\n", StringComparison.InvariantCultureIgnoreCase);

			if (separatorIndex == -1)
			{
				// If the whole response was already decoded and still has no blank line, growing
				// the prefix cannot help.
				if (maxHeaderSize >= length)
				{
					Error(SocketHttpClientError.NoResponse);
					return;
				}
				_AssumedHeaderSize += 1024;
				SocketRequestResponseClientOnOnGetCompleted(a_HttpResponse, a_HostName, a_ClientId);
				return;
			}

			string[] headerLines = header.Substring(0, separatorIndex).Split('\n');

			bool isFirstLine = true;
			bool isChunked = false;

			// HTTP 1.1 200 OK
			// Content-Length: 4
			// Content-Type: text/plain

			foreach (string headerLine in headerLines)
			{
				string trimmedLine = headerLine.Trim();

				if(isFirstLine)
				{
					var segments = trimmedLine.Split(' ');
					if(segments.Count() >= 2)
					{
						headerInfo.HttpVersion = segments[0];
						headerInfo.StatusCode = int.Parse(segments[1]);
					}
					if(segments.Count() >= 3)
					{
						// The reason phrase is every word after the status code, joined with spaces
						// again, so "Not Found" stays "Not Found".
						headerInfo.ReasonPhrase = string.Join(" ", segments, 2, segments.Length - 2);
					}
					isFirstLine = false;
				}
				else
				{
					string[] lineParts = trimmedLine.Split(':');
					string name = lineParts[0].Trim().ToLower();
					string value = lineParts[1].Trim();

					// Names are compared in lower case, and headers other than these four are
					// ignored.
					switch (name)
					{
						case "content-length":
							headerInfo.ContentLength = long.Parse(value);
							break;
						case "content-type":
							headerInfo.ContentType = value;
							break;
						case "content-encoding":
							headerInfo.ContentEncoding = value;
							break;
						case "transfer-encoding":
							// Only the presence of "chunked" is tested, in any letter case.
							isChunked = value.ToLower().Contains("chunked");
							break;
					}
				}
			}

			// Skips the four bytes of "\r\n\r\n" after the header's bytes, which differ from its
			// characters where the header holds multibyte UTF-8.
			int bodyStart = Encoding.UTF8.GetByteCount(header.Substring(0, separatorIndex)) + 4;
			// Example: a 38-byte ASCII header gives bodyStart 42, the first body byte.
			a_HttpResponse.StartIndex = bodyStart;

			if (isChunked)
			{
				// DecodeChunked returns a new array, so OnComplete then receives the decoded body
				// instead of the original buffer.
				a_HttpResponse = IpHttpClient.DecodeChunked(a_HttpResponse.GetSingleArray());
			}

			if (headerInfo.StatusCode >= 400)
			{
				if (System.Diagnostics.Debugger.IsAttached)
				{
					System.Diagnostics.Debugger.Break();
				}
			}

			Lib.Log(headerInfo.StatusCode + " - (Socket) - " + _Url );
			OnComplete(a_HttpResponse, headerInfo, Id);
		}

		/// <summary>
		/// Decodes each buffer as UTF-8 and joins the texts in list order; an empty list gives an
		/// empty string.
		/// </summary>
		public static string GetStringFromBytes(List<byte[]> a_Data)
		{
			var responseText = new StringBuilder();

			foreach (byte[] buffer in a_Data)
			{
			    string text = Encoding.UTF8.GetString(buffer, 0, buffer.Length);
			    responseText.Append(text);
			}

			return responseText.ToString();
		}

		/// <summary>
		/// Returns null for a null or empty list, the first array itself when there is only one,
		/// and otherwise all arrays joined in order through Append.
		/// </summary>
		public static byte[] GetSingleArray(List<byte[]> a_Data)
		{
			if (a_Data == null || a_Data.Count == 0)
			{
				return null;
			}

			byte[] resultBytes = a_Data[0];

			if (a_Data.Count > 1)
			{
				for (int index = 1; index < a_Data.Count; index++)
				{
					resultBytes = resultBytes.Append(a_Data[index]);
				}
			}

			return resultBytes;
		}

		/// <summary>
		/// Cancels and disposes the current socket client; StartRequest calls this before creating
		/// a new client.
		/// </summary>
		public void Dispose()
		{
			if (_SocketRequestResponseClient != null)
			{
				_SocketRequestResponseClient.Cancel();
				_SocketRequestResponseClient.Dispose();
			}
		}
	}
}
