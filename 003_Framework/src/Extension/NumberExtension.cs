using System;
using System.Globalization;
using System.Text;

namespace Framework.Extension
{
    /// <summary>
    /// Number helpers shared by the app. All random helpers in this class draw from the one Random
    /// returned by GetSeededRandom.
    /// </summary>
    public static class NumberExtension
    {
        private static Random s_Random;

        public static string ToIpString(this Int64 a_IpLong)
        {
            // Split numerical ip address into single values.
            long a = (a_IpLong >> 24) & 0xFF;
            long b = (a_IpLong >> 16) & 0xFF;
            long c = (a_IpLong >> 8) & 0xFF;
            long d = a_IpLong & 0xFF;

            return string.Format("{0}.{1}.{2}.{3}", d, c, b, a);
        }

        public static string ToIpString(this byte[] a_IpBytes)
        {
            // Bad input gives a placeholder text instead of an exception, so the result can go
            // straight into a log. The bytes are printed in array order.
            if (a_IpBytes == null) return "[NULL IP]";
            if (a_IpBytes.Length != 4) return "[Incorrect IP Bytes]";

            return string.Format("{0}.{1}.{2}.{3}", a_IpBytes[0], a_IpBytes[1], a_IpBytes[2], a_IpBytes[3]);
        }

        /// <summary>
        /// Checks for equality within 2 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 2 digits.</returns>
        public static bool Equals2DigitPrecision(this double left, double right)
        {
            // The comparison is strict, so a difference of exactly the tolerance counts as
            // unequal. For example, 1.004 and 1.012 differ by 0.008 and count as equal. NaN on
            // either side always gives false.
            return Math.Abs(left - right) < 0.01;
        }

        /// <summary>
        /// Checks for equality within 3 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 3 digits.</returns>
        public static bool Equals3DigitPrecision(this double left, double right)
        {
            return Math.Abs(left - right) < 0.001;
        }

        /// <summary>
        /// Checks for equality within 4 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 4 digits.</returns>
        public static bool Equals4DigitPrecision(this double left, double right)
        {
            return Math.Abs(left - right) < 0.0001;
        }

        /// <summary>
        /// Checks for equality within 5 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 5 digits.</returns>
        public static bool Equals5DigitPrecision(this double left, double right)
        {
            return Math.Abs(left - right) < 0.00001;
        }

        /// <summary>
        /// Checks for equality within 6 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 6 digits.</returns>
        public static bool Equals6DigitPrecision(this double left, double right)
        {
            return Math.Abs(left - right) < 0.000001;
        }

        /// <summary>
        /// Checks for equality within 7 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 7 digits.</returns>
        public static bool Equals7DigitPrecision(this double left, double right)
        {
            return Math.Abs(left - right) < 0.0000001;
        }

        /// <summary>
        /// Checks for equality within 2 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 2 digits.</returns>
        public static bool Equals2DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.01f;
        }

