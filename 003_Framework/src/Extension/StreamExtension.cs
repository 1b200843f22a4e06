using System.IO;

namespace Framework.Extension
{
    public static class StreamExtension
    {
        /// <summary>
        /// Reads from the current position until the stream ends, a_BlockSize bytes per read.
        /// </summary>
        public static byte[] ReadToEnd(this Stream a_Stream, int a_BlockSize)
        {
            using (var l_Target = new MemoryStream())
            {
                var l_Buffer = new byte[a_BlockSize];
                int l_Read;
                while ((l_Read = a_Stream.Read(l_Buffer, 0, l_Buffer.Length)) > 0)
                {
                    l_Target.Write(l_Buffer, 0, l_Read);
                }
                return l_Target.ToArray();
            }
        }

        public static byte[] ToArray(this Stream a_Stream)
        {
            return a_Stream.ReadToEnd(32768);
        }

        public static void WriteArray(this Stream a_Stream, byte[] a_Bytes)
        {
            a_Stream.Write(a_Bytes, 0, a_Bytes.Length);
        }

        /// <summary>
        /// The whole content, whatever the current position.
        /// </summary>
        public static string ToStringUtf8(this MemoryStream a_MemoryStream)
        {
            return a_MemoryStream.ToArray().ToStringUtf8();
        }
    }
}
