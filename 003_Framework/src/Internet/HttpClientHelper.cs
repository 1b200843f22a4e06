using System.Threading.Tasks;

namespace Framework.Internet
{
    /// <summary>
    /// One-call string downloads over HttpClient; the result is the DownloadCompletedEventArgs
    /// that HttpClient raises (Success, StringResult, StatusCode ...).
    /// </summary>
    public static class HttpClientHelper
    {
        /// <summary>
        /// The task ends when the request ends; a failed request is tried once more against
        /// a_FallbackUrl when one is given.
        /// </summary>
        public static Task<DownloadCompletedEventArgs> GetStringAsync(string a_Url, string a_FallbackUrl = null)
        {
            HttpClient l_HttpClient;
            return StartGetString(a_Url, a_FallbackUrl, out l_HttpClient).Task;
        }

        /// <summary>
        /// Waits at most a_TimeoutMilliseconds; a request still running then is aborted and an
        /// unsuccessful result is returned.
        /// </summary>
        public static DownloadCompletedEventArgs GetString(string a_Url, int a_TimeoutMilliseconds)
        {
            HttpClient l_HttpClient;
            var l_Task = StartGetString(a_Url, null, out l_HttpClient).Task;
            if (l_Task.Wait(a_TimeoutMilliseconds))
            {
                return l_Task.Result;
            }
            l_HttpClient.Abort();
            return new DownloadCompletedEventArgs { StatusMessage = "Timeout after " + a_TimeoutMilliseconds + " ms" };
        }

        private static TaskCompletionSource<DownloadCompletedEventArgs> StartGetString(string a_Url, string a_FallbackUrl, out HttpClient a_HttpClient)
        {
            var l_Result = new TaskCompletionSource<DownloadCompletedEventArgs>();
            a_HttpClient = new HttpClient { WebAdress = a_Url, WebAdressFallback = a_FallbackUrl };
            a_HttpClient.DownloadCompleted += (a_Sender, a_Args) => l_Result.TrySetResult(a_Args);
            a_HttpClient.StringResultGetBegin();
            return l_Result;
        }
    }
}
