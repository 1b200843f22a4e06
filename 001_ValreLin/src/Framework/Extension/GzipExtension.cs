/*
 * Byte-array and string extension methods that gzip-compress and decompress entirely in memory
 * through SharpZipLib; the string variants convert through UTF-8 and call the byte-array versions.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using Framework.Extension;

namespace Framework.Extension
{
    internal static class GzipExtension
    {
        public static byte[] GzipCompress(this byte[] a_ArrayUncompressed)
        {
            using (var l_Target = new MemoryStream())
            {
                // The inner using must close before ToArray, because disposing the gzip stream
                // writes the footer; ToArray still returns the bytes even if the MemoryStream was
                // closed with it.
                using (var l_GzipStreamTarget = new GZipOutputStream(l_Target))
                {
                    l_GzipStreamTarget.WriteArray(a_ArrayUncompressed);
                }

                return l_Target.ToArray();
            }
        }

        public static byte[] GzipDecompress(this byte[] a_ArrayCompressed)
        {
            using (var l_Target = new MemoryStream())
            {
                using (var l_MemoryStreamSource = new MemoryStream(a_ArrayCompressed))
                {
                    using (var l_ZipInputStream = new GZipInputStream(l_MemoryStreamSource))
                    {
                        // CopyTo reads the whole decompressed stream into memory, so output size
                        // is bounded only by the input.
                        l_ZipInputStream.CopyTo(l_Target);
                    }
                }

                return l_Target.ToArray();
            }
        }

        public static byte[] GzipCompressString(this string a_StringUncompressed)
        {
            return a_StringUncompressed.ToBytesUtf8().GzipCompress();
        }

        /// <summary>
        /// Reverses GzipCompressString, so a string compressed there comes back unchanged here.
        /// </summary>
        public static string GzipDecompressString(this byte[] a_BytesCompressed)
        {
            return a_BytesCompressed.GzipDecompress().ToStringUtf8();
        }
    }
}
