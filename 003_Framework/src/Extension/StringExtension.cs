/*
 * String helpers: tests for null or empty text, UTF-8 bytes, the code point of the first
 * character, and XML deserialization through a new XmlSerializer on each call.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Framework.Extension
{
    public static class StringExtension
    {
        /// <summary>
        /// True for null, empty or only white space.
        /// </summary>
        public static bool IsNullOrEmptyWithTrim(this string a_String)
        {
            // The null test short-circuits, so Trim runs only on a real string; " \t" trims to
            // length 0 and gives true.
            return a_String == null || a_String.Trim().Length == 0;
        }

        public static bool IsNotNullOrEmpty(this string a_String)
        {
            return !string.IsNullOrEmpty(a_String);
        }

        public static byte[] ToBytesUtf8(this string a_String)
        {
            return Encoding.UTF8.GetBytes(a_String);
        }

        /// <summary>
        /// Code point of the first character, e.g. "A" gives 65.
        /// </summary>
        public static int ToUtf32Code(this string a_String)
        {
            // A surrogate pair at the start is joined into one code point above 0xFFFF. An empty
            // string throws ArgumentOutOfRangeException because index 0 does not exist.
            return char.ConvertToUtf32(a_String, 0);
        }

        public static T DeserializeXml<T>(this string a_Xml)
        {
            return (T)a_Xml.DeserializeXml(typeof(T));
        }

        public static object DeserializeXml(this string a_Xml, Type a_Type)
        {
            using (var l_Reader = new StringReader(a_Xml))
            {
                // The generic overload casts whatever this returns to T.
                return new XmlSerializer(a_Type).Deserialize(l_Reader);
            }
        }
    }
}
