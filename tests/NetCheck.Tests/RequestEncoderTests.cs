/*
 * Reads the bytes that RequestEncoder.Create builds from a CallRequest as UTF-8 text to check each
 * field's layout. It also checks that the gzip string extensions produce real gzip and round-trip
 * non-ASCII text.
 */
using System;
using System.Text;
using Framework.Extension;
using ValreLin.Internal;
using ValreLin.MessageObjects;
using Xunit;

namespace NetCheck.Tests
{
    public class RequestEncoderTests
    {
        [Fact]
        public void FieldsAreQualifierValueAndZeroByte()
        {
            var l_Request = new CallRequest { FirstStart = true, AppKey = "key", AppVersion = "1.2", LaunchCount = 12, UsageTime = TimeSpan.FromSeconds(90) };

            var l_Text = Encoding.UTF8.GetString(RequestEncoder.Create(l_Request));

            // A true flag writes only its qualifier and the zero byte, and FirstStart comes first.
            Assert.StartsWith("fs\0", l_Text);
            Assert.Contains("\0apkey\0", l_Text);
            Assert.Contains("\0av1.2\0", l_Text);
            Assert.Contains("\0lc12\0", l_Text);
            // UsageTime is written in ticks: 90 s × 10,000,000 ticks per second = 900000000.
            Assert.Contains("\0ut900000000\0", l_Text);
            // Empty strings are left out with their qualifier; false flags write nothing.
            Assert.DoesNotContain("\0uk", l_Text);
            Assert.DoesNotContain("tr\0", l_Text);
        }

        [Fact]
        public void GzipRoundTripsText()
        {
            var l_Compressed = "Net Check äöü".GzipCompressString();

            // 0x1f is the first byte of the gzip header, so the output is gzip and not bare
            // deflate.
            Assert.Equal(0x1f, l_Compressed[0]);
            Assert.Equal("Net Check äöü", l_Compressed.GzipDecompressString());
        }
    }
}