        /// <summary>
        /// Checks for equality within 3 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 3 digits.</returns>
        public static bool Equals3DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.001f;
        }

        /// <summary>
        /// Checks for equality within 4 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 4 digits.</returns>
        public static bool Equals4DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.0001f;
        }

        /// <summary>
        /// Checks for equality within 5 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 5 digits.</returns>
        public static bool Equals5DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.00001f;
        }

        /// <summary>
        /// Checks for equality within 6 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 6 digits.</returns>
        public static bool Equals6DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.000001f;
        }

        /// <summary>
        /// Checks for equality within 7 digit precision.
        /// </summary>
        /// <param name="left">First number to compare.</param>
        /// <param name="right">Second number to compare.</param>
        /// <returns>True == numbers are equal within precison of 7 digits.</returns>
        public static bool Equals7DigitPrecision(this float left, float right)
        {
            return Math.Abs(left - right) < 0.0000001f;
        }

        /// <summary>
        /// Creates a timespan from number representing ticks.
        /// </summary>
        /// <param name="a_Ticks">Ticks to create the timespan from.</param>
        /// <returns>TimeSpan.</returns>
        public static TimeSpan TicksToTimeSpan(this long a_Ticks)
        {
            return new TimeSpan(a_Ticks);
        }

        /// <summary>
        /// Creates a local Date/Time value from number representing ticks.
        /// </summary>
        /// <param name="a_Ticks">Ticks to create the local Date/Time value from.</param>
        /// <returns>Local Date/Time value.</returns>
        public static DateTime TicksToDateTimeLocal(this long a_Ticks)
        {
            return new DateTime(a_Ticks, DateTimeKind.Local);
        }

        /// <summary>
        /// Creates a UTC Date/Time value from number representing ticks.
        /// </summary>
        /// <param name="a_Ticks">Ticks to create the UTC Date/Time value from.</param>
        /// <returns>UTC Date/Time value.</returns>
        public static DateTime TicksToDateTimeUtc(this long a_Ticks)
        {
            return new DateTime(a_Ticks, DateTimeKind.Utc);
        }

        public static double ToMb(this long a_Bytes)
        {
            // Uses binary megabytes, so 1,572,864 bytes gives 1.5.
            return a_Bytes / (1024.0 * 1024.0);
        }

        public static string ToMbShortString(this long a_Bytes)
        {
            // The "#" placeholders drop a leading zero, so 0.5 MB prints as ".5" and 1.5 MB as
            // "1.5". The decimal separator follows the current culture.
            return a_Bytes.ToMb().ToString("###.0");
        }

        public static double ToMb(this int a_Bytes)
        {
            return a_Bytes / (1024.0 * 1024.0);
        }

        public static double ToMb(this int? a_Bytes)
        {
            // A missing value counts as zero bytes.
            if (a_Bytes.HasValue == false) { return 0; }

            return a_Bytes.Value / (1024.0 * 1024.0);
        }

        public static long ThrowExceptionIfNull(this long? a_Object, string a_ExceptionMessage)
        {
            if (a_Object.HasValue == false) throw new Exception(a_ExceptionMessage);

            return a_Object.Value;
        }

        public static byte[] GetRandomBytes(this int a_ByteCount)
        {
            var bytes = new byte[a_ByteCount];
            GetSeededRandom().NextBytes(bytes);

            return bytes;
        }

        public static string GetRandomString(this int a_ByteCount, RandomStringType a_RandomStringType)
        {
            var min = 0;
            var max = 0;
            var result = string.Empty;

            switch (a_RandomStringType)
            {
                case RandomStringType.LowerCaseLettersOnly:
                    min = "a".ToUtf32Code();
                    max = "z".ToUtf32Code();
                    break;

                case RandomStringType.UpperCaseLettersOnly:
                    min = "A".ToUtf32Code();
                    max = "Z".ToUtf32Code();
                    break;

                case RandomStringType.NumbersOnly:
                    min = "0".ToUtf32Code();
                    max = "9".ToUtf32Code();
                    break;

                default:
                    break;
            }

            var random = NumberExtension.GetSeededRandom();
            for (int i = 0; i < a_ByteCount; i++)
            {
                int number = random.Next(min, max + 1);
                result += number.FromUtf32Code();
            }

            return result;
        }

        internal static string FromUtf32Code(this int a_Utf32)
        {
            // 1114111 is the highest Unicode code point, and 55296 to 57343 is the surrogate
            // range, which cannot stand alone as a character.
            if ((a_Utf32 < 0 || a_Utf32 > 1114111) || (a_Utf32 >= 55296 && a_Utf32 <= 57343))
            {
                throw new Exception("ArgumentOutOfRange_InvalidUTF32");
            }

            if (a_Utf32 < 65536)
            {
                return char.ToString((char)a_Utf32);
            }

            // Code points above the Basic Multilingual Plane become a surrogate pair. For example,
            // 128512 minus 65536 is 62976. 62976 / 1024 = 61 gives 55357 (high), and 62976 % 1024
            // = 512 gives 56832 (low).
            a_Utf32 -= 65536;

            return new string(new char[]{(char) (((uint) a_Utf32/1024U) + 55296U), (char) (a_Utf32%1024 + 56320U)});
        }

        public static byte[] GetRandomBytesWithoutZero(this int a_ByteCount)
        {
            var bytes = new byte[a_ByteCount];
            GetSeededRandom().NextBytes(bytes);

            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    // Zeros are replaced so the result never contains a 0 byte. As a result, 42
                    // turns up about twice as often as any other value.
                    bytes[i] = 42;
                }
            }

            return bytes;
        }

        /// <summary>
        /// Creates a random int from 0 to <paramref name="a_RandomMax"/>.
        /// </summary>
        /// <param name="a_RandomMax">Random number maximum.</param>
        /// <returns>Random integer.</returns>
        public static int Random(this int a_RandomMax)
        {
            double intValue = a_RandomMax;
            // NextDouble lies in [0, 1), so after adding 0.4999 the truncating cast rounds to the
            // nearest whole number. The result runs from 0 up to and including a_RandomMax. For
            // example, with a maximum of 10, 9.7 gives 10 and 0.3 gives 0. The two end values get
            // about half the weight of the others. A maximum of 0 always gives 0.
            return (int) ((GetSeededRandom().NextDouble()*intValue) + 0.4999);
        }

        public static long RandomElement(this System.Collections.Generic.IList<long> a_List)
        {
            // Count - 1 keeps the index between 0 and Count - 1. An empty list still yields index
            // 0.
            int randomIndex = (a_List.Count - 1).Random();
            return a_List[randomIndex];
        }

        public static object RandomObject(this System.Collections.IList a_List)
        {
            int randomIndex = (a_List.Count - 1).Random();
            return a_List[randomIndex];
        }

        /// <summary>
        /// Creates a random long between 0 and <paramref name="a_RandomMax"/>.
        /// </summary>
        /// <param name="a_RandomMax">Random number maximum.</param>
        /// <returns>Random long.</returns>
        public static long Random(this long a_RandomMax)
        {
            double longValue = a_RandomMax;
            return (long) ((GetSeededRandom().NextDouble()*longValue) + 0.4999);
        }

        /// <summary>
        /// Creates a random uint between 0 and <paramref name="a_RandomMax"/>.
        /// </summary>
        /// <param name="a_RandomMax">Random number maximum.</param>
        /// <returns>Random uint.</returns>
        public static uint Random(this uint a_RandomMax)
        {
            double intValue = a_RandomMax;
            return (uint) ((GetSeededRandom().NextDouble() * intValue) + 0.4999);
        }

        /// <summary>
        /// Creates a random ulong between 0 and <paramref name="a_RandomMax"/>.
        /// </summary>
        /// <param name="a_RandomMax">Random number maximum.</param>
        /// <returns>Random ulong.</returns>
        public static ulong Random(this ulong a_RandomMax)
        {
            double longValue = a_RandomMax;
            return (ulong) ((GetSeededRandom().NextDouble() * longValue) + 0.4999);
        }

        /// <summary>
        /// Creates a number string from 0 to 9 with <paramref name="a_RandomNumDigits"/> digits.
        /// </summary>
        /// <param name="a_RandomNumDigits">Number of digits.</param>
        /// <returns>Random number string.</returns>
        public static string RandomNumberString(this int a_RandomNumDigits)
        {
            var numberString = new StringBuilder();
            do
            {
                // Each draw adds a decimal number of varying length. Drawing repeats until enough
                // digits exist, and the surplus is cut off. At least one draw is always made, so 0
                // digits gives an empty string.
                numberString.Append(Random(Int64.MaxValue).ToString(CultureInfo.InvariantCulture));
            } while (numberString.Length < a_RandomNumDigits);

            return numberString.ToString().Substring(0, a_RandomNumDigits);
        }

        /// <summary>
        /// Creates a random letter string from A-Z with <paramref name="a_RandomNumLetters"/> letters.
        /// </summary>
        /// <param name="a_RandomNumLetters">Number of letters.</param>
        /// <returns>Random letter string.</returns>
        public static string RandomLetterString(this int a_RandomNumLetters)
        {
            var letterString = new StringBuilder();
            var random = GetSeededRandom();
            for (int i = 0; i < a_RandomNumLetters; i++)
            {
                var c = (char) random.Next(65, 91);
                letterString.Append(c);
            }

            return letterString.ToString();
        }

        /// <summary>
        /// Creates a random letter or number string from A-Z/0-9 with <paramref name="a_RandomNumCharacters"/> characters.
        /// </summary>
        /// <param name="a_RandomNumCharacters">Number of digits/letter.</param>
        /// <returns>Random number/letter string.</returns>
        public static string RandomNumberLetterString(this int a_RandomNumCharacters)
        {
            var numberLetterString = new StringBuilder();
            var random = GetSeededRandom();
            for (int i = 0; i < a_RandomNumCharacters; i++)
            {
                // Next(0, 2) returns 0 or 1, so letters and digits are each chosen about half the
                // time.
                if (random.Next(0, 2) == 1)
                {
                    // 65 - 90 A-Z
                    var c = (char) random.Next(65, 91);
                    numberLetterString.Append(c);
                }
                else
                {
                    // 48 - 57 0-9
                    var n = (char) random.Next(48, 58);
                    numberLetterString.Append(n);
                }
            }

            return numberLetterString.ToString();
        }

        private static Random GetSeededRandom()
        {
            if (s_Random == null)
            {
                // The instance is created on first use and then reused. The mask keeps the low 31
                // bits of the clock ticks, so the seed is never negative.
                s_Random = new Random((int)(DateTime.Now.Ticks & 0x7FFFFFFF));
            }

            return s_Random;
        }

        public static string ToHourMinuteSecondString(this TimeSpan a_Duration)
        {
            var sb = new StringBuilder();

            if (a_Duration.Hours > 0)
            {
                sb.Append(a_Duration.Hours.ToString("D2"));
                sb.Append(":");
            }
            sb.Append(a_Duration.Minutes.ToString("D2"));
            sb.Append(":");
            sb.Append(a_Duration.Seconds.ToString("D2"));

            return sb.ToString();
        }

        public static string ToGbMbOrKbString(this int a_SizeInBytes, bool a_NoGb = false)
        {
            return ToGbMbOrKbString((long)a_SizeInBytes, a_NoGb);
        }

        public static string ToGbMbOrKbString(this long a_SizeInBytes, bool a_NoGb = false)
        {
            var sb = new StringBuilder();

            // The largest unit whose value reaches 0.01 is used. 1024*1024*1024 is 1,073,741,824,
            // which still fits in an int. For example, 20,000,000 bytes gives "0.02 GB".
            double gb = (((double) a_SizeInBytes)/(1024*1024*1024));
            // a_NoGb skips the GB step, so large sizes are shown in MB.
            if (gb >= 0.01 && a_NoGb == false)
            {
                sb.Append(string.Format("{0:0.##}", gb));
                sb.Append(" GB");
            }
            else
            {
                double mb = (((double)a_SizeInBytes) / (1024 * 1024));
                if (mb >= 0.01)
                {
                    sb.Append(string.Format("{0:0.##}", mb));
                    sb.Append(" MB");
                }
                else
                {
                    double kb = (((double)a_SizeInBytes) / 1024);
                    // The KB step starts at 10.24 bytes. So 11 bytes gives "0.01 KB", while 0 to
                    // 10 bytes, and any negative size, are printed as plain bytes.
                    if (kb >= 0.01)
                    {
                        sb.Append(string.Format("{0:0.##}", kb));
                        sb.Append(" KB");
                    }
                    else
                    {
                        sb.Append(a_SizeInBytes);
                        // Only exactly one byte takes the singular form.
                        sb.Append(a_SizeInBytes == 1 ? " Byte" : " Bytes");
                    }
                }
            }

            return sb.ToString();
        }

        public static int AlignToLower(this int a_Number, int a_Align)
        {
            // The value is widened to long and narrowed back. The result equals the int input
            // stepped down to a multiple of a_Align.
            return (int)((long)a_Number).AlignToLower(a_Align);
        }

        /// <summary>
        /// The loop steps one at a time, so it runs at most |a_Align| - 1 times. For example, 13
        /// aligned to 4 gives 12. C# % keeps the sign of the dividend, so -5 aligned to 4 goes down
        /// to -8. An a_Align of 0 throws DivideByZeroException.
        /// </summary>
        public static long AlignToLower(this long a_Number, int a_Align)
        {
            // How many bytes do we have to cut off?
            while (a_Number % a_Align != 0)
            {
                a_Number--;
            }
            
            return a_Number;
        }

        public static int AlignToHigher(this int a_Number, int a_Align)
        {
            // The cast back to int truncates if the aligned value passes int.MaxValue. For
            // example, int.MaxValue aligned up to 4 is 2147483648, which wraps to int.MinValue.
            return (int)((long)a_Number).AlignToHigher(a_Align);
        }

        /// <summary>
        /// For example, 13 aligned to 4 gives 16, and a value that is already aligned is returned
        /// unchanged.
        /// </summary>
        public static long AlignToHigher(this long a_Number, int a_Align)
        {
            // How many bytes do we have to add?
            while (a_Number % a_Align != 0)
            {
                a_Number++;
            }

            return a_Number;
        }

        public static void ForCount(this int a_Count, Action<int> a_Body)
        {
            // The body gets the indexes 0 to a_Count - 1 in order. A count of zero or less runs
            // nothing.
            for (int i = 0; i < a_Count; i++)
            {
                a_Body(i);
            }
        }
    }
}
