using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using Framework.Serialize;
using System.Linq;
using System.Runtime.Serialization.Json;
#if IOS == false && ANDROID == false
using System.Runtime.Serialization.Formatters.Binary;
#endif
using System.Security.Cryptography;

namespace Framework.Extension
{
    public static class ObjectExtension
    {
        public static byte[] SerializeBinary(this Object a_Object)
        {
            if (a_Object != null)
            {
                using (var memoryStream = new MemoryStream())
                {
                    var sharpSerializer = new SharpSerializer(new SharpSerializerBinarySettings(BinarySerializationMode.Burst));
                    sharpSerializer.Serialize(a_Object, memoryStream);
                    return memoryStream.ToArray();
                }
            }

            return null;
        }

        public static string SerializeJson(this Object a_Object)
        {
            if (a_Object != null)
            {
                var ser = new DataContractJsonSerializer(a_Object.GetType());
                using (var ms = new MemoryStream())
                {
                    ser.WriteObject(ms, a_Object);
                    return ms.ToStringUtf8();
                }
            }

            return null;
        }

        public static string SerializeXml(this object a_Object2Serialize)
        {
            if (a_Object2Serialize == null) return string.Empty;

            var builder = new StringBuilder();
            using (var writer = new StringWriter(builder))
            {
                var xmlSerializer = new XmlSerializer(a_Object2Serialize.GetType());
                xmlSerializer.Serialize(writer, a_Object2Serialize);
            }

            return builder.ToString();
        }

        public static bool IsNull(this object a_Object)
        {
            return a_Object == null;
        }

        public static bool IsNotNull(this object a_Object)
        {
            return a_Object != null;
        }

        public static string ToStringIfNotNullElseEmpty(this object a_Object)
        {
            if (a_Object == null) return string.Empty;
            return a_Object.ToString();
        }

        public static string ToStringIfNotNull(this object a_Object)
        {
            if (a_Object == null) return null;
            return a_Object.ToString();
        }

        public static bool HasElements(this object a_Object)
        {
            if (a_Object != null)
            {
                // Get Object as collection.
                var collection = a_Object as ICollection;

                // Collection found.
                if (collection != null)
                {
                    // If collection has elements return true.
                    if (collection.Count > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static string GetValueIfNotNullElseEmpty(this object a_Object)
        {
            if (a_Object == null) return string.Empty;

            foreach (PropertyInfo prop in a_Object.GetType().GetProperties())
            {
                if (prop.Name == "Value")
                {
                    var value = prop.GetValue(a_Object, null);
                    if (value == null) break;
                    return value.ToString();
                }
            }

            return string.Empty;
        }

        public static object ToNullIfDbNull(this object a_Object)
        {
            if (a_Object == null) return null;
            if (a_Object is DBNull) return null;
            return a_Object;
        }

        public static object ToEmptyStringIfDbNull(this object a_Object)
        {
            if (a_Object == null) return string.Empty;
            if (a_Object is DBNull) return string.Empty;
            return a_Object;
        }

        public static T ThrowExceptionIfNull<T>(this T a_Object, string a_ExceptionMessage) where T : class
        {
            if (a_Object == null) {throw new Exception(a_ExceptionMessage);}

            return a_Object;
        }

        public static void ThrowExceptionIfNot(this bool a_IsTrue, string a_ExceptionMessage)
        {
            if (a_IsTrue == false) throw new Exception(a_ExceptionMessage);
        }

        public static void ThrowExceptionIf(this bool a_IsTrue, string a_ExceptionMessage)
        {
            if (a_IsTrue == true) throw new Exception(a_ExceptionMessage);
        }

        public static void IfNotNull(this object a_Object, Action a_Action)
        {
            if (a_Object != null)
            {
                a_Action();
            }
        }
        
        /// <summary>
        /// Save an object to IsolationStorage
        /// </summary>
        /// <param name="a_Object">The object to save</param>
        /// <param name="a_FileName">The filename of the file that should be storage to isolation storage</param>
        public static void SaveToIsolatedStorage(this Object a_Object, string a_FileName)
        {
            string json = a_Object.SerializeJson();
            
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writeStream = new IsolatedStorageFileStream(a_FileName, FileMode.Create, userStore))
            {
                byte[] jsonBytes = json.ToBytesUtf8();
                writeStream.WriteArray(jsonBytes);
            }
        }

        /// <summary>
        /// Load an object from IsolationStorage
        /// </summary>
        /// <param name="a_FileName">The filename of the file that should be loaded from isolation storage</param>
        /// <returns>The deserialized object from the file, null if the file does not exist</returns>
        public static object LoadFromIsolatedStorage(this Object a_Object, string a_FileName)
        {
            using IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (userStore.FileExists(a_FileName) == false)
            {
                return null;
            }
            using (var readStream = new IsolatedStorageFileStream(a_FileName, FileMode.Open, userStore))
            {
                    byte[] jsonBytes = readStream.ToArray();
                    return jsonBytes.DeserializeJson(a_Object.GetType());
            }
        }

        public static TSource NextElementOrDefault<TSource>(this IEnumerable<TSource> source, TSource a_TSource)
        {
            if (source == null) return default(TSource);

            using (var enumerator = source.GetEnumerator())
            {
                // Suche das aktuelle/einlesende Element.
                while (enumerator.MoveNext())
                {
                    var result = enumerator.Current;
                    if (Equals(result, a_TSource))
                    {
                        // Wenn es sowas gibt,
                        // dann aus dem nächsten Element den Wert zurückgeben.
                        while (enumerator.MoveNext())
                        {
                            return enumerator.Current;
                        }
                    }
                }
            }

            return default(TSource);
        }
    }
}
