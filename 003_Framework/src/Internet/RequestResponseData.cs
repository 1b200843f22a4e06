/*
 * Holds the state of one socket request and its response: host and port, request bytes,
 * measure-only and check-only flags, receive counters, and a fresh AutoGrowArray for the received
 * data.
 */
namespace Framework.Internet
{
    public class RequestResponseData
    {
        public byte[] ReceiveBuffer { get; set; }
        public long TotalBytesReceived { get; set; }
        public int BytesReceived { get; set; }

        public AutoGrowArray ResultAutoArray { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public bool MeasureOnly { get; set; }
        public bool CheckOnly { get; set; }

        public byte[] RequestData { get; set; }

        public RequestResponseData()
        {
            ResultAutoArray = new AutoGrowArray(8192);

            TotalBytesReceived = 0;
            BytesReceived = -1;
        }
    }
}
