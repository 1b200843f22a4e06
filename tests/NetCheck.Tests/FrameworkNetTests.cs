using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Stubs;
using Framework;
using Framework.Extension;
using Framework.Internet;
using Framework.Net;
using Xunit;

namespace NetCheck.Tests
{
    /// <summary>
    /// A TCP server on 127.0.0.1 (port chosen by the system) serving each connection with a_Serve.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads the chosen one from the started
        /// listener.
        /// </summary>
        private readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);

        public LocalServer(Action<NetworkStream> a_Serve)
        {
            _Listener.Start();
            // Accepts connections until Dispose stops the listener, which makes the waiting
            // AcceptTcpClient throw and ends this task.
            Task.Run(() =>
            {
                while (true)
                {
                    var l_Client = _Listener.AcceptTcpClient();
                    // The 20 s limit bounds how long a handler blocked on a read, such as a silent
                    // Http answer, holds its connection.
                    l_Client.ReceiveTimeout = 20000;
                    // Each connection runs on its own task, so a slow handler never delays the
                    // next accept; an IOException, such as a reset or the read timeout, just ends
                    // that connection, and the using block closes it.
                    Task.Run(() => { using (l_Client) { try { a_Serve(l_Client.GetStream()); } catch (IOException) { } } });
                }
            });
        }

        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public int Port { get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; } }

        public void Dispose() { _Listener.Stop(); }

        /// <summary>
        /// Reads one HTTP request and writes a_Respond(head, body); a null answer keeps the line silent
        /// until the client gives up (at most the 20 s receive timeout).
        /// </summary>
        public static LocalServer Http(Func<string, string, string> a_Respond)
        {
            return new LocalServer(a_Stream =>
            {
                var l_Head = new StringBuilder();
                // Reads one byte at a time up to the blank line, so no body byte is taken before
                // Content-Length is known; each byte becomes one char, which is enough for an
                // ASCII head.
                for (int l_Byte; !l_Head.ToString().EndsWith("\r\n\r\n") && (l_Byte = a_Stream.ReadByte()) >= 0;) l_Head.Append((char)l_Byte);
                // Substring(15) skips "Content-Length:" and int.Parse allows the space after it;
                // with no such header the length is 0 and the body empty.
                var l_Length = l_Head.ToString().Split("\r\n").Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(l => int.Parse(l.Substring(15))).FirstOrDefault();
                var l_Body = new byte[l_Length];
                // Read may return fewer bytes than asked, so it loops until the whole body is in.
                for (int l_Read = 0; l_Read < l_Length;) l_Read += a_Stream.Read(l_Body, l_Read, l_Length - l_Read);
                var l_Answer = a_Respond(l_Head.ToString(), Encoding.UTF8.GetString(l_Body));
                // For a null answer the handler waits for one more byte, which ends only when the
                // client closes or the 20 s read limit breaks the connection.
                if (l_Answer == null) a_Stream.ReadByte();
                else a_Stream.Write(Encoding.UTF8.GetBytes(l_Answer));
            });
        }

        public static string Reply(int a_Code, string a_Body, string a_Headers = "")
        {
            // Any code other than 200 gets the reason "Not Found"; Content-Length counts UTF-8
            // bytes, and each extra header must end in \r\n. Reply(200, "hello", "X-Test: 1\r\n")
            // gives the status line, Content-Length: 5, Connection: close, X-Test: 1, a blank line
            // and hello.
            return "HTTP/1.1 " + a_Code + (a_Code == 200 ? " OK" : " Not Found") + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(a_Body) + "\r\nConnection: close\r\n" + a_Headers + "\r\n" + a_Body;
        }

        /// <summary>
        /// GET answers "hello", POST echoes its body.
        /// </summary>
        public static LocalServer Echo()
        {
            // The X-Test value a:b holds a colon, so a client must split the header at its first
            // colon to read it back whole.
            return Http((h, b) => Reply(200, h.StartsWith("POST") ? b : "hello", "X-Test: a:b\r\n"));
        }

        public static string ClosedUrl()
        {
            // Takes a port the system just gave out and releases it, so a connect to the returned
            // address is normally refused because nothing listens there.
            var l_Listener = new TcpListener(IPAddress.Loopback, 0);
            l_Listener.Start();
            var l_Port = ((IPEndPoint)l_Listener.LocalEndpoint).Port;
            l_Listener.Stop();
            return "http://127.0.0.1:" + l_Port + "/";
        }
    }

    public class HttpClientTests
    {
        private static DownloadCompletedEventArgs Run(HttpClient a_Client, Action a_Start)
        {
            // The handler is added before the start so a completion raised at once is not missed,
            // and TrySetResult ignores any later completion.
            var l_Done = new TaskCompletionSource<DownloadCompletedEventArgs>();
            a_Client.DownloadCompleted += (s, e) => l_Done.TrySetResult(e);
            a_Start();
            // Waits at most 10 s, so a request that never completes fails the test instead of
            // hanging it.
            Assert.True(l_Done.Task.Wait(10000));
            return l_Done.Task.Result;
        }

        [Fact]
        public void GetReturnsStringAndHeaders()
        {
            string l_Head = null;
            using (var l_Server = LocalServer.Http((h, b) => { l_Head = h; return LocalServer.Reply(200, "hello", "X-Test: 1\r\n"); }))
            {
                var l_Client = new HttpClient { WebAdress = l_Server.Url + "file.txt", ReadResponseHeaderValues = true };
                var l_Result = Run(l_Client, l_Client.StringResultGetBegin);

                Assert.True(l_Result.Success);
                Assert.Equal(200, l_Result.StatusCode);
                Assert.Equal("hello", l_Result.StringResult);
                Assert.Equal("1", l_Result.ResponseHeaderValues["X-Test"]);
                // The client adds an nc query parameter to the GET address, and the test expects
                // it there.
                Assert.StartsWith("GET /file.txt?nc=", l_Head);
            }
        }

        [Fact]
        public void PostSendsAddedDataAndGivesBinaryResult()
        {
            string l_Head = null;
            using (var l_Server = LocalServer.Http((h, b) => { l_Head = h; return LocalServer.Reply(200, b); }))
            {
                var l_Client = new HttpClient { WebAdress = l_Server.Url };
                l_Client.AddPostData("a=1&");
                // Data added with AddPostData comes before the body given to
                // BinaryResultPostBegin, so the server echoes "a=1&" followed by "b=2".
                var l_Result = Run(l_Client, () => l_Client.BinaryResultPostBegin("b=2"));

                Assert.Equal("a=1&b=2", l_Result.BinaryResultList.Single().ToStringUtf8());
                Assert.Contains("application/x-www-form-urlencoded", l_Head);
            }
        }

        [Fact]
        public void HttpErrorGivesStatusAndErrorBody()
        {
            using (var l_Server = LocalServer.Http((h, b) => LocalServer.Reply(404, "missing")))
            {
                var l_Client = new HttpClient { WebAdress = l_Server.Url };
                var l_Result = Run(l_Client, l_Client.StringResultGetBegin);

                Assert.False(l_Result.Success);
                Assert.Equal(404, l_Result.StatusCode);
                Assert.Equal("missing", l_Result.ErrorResponseText);
            }
        }

        [Fact]
        public void FailureRetriesOnceAgainstFallback()
        {
            using (var l_Server = LocalServer.Echo())
            {
                // The primary address refuses the connection, so the success and the "hello" can
                // come only from the fallback.
                var l_Client = new HttpClient { WebAdress = LocalServer.ClosedUrl(), WebAdressFallback = l_Server.Url };
                var l_Result = Run(l_Client, l_Client.StringResultGetBegin);

                Assert.True(l_Result.Success);
                Assert.Equal("hello", l_Result.StringResult);
            }
        }

        [Fact]
        public void AbortEndsRunningRequest()
        {
            using (var l_Server = LocalServer.Http((h, b) => null))
            {
                var l_Client = new HttpClient { WebAdress = l_Server.Url };
                // The server stays silent, so only the abort ends the request within Run's wait.
                var l_Result = Run(l_Client, () => { l_Client.StringResultGetBegin(); Thread.Sleep(300); l_Client.Abort(); });

                Assert.False(l_Result.Success);
            }
        }

        [Fact]
        public void AbortDoesNotStartFallback()
        {
            using (var l_Server = LocalServer.Http((h, b) => null))
            using (var l_Fallback = LocalServer.Echo())
            {
                var l_Client = new HttpClient { WebAdress = l_Server.Url, WebAdressFallback = l_Fallback.Url };
                // The fallback would answer "hello" at once, so a success here would show that the
                // abort had started it.
                var l_Result = Run(l_Client, () => { l_Client.StringResultGetBegin(); Thread.Sleep(300); l_Client.Abort(); });

                Assert.False(l_Result.Success);
            }
        }

        [Fact]
        public void HelperGetsStringWithTimeout()
        {
            using (var l_Server = LocalServer.Echo())
            using (var l_Silent = LocalServer.Http((h, b) => null))
            {
                Assert.True(HttpClientHelper.GetString(l_Server.Url, 5000).Success);
                // The 300 ms limit against the silent server must end in failure, while the
                // answering server succeeds within 5000 ms.
                Assert.False(HttpClientHelper.GetString(l_Silent.Url, 300).Success);
            }
        }
    }

    public class SocketClientTests
    {
        [Fact]
        public void IpSocketClientExchangesFramedMessages()
        {
            using (var l_Server = new LocalServer(s =>
            {
                // The server reads exactly one 8-byte frame, the 4-byte length prefix and "ping",
                // writes it back unchanged and then closes, which raises OnDisconnect.
                var l_Frame = new byte[8];
                for (int l_Read = 0; l_Read < 8;) l_Read += s.Read(l_Frame, l_Read, 8 - l_Read);
                s.Write(l_Frame);
            }))
            {
                var l_Client = new IpSocketClient();
                var l_Received = new List<string>();
                var l_Disconnected = new ManualResetEventSlim();
                // Sending from OnConnected makes sure the socket is connected before the first
                // write.
                l_Client.OnConnected += () => l_Client.SendBytesAsync("ping".ToBytesUtf8());
                l_Client.OnDataReceived += d => l_Received.Add(d.ToStringUtf8());
                l_Client.OnDisconnect += l_Disconnected.Set;
                l_Client.StartClientAsync(new IpSocketData { Host = "127.0.0.1", Port = l_Server.Port });

                Assert.True(l_Disconnected.Wait(5000));
                Assert.Equal(new[] { "ping" }, l_Received);
            }
        }

        [Fact]
        public void IpSocketClientReportsRefusedConnect()
        {
            IpSocketData l_Error = null;
            var l_Client = new IpSocketClient();
            l_Client.OnError += d => l_Error = d;
            // Waits up to 5 s on the task StartClientAsync returns before reading what OnError
            // stored.
            l_Client.StartClientAsync(new IpSocketData { Host = "127.0.0.1", Port = new Uri(LocalServer.ClosedUrl()).Port }).Wait(5000);

            Assert.Equal(IpState.ConnectError, l_Error.IpState);
            Assert.Equal(SocketError.ConnectionRefused, l_Error.SocketError);
        }

        [Fact]
        public void AutoGrowArrayGrowsPullsAndCompacts()
        {
            // After both adds the data holds 4 prefix bytes, "abc" and "0123456789", 17 bytes in
            // an array made for 8, so it must grow.
            var l_Array = new AutoGrowArray(8);
            l_Array.Add(BitConverter.GetBytes(3).Append("abc".ToBytesUtf8()));
            l_Array.Add("0123456789".ToBytesUtf8());

            Assert.Equal(3, l_Array.PreviewFirstBytesAsInt());
            // The pull skips the 4-byte prefix and takes 3 bytes, "abc"; setting StartIndex to 9
            // then skips "0" and "1" at indexes 7 and 8, leaving "23456789", and a later add lands
            // after it.
            Assert.Equal("abc", l_Array.PullSingleArrayFromStart(3, 4).ToStringUtf8());
            l_Array.StartIndex = 9;
            Assert.Equal("23456789", l_Array.GetSingleArray().ToStringUtf8());
            l_Array.Add("X".ToBytesUtf8());
            Assert.Equal("23456789X", l_Array.GetSingleArray().ToStringUtf8());
        }

        [Fact]
        public void IpRequestClientReportsReceiveTimeout()
        {
            using (var l_Server = LocalServer.Http((h, b) => null))
            {
                // The server never answers, so the 300 ms receive limit must end the request with
                // ReceiveTimeout.
                var l_Data = new IpRequestClient().StartRequest(new IpRequestData { Host = "127.0.0.1", Port = l_Server.Port, BytesToSend = "GET / HTTP/1.1\r\n\r\n".ToBytesUtf8(), ReceiveBlockSize = 1024, ReceiveTimeoutMilliseconds = 300, ResponseData = new AutoGrowArray() });

                Assert.Equal(IpState.ReceiveTimeout, l_Data.IpState);
            }
        }

        /// <summary>
        /// Connects an IpSocketClient to a server run by a_Serve, sends a_Send once connected and
        /// hands each message to a_OnData until the connection ends or fails.
        /// </summary>
        private static IpSocketData Receive(Action<NetworkStream> a_Serve, Action<byte[]> a_OnData, byte[] a_Send = null)
        {
            // OnError also sets the event, so a failed connect ends the wait; the returned
            // IpSocketData carries the state and socket error the client stored.
            using (var l_Server = new LocalServer(a_Serve))
            {
                var l_Client = new IpSocketClient();
                var l_Data = new IpSocketData { Host = "127.0.0.1", Port = l_Server.Port };
                var l_Ended = new ManualResetEventSlim();
                l_Client.OnDataReceived += a_OnData;
                l_Client.OnConnected += () => { if (a_Send != null) l_Client.SendBytesAsync(a_Send); };
                l_Client.OnDisconnect += l_Ended.Set;
                l_Client.OnError += d => l_Ended.Set();
                l_Client.StartClientAsync(l_Data);
                Assert.True(l_Ended.Wait(10000));
                return l_Data;
            }
        }

        [Fact]
        public void IpSocketClientRaisesEveryMessageOfOneRead()
        {
            var l_Received = new List<string>();
            // Both frames arrive in one write, on a little-endian machine 1,0,0,0,'a' then
            // 2,0,0,0,'b','c', 11 bytes that one read can return whole, and each frame must still
            // be raised on its own.
            Receive(s => s.Write(BitConverter.GetBytes(1).Append("a".ToBytesUtf8()).Append(BitConverter.GetBytes(2)).Append("bc".ToBytesUtf8())), d => l_Received.Add(d.ToStringUtf8()));

            Assert.Equal(new[] { "a", "bc" }, l_Received);
        }

        [Fact]
        public void IpSocketClientReadsLongStreamInALoop()
        {
            // Reads that complete at once must not nest: the stack below each message stays flat.
            var l_Frame = BitConverter.GetBytes(4092).Append(new byte[4092]);
            // Each frame is 4 + 4092 = 4096 bytes and 2000 of them make 8192000 bytes, so many
            // reads find data waiting; the depth is the whole stack's frame count, test runner
            // included.
            int l_Count = 0, l_Depth = 0;
            Receive(s => s.Write(Enumerable.Repeat(l_Frame, 2000).SelectMany(f => f).ToArray()), d => { l_Count++; l_Depth = Math.Max(l_Depth, new System.Diagnostics.StackTrace().FrameCount); });

            Assert.Equal(2000, l_Count);
            Assert.True(l_Depth < 40, "depth " + l_Depth);
        }

        [Fact]
        public void IpSocketClientReportsConnectionReset()
        {
            // The server resets the line once the client's message shows it is connected.
            var l_Data = Receive(s => { s.ReadExactly(new byte[5]); s.Socket.Close(0); }, d => { }, "x".ToBytesUtf8());

            // The reset comes from Close(0): with a zero linger time the socket sends a reset
            // instead of an orderly close; the 5 bytes read are the 4-byte length and the one-byte
            // message "x".
            Assert.Equal(IpState.ReceiveError, l_Data.IpState);
            Assert.Equal(SocketError.ConnectionReset, l_Data.SocketError);
        }

        [Fact]
        public void IpRequestClientCountsEveryUploadBlock()
        {
            // The server reads and drops everything without answering, so sending only stops at
            // the 1 s send timeout.
            using (var l_Server = new LocalServer(s => s.CopyTo(Stream.Null)))
            {
                var l_Data = new IpRequestClient().StartRequest(new IpRequestData { Host = "127.0.0.1", Port = l_Server.Port, BytesToSend = new byte[10], SendBlockSize = 524288, SendTimeoutMilliseconds = 1000, JustMeasureUpload = true });

                Assert.Equal(IpState.SendTimeout, l_Data.IpState);
                // A block holds at most 524288 bytes, so more than that counts the payload and filler.
                Assert.True(l_Data.BytesSent > 524288, "sent " + l_Data.BytesSent);
            }
        }

        [Fact]
        public void IpRequestClientReadsBufferedResponseInALoop()
        {
            // Reads that complete at once must not nest: the stack below a progress event stays
            // flat however many blocks were already buffered.
            int l_Depth = 0, l_Base = new System.Diagnostics.StackTrace().FrameCount;
            using (var l_Server = LocalServer.Http((h, b) => LocalServer.Reply(200, new string('x', 4 * 1024 * 1024))))
            {
                var l_Client = new IpRequestClient();
                // Holding the client 300 ms in the send progress lets the answer pile up in the
                // socket before the first read, so reads complete at once.
                l_Client.OnProgressSend += d => Thread.Sleep(300);
                l_Client.OnProgressReceive += d => l_Depth = Math.Max(l_Depth, new System.Diagnostics.StackTrace().FrameCount);
                var l_Data = l_Client.StartRequest(new IpRequestData { Host = "127.0.0.1", Port = l_Server.Port, BytesToSend = "GET / HTTP/1.1\r\n\r\n".ToBytesUtf8(), ReceiveBlockSize = 65536, ResponseData = new AutoGrowArray() });

                Assert.Equal(IpState.Complete, l_Data.IpState);
                // The depth is measured from the test's own stack, so only frames added below it
                // count.
                Assert.True(l_Depth - l_Base < 50, "depth " + (l_Depth - l_Base));
            }
        }
    }

    public class NetInfoTests
    {
        [Fact]
        public void NicConfigCopyReportsEachChange()
        {
            var l_Old = new NicConfig { InternetSource = NicType.Wireless, WirelessInterfaceName = "A" };
            var l_New = new NicConfig { InternetSource = NicType.Mobile, WirelessInterfaceName = "A", MobileOperator = "Op" };
            var l_Reports = new List<string>();
            // Only changed properties are reported, with the old value first:
            // WirelessInterfaceName is the same and stays silent, and the unset MobileOperator
            // prints as empty.
            l_Old.CopyAndReportChange(l_New, (p, o, n) => l_Reports.Add(p + " " + o + ">" + n));

            Assert.Equal(new[] { "InternetSource Wireless>Mobile", "MobileOperator >Op" }, l_Reports);
            Assert.True(l_Old.Equals(l_New));
        }

        [Fact]
        public void NicConfigEqualsComparesListContentAndOperator()
        {
            Assert.True(new NicConfig().Equals(new NicConfig()));
            Assert.False(new NicConfig { MobileOperator = "A" }.Equals(new NicConfig { MobileOperator = "B" }));
        }
    }

    /// <summary>
    /// Clients that pick their block sizes from NetworkType.Get, and the network information, read
    /// from the device stand-in.
    /// </summary>
    [Collection("Device")]
    public class DeviceNetTests
    {
        /// <summary>
        /// Reads a device value by reflection from a "section.property" key, ignoring case, so
        /// "wifi.connected" reads property Connected of section Wifi on Device.State; invariant
        /// culture makes the text independent of the machine's culture.
        /// </summary>
        private static string Get(string a_Key)
        {
            var l_Flags = System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            var l_Parts = a_Key.Split('.');
            var l_Section = Device.State.GetType().GetProperty(l_Parts[0], l_Flags).GetValue(Device.State);
            return Convert.ToString(l_Section.GetType().GetProperty(l_Parts[1], l_Flags).GetValue(l_Section), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs a_Test with the device set to the key/value pairs, then sets the old values back.
        /// </summary>
        private static void OnDevice(Action a_Test, params string[] a_KeyValues)
        {
            // Keys and values alternate, so the array needs an even length. Each old value goes to
            // the front, so they are restored in reverse order, and a key set twice ends with the
            // value it had before the first set.
            var l_Old = new List<string[]>();
            for (int i = 0; i < a_KeyValues.Length; i += 2)
            {
                l_Old.Insert(0, new[] { a_KeyValues[i], Get(a_KeyValues[i]) });
                Device.Set(a_KeyValues[i], a_KeyValues[i + 1]);
            }
            try { a_Test(); }
            finally { l_Old.ForEach(o => Device.Set(o[0], o[1])); }
        }

        [Fact]
        public void IpHttpClientStaticCallsGetPostAndCheck()
        {
            using (var l_Server = LocalServer.Echo())
            {
                Assert.Equal(200, IpHttpClient.CheckUrl(l_Server.Url).StatusCode);
                Assert.Equal("hello", IpHttpClient.GetStringUtf8(l_Server.Url));
                Assert.Equal("data", IpHttpClient.PostBinary(l_Server.Url, "data".ToBytesUtf8()).ToStringUtf8());
            }
        }

        [Fact]
        public void IpHttpClientReportsStatusHeadersAndErrorBody()
        {
            using (var l_Server = LocalServer.Http((h, b) => LocalServer.Reply(404, "missing", "X-Test: a:b\r\n")))
            {
                IpHttpClientData l_Result = null;
                int l_Progress = 0;
                var l_Client = new IpHttpClient();
                l_Client.OnComplete += d => l_Result = d;
                l_Client.OnProgress += d => l_Progress++;
                l_Client.StartRequestAsync(new IpHttpClientData { Url = l_Server.Url }).Wait(5000);

                Assert.Equal(404, l_Result.StatusCode);
                Assert.Equal("Not Found", l_Result.ReasonPhrase);
                Assert.Equal("missing", l_Result.ErrorBody);
                // The header is looked up by "x-test" though the server sent "X-Test", and its
                // value "a:b" keeps its colon.
                Assert.Equal("a:b", l_Result.ResponseHeaderFields["x-test"]);
                Assert.True(l_Progress > 0);
            }
        }

        [Fact]
        public void IpHttpClientReportsRefusedConnection()
        {
            IpHttpClientData l_Error = null;
            var l_Client = new IpHttpClient();
            l_Client.OnError += d => l_Error = d;
            // The asserts follow at once, so the test expects StartRequest to raise OnError before
            // it returns.
            l_Client.StartRequest(new IpHttpClientData { Url = LocalServer.ClosedUrl() });

            Assert.Equal(IpState.ConnectError, l_Error.IpState);
            Assert.Equal(IpHttpClientError.SocketError, l_Error.Error);
        }

        [Fact]
        public void IpHttpClientStopsWithoutNetwork()
        {
            using (var l_Server = LocalServer.Echo())
            {
                var l_Events = new List<string>();
                var l_Client = new IpHttpClient();
                l_Client.OnError += d => l_Events.Add("error " + d.Error);
                l_Client.OnComplete += d => l_Events.Add("complete");
                var l_SocketClient = new SocketHttpClient();
                l_SocketClient.OnError += (e, id) => l_Events.Add("error " + e);
                l_SocketClient.OnComplete += (a, i, id) => l_Events.Add("complete");
                // With wifi off both clients must report NotConnected and never complete; the 500
                // ms pause lets the asynchronous client report before OnDevice turns wifi back on.
                OnDevice(() => { l_Client.StartRequest(new IpHttpClientData { Url = l_Server.Url }); l_SocketClient.Get(l_Server.Url); Thread.Sleep(500); }, "wifi.connected", "false");

                Assert.Equal(new[] { "error NotConnected", "error NotConnected" }, l_Events);
            }
        }

        [Fact]
        public void IpHttpClientDecodesChunkedBody()
        {
            // The body comes in chunks of 5 and 6 bytes, the second with an extension ";x=1" that
            // is ignored, ended by a 0-size chunk; joined they make the 11 bytes "hello world".
            using (var l_Server = LocalServer.Http((h, b) => "HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\nConnection: close\r\n\r\n5\r\nhello\r\n6;x=1\r\n world\r\n0\r\n\r\n"))
            {
                Assert.Equal("hello world", IpHttpClient.GetStringUtf8(l_Server.Url));
                Assert.Equal("hello world", Complete(c => c.Get(l_Server.Url)).Item1.GetSingleArray().ToStringUtf8());
            }
        }

        private static T Await<T>(Action<Action<T>> a_Start)
        {
            var l_Done = new TaskCompletionSource<T>();
            // Hands the start action a callback that completes the task, and waits at most 5 s for
            // it.
            a_Start(r => l_Done.TrySetResult(r));
            Assert.True(l_Done.Task.Wait(5000));
            return l_Done.Task.Result;
        }

        private static Tuple<AutoGrowArray, HttpResponseInfo> Complete(Action<SocketHttpClient> a_Start)
        {
            return Await<Tuple<AutoGrowArray, HttpResponseInfo>>(r => { var c = new SocketHttpClient(); c.OnComplete += (a, i, id) => r(Tuple.Create(a, i)); a_Start(c); });
        }

        [Fact]
        public void SocketHttpClientGetPostAndCheck()
        {
            using (var l_Server = LocalServer.Echo())
            {
                var l_Get = Complete(c => c.Get(l_Server.Url));
                Assert.Equal("hello", l_Get.Item1.GetSingleArray().ToStringUtf8());
                Assert.Equal(5, l_Get.Item2.ContentLength);
                Assert.Equal("data", Complete(c => c.Post(l_Server.Url, "data".ToBytesUtf8())).Item1.GetSingleArray().ToStringUtf8());
                var l_Check = Complete(c => c.Check(l_Server.Url));
                // Check gives no body array, only the response info with its status.
                Assert.Null(l_Check.Item1);
                Assert.Equal(200, l_Check.Item2.StatusCode);
            }
        }

        [Fact]
        public void SocketHttpClientReportsRefusedConnection()
        {
            // OnError passes the error name and the client's Id, here "x".
            var l_Error = Await<string>(r => { var c = new SocketHttpClient { Id = "x" }; c.OnError += (e, id) => r(e + " " + id); c.Get(LocalServer.ClosedUrl()); });

            Assert.Equal("SocketError x", l_Error);
        }

        [Fact]
        public void NetworkTypeFollowsDeviceLinks()
        {
            Assert.Equal(NetworkTypes.Wifi, NetworkType.Get());
            // Mobile with subtype EDGE counts as 2G, while turning off only wifi gives
            // NotConnected.
            OnDevice(() => Assert.Equal(NetworkTypes.Mobile2G, NetworkType.Get()), "wifi.connected", "false", "mobile.connected", "true", "mobile.subtypeName", "EDGE");
            OnDevice(() => Assert.Equal(NetworkTypes.NotConnected, NetworkType.Get()), "wifi.connected", "false");
        }

        [Fact]
        public void GetNicsReadsWifiAndMobile()
        {
            var l_Nics = NicInfo.GetNics();

            Assert.Equal(NicType.Wireless, l_Nics.InternetSource);
            Assert.Equal("HomeNet", l_Nics.WirelessInterfaceName);
            Assert.Equal(72000, l_Nics.WirelessBandwidthInKiloBit);
            Assert.True(l_Nics.MobileAvailable);
            Assert.Equal(">>Mobile_3G>Telco>LTE>0", NicInfo.GetNicsInfoString());
        }

        [Fact]
        public void GetNicsKeepsTechnologyOfNetworkType()
        {
            OnDevice(() => Assert.Equal(MobileTechnology.Mobile_2G, NicInfo.GetNics().MobileTechnology), "mobile.networkType", "Cdma", "mobile.subtypeName", "CDMA");
        }

        [Fact]
        public void GetNicsKeepsOperatorName()
        {
            OnDevice(() => Assert.Equal("Operator", NicInfo.GetNics().MobileOperator), "mobile.networkOperatorName", "Operator");
        }

        [Fact]
        public void CheckOnceReportsNewConfig()
        {
            var l_NicInfo = new NicInfo();
            var l_Complete = new ManualResetEventSlim();
            var l_Log = new List<string>();
            l_NicInfo.OnNetCheckStart += () => l_Log.Add("start");
            l_NicInfo.OnInternetSourceChanged += s => l_Log.Add("source " + s);
            l_NicInfo.NicConfigItemChange += (p, o, n) => l_Log.Add(p + " " + o + ">" + n);
            l_NicInfo.OnNetCheckComplete += (c, i, e, n) => l_Complete.Set();
            l_NicInfo.StartCheckOnce();

            Assert.True(l_Complete.Wait(5000));
            // OnNetCheckStart comes before any change report, and on a new NicInfo every value is
            // new, so WirelessInterfaceName is reported from empty to HomeNet.
            Assert.Equal("start", l_Log[0]);
            Assert.Contains("source Wireless", l_Log);
            Assert.Contains("WirelessInterfaceName >HomeNet", l_Log);
            Assert.Equal("HomeNet", l_NicInfo.CurrentNicConfig.WirelessInterfaceName);
            Assert.True(l_NicInfo.CurrentNicConfig.Equals(NicInfo.GetNics()));
        }

        [Fact]
        public void StartCheckRechecksOnTriggerUntilStopped()
        {
            OnDevice(() =>
            {
                var l_NicInfo = new NicInfo();
                var l_Complete = new AutoResetEvent(false);
                var l_Changes = new List<string>();
                l_NicInfo.OnMobileParameterChanged += (b, t, s) => l_Changes.Add(t + " " + s);
                l_NicInfo.OnNetCheckComplete += (c, i, e, n) => l_Complete.Set();
                l_NicInfo.StartCheck();
                Assert.True(l_Complete.WaitOne(5000));

                // Changing the network type and calling StartCheck again runs a second check; only
                // this switch from Umts to Edge is expected in the list, so the first check's
                // values are not reported as a change.
                Device.Set("mobile.networkType", "Edge");
                l_NicInfo.StartCheck();
                Assert.True(l_Complete.WaitOne(5000));
                l_NicInfo.StopCheck();

                Assert.Equal(new[] { "Mobile_2G Cellular_EDGE" }, l_Changes);
            }, "wifi.connected", "false", "mobile.connected", "true", "mobile.networkType", "Umts");
        }

        [Fact]
        public void StartCheckRunsAfterStopOrOneTimeCheckAndKeepsSignalDuringCheck()
        {
            // StopCheck on a NicInfo that never started must not throw.
            new NicInfo().StopCheck();
            var l_NicInfo = new NicInfo();
            var l_Complete = new AutoResetEvent(false);
            int l_Starts = 0;
            // The second start handler calls StartCheck while its check runs; the two completions
            // awaited after the StartCheck below show that this call is kept and runs one more
            // check.
            l_NicInfo.OnNetCheckStart += () => { if (++l_Starts == 2) l_NicInfo.StartCheck(); };
            l_NicInfo.OnNetCheckComplete += (c, i, e, n) => l_Complete.Set();
            l_NicInfo.StopCheck();
            l_NicInfo.StartCheckOnce();
            Assert.True(l_Complete.WaitOne(5000));

            l_NicInfo.StartCheck();
            Assert.True(l_Complete.WaitOne(5000));
            Assert.True(l_Complete.WaitOne(5000));
            l_NicInfo.StopCheck();
        }

        [Fact]
        public void NetworkChangeMonitorRaisesOnConnectivityBroadcast()
        {
            var l_Monitor = new NetworkChangeMonitor();
            var l_States = new List<NetworkState>();
            l_Monitor.NetworkStatusChanged += l_States.Add;
            l_Monitor.Start();
            // Turning wifi off and waiting for the UI thread gives Disconnected, and OnDevice's
            // restore followed by the wait below gives WifiConnected; after Stop the same toggle
            // adds nothing.
            OnDevice(UiThread.WaitIdle, "wifi.connected", "false");
            UiThread.WaitIdle();
            l_Monitor.Stop();
            OnDevice(UiThread.WaitIdle, "wifi.connected", "false");

            Assert.Equal(new[] { NetworkState.Disconnected, NetworkState.WifiConnected }, l_States);
        }

        [Fact]
        public void PhoneInfoReadsTelephonyThenSecureId()
        {
            // The user id is the SIM serial and the device id the telephony device id; when that
            // id is empty or phone-state access is denied, the secure Android id is used.
            Assert.Equal(Get("telephony.simSerial"), PhoneInfo.GetUserId());
            Assert.Equal(Get("telephony.deviceId"), PhoneInfo.GetDeviceUniqueId());
            OnDevice(() => Assert.Equal(Get("secure.androidId"), PhoneInfo.GetDeviceUniqueId()), "telephony.simSerial", "", "telephony.deviceId", "");
            OnDevice(() => Assert.Equal(Get("secure.androidId"), PhoneInfo.GetDeviceUniqueId()), "telephony.phoneStateDenied", "true");
        }
    }
}
