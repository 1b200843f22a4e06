/*
 * Exercises several framework parts: the byte, number and string extensions, JSON, XML and
 * isolated-storage serialization, the RSA and AES helpers with the key store, the FinalFile
 * wrapper, and the activity helpers and analytics log of the booted app. Classes in the "Random"
 * collection share the product's Random. Those in "Device" share the booted app and XDG_DATA_HOME.
 * xUnit therefore runs each collection's classes one after another, while FinalFileTests has no
 * named collection. Device tests read the screen through the "dump" text of DeviceFixture.Run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Android.Stubs;
using Common.App.Base;
using Framework;
using Framework.Base;
using Framework.Extension;
using ValreLin.Internal;
using Xunit;

namespace NetCheck.Tests
{
    // Shares the product's one Random with CryptoTests, so the two never run at once.
    [Collection("Random")]
    public class ConversionTests
    {
        [Fact]
        public void BytesConvertToNumbersStringsAndArrays()
        {
            Assert.Equal(1234567890123L, BitConverter.GetBytes(1234567890123L).ToInt64());
            Assert.Equal(2.5, BitConverter.GetBytes(2.5).ToDouble());
            Assert.Equal(-2L, BitConverter.GetBytes((short)-2).ToInt16());
            // Each byte becomes two lower-case hex digits joined by the separator, so 10 gives 0a
            // and 255 gives ff.
            Assert.Equal("0a-ff", new byte[] { 10, 255 }.ToHexString("-"));
            // SubArray counts bytes, not characters: "xäb" is 4 UTF-8 bytes since ä takes two, so
            // dropping 1 byte removes just the x and the other 3 decode to "äb".
            Assert.Equal("äb", "xäb".ToBytesUtf8().SubArray(1).ToStringUtf8());
            Assert.Equal(new byte[] { 2, 3 }, new byte[] { 1, 2, 3, 4 }.SubArray(1, 2));
            Assert.True(new byte[] { 1 }.Append(new byte[] { 2 }).IsEqual(new byte[] { 1, 2 }));
            Assert.Equal(new byte[] { 1, 0, 0 }, new byte[] { 1 }.FastCopyNew(3, 0, true));
            Assert.True(new byte[3].AllZero());
            // The number's low byte is the first octet: 0x0100A8C0 holds the bytes C0, A8, 00, 01
            // from low to high, read as 192.168.0.1.
            Assert.Equal("192.168.0.1", 0x0100A8C0L.ToIpString());
            Assert.Equal("[Incorrect IP Bytes]", new byte[3].ToIpString());
        }

        [Fact]
        public void NumbersFormatAlignAndRandomize()
        {
            // 3 × 1024³ bytes is exactly 3 GB; passing true keeps the unit at MB, giving 3 × 1024
            // = 3072, and a value under 1 KB uses the word Byte.
            Assert.Equal("3 GB", (3L * 1024 * 1024 * 1024).ToGbMbOrKbString());
            Assert.Equal("3072 MB", (3L * 1024 * 1024 * 1024).ToGbMbOrKbString(true));
            Assert.Equal("2 KB", 2048.ToGbMbOrKbString());
            Assert.Equal("1 Byte", 1.ToGbMbOrKbString());
            // 1572864 is 1.5 × 1048576, so the fraction survives as 1.5 MB.
            Assert.Equal(1.5, 1572864L.ToMb());
            // The two-digit pair differs by 0.008 and still counts as equal, although rounding
            // each to two places would give 1.00 and 1.01; the three-digit pair differs by 0.002
            // and does not.
            Assert.True(1.004.Equals2DigitPrecision(1.012));
            Assert.False(1.0.Equals3DigitPrecision(1.002));
            Assert.Equal(12, 13.AlignToLower(4));
            Assert.Equal(16, 13.AlignToHigher(4));
            Assert.Equal(16, 16.GetRandomBytes().Length);
            Assert.DoesNotContain((byte)0, 4096.GetRandomBytesWithoutZero());
            Assert.Matches("^[0-9]{40}$", 40.RandomNumberString());
            Assert.InRange(3.Random(), 0, 3);
            Assert.True("  ".IsNullOrEmptyWithTrim());
        }

        [Fact]
        public void ToHourMinuteSecondStringWritesAllParts()
        {
            Assert.Equal("01:02:03", new TimeSpan(1, 2, 3).ToHourMinuteSecondString());
            Assert.Equal("02:03", new TimeSpan(0, 2, 3).ToHourMinuteSecondString());
        }

        [Fact]
        public void RandomStringsReachTheirLastCharacter()
        {
            // Thousands of draws make each character of a range all but certain to appear, so
            // these fail if a generator never produces the last character of its range.
            Assert.Contains('Z', 3000.RandomLetterString());
            Assert.Contains('9', 6000.RandomNumberLetterString());
            Assert.Contains('Z', 6000.RandomNumberLetterString());
            Assert.Contains('z', 3000.GetRandomString(RandomStringType.LowerCaseLettersOnly));
            Assert.Matches("^[0-9]+$", 3000.GetRandomString(RandomStringType.NumbersOnly));
        }

        [Fact]
        public void ToHexStringWithOffsetHandlesLargeArrays()
        {
            Assert.Equal("00 00", new byte[50000].ToHexString(" ", 49990, 2));
        }
    }

    /// <summary>
    /// In the "Device" collection because isolated storage follows XDG_DATA_HOME, which SettingsTests changes.
    /// </summary>
    [Collection("Device")]
    public class SerializationTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void JsonAndXmlRoundTrip()
        {
            var l_Sample = new Sample { Name = "Net", Count = 3 };

            var l_Json = l_Sample.SerializeJson();
            // The exact string pins both the property order, Count before Name rather than as
            // declared, and the absence of spaces.
            Assert.Equal("{\"Count\":3,\"Name\":\"Net\"}", l_Json);
            Assert.Equal("Net", l_Json.ToBytesUtf8().DeserializeJson<Sample>().Name);
            Assert.Equal(3, l_Sample.SerializeXml().DeserializeXml<Sample>().Count);
        }

        [Fact]
        public void IsolatedStorageSavesAndLoads()
        {
            // A fresh name keeps runs from reading each other's file; the file is deleted at the
            // end.
            var l_Name = "h3-" + Guid.NewGuid() + ".json";
            new Sample { Name = "stored" }.SaveToIsolatedStorage(l_Name);

            Assert.Equal("stored", ((Sample)new Sample().LoadFromIsolatedStorage(l_Name)).Name);
            Assert.Null(new Sample().LoadFromIsolatedStorage(l_Name + ".missing"));
            System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(l_Name);
        }
    }

    [Collection("Random")]
    public class CryptoTests
    {
        [Fact]
        public void RsaAesAndCombinedRoundTrip()
        {
            var l_Rsa = new RSACryptoServiceProvider(2048);
            // ToXmlString(false) holds only the public parameters and true adds the private ones,
            // so encryption uses the first string and decryption the second.
            string l_Public = l_Rsa.ToXmlString(false), l_Private = l_Rsa.ToXmlString(true);
            var l_Data = "secret".ToBytesUtf8();
            var l_Key = 32.GetRandomBytes();

            Assert.Equal(l_Data, l_Data.RsaEncryptWithPublicCapiKey(l_Public).RsaDecryptWithPrivateCapiKey(l_Private));
            Assert.Equal(l_Data, l_Data.AesEncrypt(l_Key).AesDecrypt(l_Key));
            Assert.Equal(l_Data, l_Data.AesRsaEncryptCombined(l_Public).AesRsaDecryptCombined(l_Private));
            Assert.Equal("AQI=", new byte[] { 1, 2 }.Base64Encode());
        }

        [Fact]
        public void KeyStoreGivesSmallestKeyThatHoldsTheData()
        {
            // An RSA result is as long as the key in bytes, and the sizes match PKCS#1 v1.5
            // padding, where a k-byte key takes at most k − 11 bytes: 245 is 256 − 11, 300 needs
            // the 512-byte key, 2037 is 2048 − 11, and 2038 fits no key, so GetKeyForSize gives
            // null.
            Assert.Equal(256, new byte[245].RsaEncryptWithPublicCapiKey(KeyStoreCapi.GetKeyForSize(245)).Length);
            Assert.Equal(512, new byte[300].RsaEncryptWithPublicCapiKey(KeyStoreCapi.GetKeyForSize(300)).Length);
            Assert.Equal(2048, new byte[2037].RsaEncryptWithPublicCapiKey(KeyStoreCapi.GetKeyForSize(2037)).Length);
            Assert.Null(KeyStoreCapi.GetKeyForSize(2038));
        }
    }

    public class FinalFileTests
    {
        [Fact]
        public void WritesReadsSeeksAndDeletes()
        {
            var l_Path = Path.Combine(Path.GetTempPath(), "h3-" + Guid.NewGuid() + ".txt");
            using (var l_File = new FinalFile())
            {
                l_File.Open(l_Path, FinalFileMode.Write);
                l_File.WriteString("0123");
                // Write takes the bytes from the given index on, so only 53 and 54, "56", follow
                // "0123" and the file holds 6 bytes.
                l_File.Write(new byte[] { 52, 53, 54 }, 1);
            }
            Assert.Throws<Exception>(() => new FinalFile().Open(l_Path, FinalFileMode.Write));

            using (var l_File = new FinalFile())
            {
                l_File.Open(l_Path);
                Assert.Equal(6, l_File.Length);
                // SeekEnd(-2) lands on position 4 of 6, so reading the rest gives "56".
                Assert.Equal(4, l_File.SeekEnd(-2));
                Assert.Equal("56", l_File.ReadString());
                l_File.SeekBegin(1);
                var l_Buffer = new byte[3];
                // After the seek to 1, 2 bytes go into the buffer from index 1; the position is
                // then 3, SeekCurrent(2) makes it 5, and ReadAll gives the last byte "6".
                Assert.Equal(2, l_File.Read(l_Buffer, 1, 2));
                Assert.Equal("12", l_Buffer.ToStringUtf8(1, 2));
                Assert.Equal(5, l_File.SeekCurrent(2));
                Assert.Equal("6", l_File.ReadAll().ToStringUtf8());
            }

            using (var l_File = new FinalFile())
            {
                l_File.Open(l_Path, FinalFileMode.OverwriteIfExist);
                Assert.Equal(0, l_File.Length);
                l_File.Dispose();
                // Delete is called after Dispose has closed the file, and the using block then
                // disposes it a second time.
                l_File.Delete();
            }
            Assert.Throws<Exception>(() => new FinalFile().Open(l_Path));
        }
    }

    /// <summary>
    /// FragmentActivityBase's helpers and GoogleLog on the booted app.
    /// </summary>
    [Collection("Device")]
    public class CommonHelperTests
    {
        private readonly DeviceFixture _Device;

        public CommonHelperTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
        }

        private static FragmentActivityBase Activity
        {
            get { return (FragmentActivityBase)Screen.Current; }
        }

        /// <summary>
        /// Returns the dump text from "popup:" up to "last intent:", or an empty string when no
        /// popup shows.
        /// </summary>
        private string Popup()
        {
            var l_Dump = _Device.Run("dump");
            var l_Start = l_Dump.IndexOf("popup:");
            return l_Start < 0 ? "" : l_Dump.Substring(l_Start).Split("last intent:")[0];
        }

        [Theory]
        [InlineData(MessageType.Ok, "info", "button_confirmation_cancel gone")]
        [InlineData(MessageType.Warning, "warning", "button_confirmation_cancel gone")]
        [InlineData(MessageType.Like, "like", "button_confirmation_cancel gone")]
        [InlineData(MessageType.ConfirmOnly, "checkmark", "button_confirmation_cancel gone")]
        [InlineData(MessageType.ConfirmCancel, "help", "button_confirmation_cancel text")]
        public void ShowPopupShowsOneMessageWithIconAndButtonsOfItsType(MessageType a_Type, string a_Icon, string a_Cancel)
        {
            var l_Ok = false;
            Activity.ShowPopup(new PopupMessageParams { MessageType = a_Type, MessageText = "First", OkOrConfirmOrButton1 = () => l_Ok = true });
            Activity.ShowPopup(new PopupMessageParams { MessageText = "Second" });

            // The popup is read before the tap, which closes it and runs the OK callback.
            var l_Popup = Popup();
            _Device.Run("tap button_message_ok");

            Assert.Contains("image=" + a_Icon, l_Popup);
            Assert.Contains(a_Cancel, l_Popup);
            Assert.Contains("\"First\"", l_Popup);
            // The second popup, sent while the first one showed, was dropped rather than queued:
            // it is missing here and after the tap no popup shows at all.
            Assert.DoesNotContain("Second", l_Popup);
            Assert.True(l_Ok);
            Assert.Equal("", Popup());
        }

        [Fact]
        public void ShowListPickerGivesPickedIndex()
        {
            var l_Picked = -1;
            // The host's pick 1 is expected to hand index 1, the second item, to ListItemSelect
            // and to close the picker.
            Activity.ShowListPicker(new ListPickerParams { ListItems = new List<Tuple<string, string>> { Tuple.Create("A", ""), Tuple.Create("B", "b") }, ListItemSelect = i => l_Picked = i });

            Assert.Contains("ListViewPicker", Popup());
            _Device.Run("pick 1");
            Assert.Equal(1, l_Picked);
            Assert.Equal("", Popup());
        }

        [Fact]
        public void StoreLinksFallBackToWebAndEmailGoesToDevice()
        {
            FragmentActivityBase.OpenMarketplace("app.id");
            Assert.Equal("http://play.google.com/store/apps/details?id=app.id", Device.LastIntent.Data.ToString());
            FragmentActivityBase.ShowMarketplaceByPublisher("Maker");
            Assert.Equal("http://play.google.com/store/search?q=pub:Maker", Device.LastIntent.Data.ToString());
            FragmentActivityBase.CreateEmail("to@mail.example", "Subject", "Body");
            Assert.Equal("action=android.intent.action.SEND data= type=message/rfc822 extras={android.intent.extra.EMAIL=[to@mail.example], android.intent.extra.SUBJECT=Subject, android.intent.extra.TEXT=Body}", Device.LastIntent.ToString());
        }

        [Fact]
        public void ScreenSizeAndAndroidVersionComeFromDevice()
        {
            Assert.Equal(new System.Drawing.Size(Device.DisplayWidth, Device.DisplayHeight), FragmentActivityBase.ScreenSize);
            // The helpers scale a size by display over reference: 100 against a reference twice
            // the display width gives 50, and against a third of its height gives 300.
            Assert.Equal(50, FragmentActivityBase.GetRelativeWidth(Device.DisplayWidth * 2, 100));
            Assert.Equal(300, FragmentActivityBase.GetRelativeHeight(Device.DisplayHeight / 3, 100));
            Assert.True(FragmentActivityBase.IsAndroidV4OrAbove());
            var l_Release = Device.State.Build.Release;
            try
            {
                // A release below 4 and one that is not a version number both count as not 4 or
                // above; the finally block restores the release for the other Device tests.
                Device.Set("build.release", "2.3.7");
                Assert.False(FragmentActivityBase.IsAndroidV4OrAbove());
                Device.Set("build.release", "L");
                Assert.False(FragmentActivityBase.IsAndroidV4OrAbove());
            }
            finally { Device.Set("build.release", l_Release); }
        }

        [Fact]
        public void GoogleLogSendsHitsOnlyWhenAnalyticsEnabled()
        {
            var l_Log = new StringWriter();
            var l_Error = Console.Error;
            // The hits are expected on Console.Error, so redirecting it captures them; the finally
            // block restores it.
            Console.SetError(l_Log);
            // Console.Error is now a wrapper of l_Log that locks itself on each write.
            string Text() { lock (Console.Error) return l_Log.ToString(); }
            try
            {
                GoogleLog.EventNow("Cat", "Now");
                GoogleLog.Page("Screen1");
                GoogleLog.Event("Cat", "Later");
                // EnableAnalytics goes off after Page and Event were called and before the Off
                // calls and Start.
                AppSettingsBase.Set("EnableAnalytics", false);
                GoogleLog.EventNow("Cat", "Off");
                GoogleLog.Event("Cat", "Off");
                GoogleLog.Start();
                // The delayed hits come after 1 s.
                var l_Watch = Stopwatch.StartNew();
                // Polls the captured text every 100 ms until all three delayed hits appear or 10 s
                // pass; Later and Start are expected even though analytics is already off by then.
                while (!new[] { "cd=Screen1", "ea=Later", "ea=Start" }.All(Text().Contains) && l_Watch.ElapsedMilliseconds < 10000)
                    Thread.Sleep(100);
            }
            finally
            {
                AppSettingsBase.Set("EnableAnalytics", true);
                Console.SetError(l_Error);
            }

            var l_Text = l_Log.ToString();
            Assert.Contains("hit: t=event ec=Cat ea=Now ev=0", l_Text);
            Assert.Contains("hit: t=screenview cd=Screen1", l_Text);
            Assert.Contains("ea=Later", l_Text);
            Assert.Contains("ec=App Start ea=Start", l_Text);
            Assert.DoesNotContain("ea=Off", l_Text);
        }
    }
}
