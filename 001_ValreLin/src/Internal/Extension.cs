/*
 * Appends tagged records to a byte list. Each record is the qualifier in UTF-8, then the value
 * bytes, then one 0 byte. Fixed-size values are written as BitConverter bytes in the machine's
 * byte order, and strings as UTF-8. The byte-array and string variants append nothing at all when
 * the value is null or empty.
 */
using System;
using System.Collections.Generic;
using Framework.Extension;

namespace ValreLin.Internal
{
    internal static class Extension
    {
        #region AddWithEnd...

        #region Byte_

        public static void AddByteWithEnd(this List<byte> a_Bytes, string a_Qualifier, byte a_Value)
        {
            AddQualifier(a_Bytes, a_Qualifier);
            a_Bytes.Add(a_Value);
            EndMark(a_Bytes);
        }

        #endregion

        #region Numeric...

        /// <summary>
        /// Example: qualifier "ab" with any long gives 2 + 8 + 1 = 11 bytes; a short contributes
        /// two value bytes and a double eight.
        /// </summary>
        public static void AddLongWithEnd(this List<byte> a_Bytes, string a_Qualifier, long a_Value)
        {
            AddQualifier(a_Bytes, a_Qualifier);
            a_Bytes.AddRange(BitConverter.GetBytes(a_Value));
            EndMark(a_Bytes);
        }

        public static void AddShortWithEnd(this List<byte> a_Bytes, string a_Qualifier, short a_Value)
        {
            AddQualifier(a_Bytes, a_Qualifier);
            a_Bytes.AddRange(BitConverter.GetBytes(a_Value));
            EndMark(a_Bytes);
        }

        public static void AddDoubleWithEnd(this List<byte> a_Bytes, string a_Qualifier, double a_Value)
        {
            AddQualifier(a_Bytes, a_Qualifier);
            a_Bytes.AddRange(BitConverter.GetBytes(a_Value));
            EndMark(a_Bytes);
        }

        #endregion

 
        /// <summary>
        /// When the value is skipped, no qualifier is written either, so a reader sees the field as
        /// absent rather than as empty.
        /// </summary>
        public static void AddBytesWithEnd(this List<byte> a_Bytes, string a_Qualifier, byte[] a_Value)
        {
            if (a_Value.IsNotNullOrEmpty())
            {
                AddQualifier(a_Bytes, a_Qualifier);
                a_Bytes.AddRange(a_Value);
                EndMark(a_Bytes);
            }
        }

        public static void AddStringWithEnd(this List<byte> a_Bytes, string a_Qualifier, string a_Value)
        {
            if (a_Value.IsNotNullOrEmpty())
            {
                AddQualifier(a_Bytes, a_Qualifier);
                var l_Bytes = a_Value.ToBytesUtf8();
                a_Bytes.AddRange(l_Bytes);
                EndMark(a_Bytes);
            }
        }

        #endregion

        #region Logic...
       /// <summary>
       /// Writes the qualifier's UTF-8 bytes with no length prefix; record boundaries come only
       /// from the end byte.
       /// </summary>
       public static void AddQualifier(this List<byte> a_Bytes, string a_Qualifier)
        {
            byte[] l_BytesQualifier = a_Qualifier.ToBytesUtf8();
            a_Bytes.AddRange(l_BytesQualifier);
        }

        /// <summary>
        /// Also called on its own right after AddQualifier to write value-less flag records.
        /// </summary>
        public static void EndMark(this List<byte> a_Bytes)
        {
            a_Bytes.Add(0);
        }

        #endregion
    }
}
