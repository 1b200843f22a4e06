using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using Framework.Serialize;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
#if IOS == false && ANDROID == false
using System.Runtime.Serialization.Formatters.Binary;
#endif
using System.Security.Cryptography;

namespace Framework.Extension
{
    /// <summary>
    /// Array extension methods which are independend from a specific framework.
    /// </summary>
    public static class ArrayExtension
    {
        /// <summary>
        /// Converts the first 8 bytes of the given <see cref="byte"/> <see cref="Array"/> to a <see cref="double"/>.
        /// </summary>
        /// <param name="a_Array"><see cref="byte"/> <see cref="Array"/> holding at least 8 bytes.</param>
        /// <returns>The double value.</returns>
        public static double ToDouble(this byte[] a_Array)
        {
            return BitConverter.ToDouble(a_Array, 0);
        }

        /// <summary>
        /// Converts the first 8 bytes of the given <see cref="byte"/> <see cref="Array"/> to a little endian signed 64-bit integer.
        /// </summary>
        /// <param name="a_Array"><see cref="byte"/> <see cref="Array"/> holding at least 8 bytes.</param>
        /// <returns>The signed integer.</returns>
        public static Int64 ToInt64(this byte[] a_Array)
        {
            return BitConverter.ToInt64(a_Array, 0);
        }

        /// <summary>
        /// Converts the first 4 bytes of the <see cref="byte"/> <see cref="Array"/> to a little endian signed 32-bit integer.
        /// </summary>
        /// <param name="a_Array"><see cref="byte"/> <see cref="Array"/> holding at least 4 bytes.</param>
        /// <returns>The signed integer.</returns>
        public static Int64 ToInt32(this byte[] a_Array)
        {
            return BitConverter.ToInt32(a_Array, 0);
        }

        /// <summary>
        /// Converts the first 2 bytes of the <see cref="byte"/> <see cref="Array"/> to a little endian signed 16-bit integer.
        /// </summary>
        /// <param name="a_Array"><see cref="byte"/> <see cref="Array"/> holding at least 2 bytes.</param>
        /// <returns>The signed integer.</returns>
        public static Int64 ToInt16(this byte[] a_Array)
        {
            return BitConverter.ToInt16(a_Array, 0);
        }

        /// <summary>
        /// Converts the first byte of the <see cref="byte"/> <see cref="Array"/> to a <see cref="byte"/>.
        /// </summary>
        /// <param name="a_Array"><see cref="byte"/> <see cref="Array"/> holding at least 1 byte.</param>
        /// <returns>The first byte.</returns>
        public static byte ToByte(this byte[] a_Array)
        {
            return a_Array[0];
        }

        /// <summary>
        /// Checks if the array is not null or empty (array size is zero).
        /// </summary>
        /// <param name="a_Array">Checked <see cref="Array"/>.</param>
        /// <returns>True = array is NOT null and NOT empty (has values).</returns>
        public static bool IsNotNullOrEmpty(this byte[] a_Array)
        {
            return !a_Array.IsNullOrEmpty();
        }

        /// <summary>
        /// Checks if the array is null or empty (array size is zero).
        /// </summary>
        /// <param name="a_Array">Checked <see cref="Array"/>.</param>
        /// <returns>True = array is null or empty (has no values).</returns>
        public static bool IsNullOrEmpty(this byte[] a_Array)
        {
            if (a_Array == null)
            {
                return true;
            }

            return a_Array.Length == 0;
        }

        /// <summary>
        /// Creates a new <see cref="short"/> <see cref="Array"/> from the given <see cref="byte"/> <see cref="Array"/>.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Target, passed, buffer.</returns>
        public static Int16[] ToShortArray(this byte[] a_Array)
        {
            return a_Array.ToShortArray(a_Array.Length);
        }

        /// <summary>
        /// Creates a new <see cref="Int16"/> <see cref="Array"/> from the given <see cref="byte"/> <see cref="Array"/>.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <param name="a_Count">Specifies the number of bytes to copy from source to target.</param>
        /// <returns>Target, new created, buffer.</returns>
        public static Int16[] ToShortArray(this byte[] a_Array, int a_Count)
        {
            Int16[] targetArray = new Int16[(a_Count + 1) / 2];
            Buffer.BlockCopy(a_Array, 0, targetArray, 0, a_Count);

            return targetArray;
        }

        /// <summary>
        /// Creates a new <see cref="byte"/> <see cref="Array"/> from the given <see cref="Int16"/> <see cref="Array"/>.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Target, new created, buffer.</returns>
        public static byte[] ToByteArray(this Int16[] a_Array)
        {
            return a_Array.ToByteArray(a_Array.Length);
        }

        /// <summary>
        /// Returns a clone of the current <see cref="byte"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static byte[] CloneArray(this byte[] a_Array)
        {
            int size = a_Array.Length;
            var result = new byte[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size);
            return result;
        }

        /// <summary>
        /// Returns a clone of the current <see cref="Int16"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static Int16[] CloneArray(this Int16[] a_Array)
        {
            int size = a_Array.Length;
            var result = new Int16[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size * sizeof(Int16));
            return result;
        }

        /// <summary>
        /// Returns a clone of the current <see cref="Int32"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static Int32[] CloneArray(this Int32[] a_Array)
        {
            int size = a_Array.Length;
            var result = new Int32[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size * sizeof(Int32));
            return result;
        }

        /// <summary>
        /// Returns a clone of the current <see cref="float"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static float[] CloneArray(this float[] a_Array)
        {
            int size = a_Array.Length;
            var result = new float[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size * sizeof(float));
            return result;
        }

        /// <summary>
        /// Returns a clone of the current <see cref="double"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static double[] CloneArray(this double[] a_Array)
        {
            int size = a_Array.Length;
            var result = new double[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size * sizeof(double));
            return result;
        }

        /// <summary>
        /// Returns a clone of the current <see cref="long"/> array.
        /// </summary>
        /// <param name="a_Array">Source array.</param>
        /// <returns>Clone.</returns>
        public static long[] CloneArray(this long[] a_Array)
        {
            int size = a_Array.Length;
            var result = new long[size];
            Buffer.BlockCopy(a_Array, 0, result, 0, size * sizeof(long));
            return result;
        }

        public static byte[] ToByteArray(this Int16[] a_ShortArray, int a_ShortCount)
        {
            if (a_ShortArray == null)
            {
                throw new Exception("Shortarray is null!");
            }

            var buffer = new byte[a_ShortCount * 2];
            Buffer.BlockCopy(a_ShortArray, 0, buffer, 0, a_ShortCount * 2);

            return buffer;
        }

        public static byte[] Append(this byte[] a_FirstArray, byte[] a_SecondArray)
        {
            if (a_FirstArray == null)
            {
                throw new Exception("First array is null!");
            }

            if (a_SecondArray == null)
            {
                throw new Exception("Second array is null!");
            }

            var target = new byte[a_FirstArray.Length + a_SecondArray.Length];

            if (a_FirstArray.Length != 0 || a_SecondArray.Length != 0)
            {
                Buffer.BlockCopy(a_FirstArray, 0, target, 0, a_FirstArray.Length);
                Buffer.BlockCopy(a_SecondArray, 0, target, a_FirstArray.Length, a_SecondArray.Length);
            }

            return target;
        }

        /// <summary>
        /// Returns a new array with copied bytes from the original array.
        /// </summary>
        /// <param name="a_SourceArray">The array to be copied from.</param>
        /// <param name="a_Length">Number of bytes to copy.</param>
        /// <param name="a_SourceOffset">Source start index in the original array to copy bytes.</param>
        /// <param name="a_AlignSegment">True = Align created segement to a_Length.</param>
        /// <returns>New array with copied data of original array and is as long as a_Length. It will fill with zeros.</returns>
        public static byte[] FastCopyNew(this byte[] a_SourceArray, int a_Length, int a_SourceOffset = 0, bool a_AlignSegment = false)
        {
            // Target array length.
            int targetArrayLength = a_Length;

            // Length of data in the source array.
            int lengthOfDataInSourceArray = a_SourceArray.Length - a_SourceOffset;

            // Wrong offset or array is empty.
            if (lengthOfDataInSourceArray <= 0)
            {
                // Align, if parameter is true.
                if (a_AlignSegment == true)
                {
                    // Create buffer with requested length.
                    return new byte[a_Length];
                }
                
                return new byte[0];
            }

            // The source array has less bytes then requested.
            if (lengthOfDataInSourceArray < targetArrayLength)
            {
                // Create target buffer only with number of available bytes.
                targetArrayLength = lengthOfDataInSourceArray;
            }

            // Create target buffer.
            // Align, if parameter is true.
            byte[] targetArray = a_AlignSegment == true ?
                new byte[a_Length] : new byte[targetArrayLength];

            // Fill target array with data from source array.
            // THIS is the performance crunching part.
            Buffer.BlockCopy(a_SourceArray, a_SourceOffset, targetArray, 0, targetArrayLength);

            // Return target array.
            return targetArray;
        }

        /// <summary>
        /// Copies bytes from a source to a target array.
        /// </summary>
        /// <param name="a_SourceArray">Source array from which to copy bytes.</param>
        /// <param name="a_TargetArray">Target array to which to copy bytes.</param>
        /// <param name="a_Length">Number of bytes to copy.</param>
        /// <param name="a_SourceOffset">Starting point in source array from where to copy bytes.</param>
        /// <param name="a_TargetOffset">Starting point in target array from where to copy bytes.</param>
        public static void FastCopy(this byte[] a_SourceArray, byte[] a_TargetArray, int a_Length, int a_SourceOffset = 0, int a_TargetOffset = 0)
        {
            int anzahlZuVerschieben = a_Length;

            if (a_SourceArray.Length - a_SourceOffset < anzahlZuVerschieben)
            {
                anzahlZuVerschieben = a_SourceArray.Length - a_SourceOffset;
            }

            // Fill target array with data from source array.
            // THIS is the performance crunching part.
            Buffer.BlockCopy(a_SourceArray, a_SourceOffset, a_TargetArray, a_TargetOffset, anzahlZuVerschieben);
        }

        /// <summary>
        /// Creates a subarray of specified array from a given source index.
        /// </summary>
        /// <param name="a_SourceArray">Source array.</param>
        /// <param name="a_SourceArrayIndex">Source index.</param>
        /// <returns>Target array.</returns>
        public static byte[] SubArray(this byte[] a_SourceArray, int a_SourceArrayIndex)
        {
            if (a_SourceArray == null)
            {
                return null;
            }

            if (a_SourceArrayIndex == 0)
            {
                return a_SourceArray;
            }

            if (a_SourceArray.Length < a_SourceArrayIndex)
            {
                throw new Exception("SubArray error - because length of source array is " + a_SourceArray.Length + " bytes and index is " + a_SourceArrayIndex + "!");
            }

            if (a_SourceArray.Length == a_SourceArrayIndex)
            {
                return null;
            }

            // Sub array length (rest)
            int subarrayLength = a_SourceArray.Length - a_SourceArrayIndex;
            var targetArray = new byte[subarrayLength];
            Buffer.BlockCopy(a_SourceArray, a_SourceArrayIndex, targetArray, 0, targetArray.Length);

            return targetArray;
        }

        /// <summary>
        /// Creates a subarray of specified array from a given source index.
        /// </summary>
        /// <param name="a_SourceArray">Source array.</param>
        /// <param name="a_SourceArrayIndex">Source index.</param>
        /// <param name="a_Length">Length.</param>
        /// <returns>Target array.</returns>
        public static byte[] SubArray(this byte[] a_SourceArray, int a_SourceArrayIndex, int a_Length)
        {
            if (a_SourceArray == null)
            {
                return null;
            }

            if (a_SourceArrayIndex == 0 && a_SourceArray.Length == a_Length)
            {
                return a_SourceArray;
            }

            if (a_SourceArray.Length < a_SourceArrayIndex + a_Length)
            {
                throw new Exception("SubArray error - because length of source array is " + a_SourceArray.Length + " bytes and index is " + a_SourceArrayIndex + " and length is " + a_Length + "!");
            }

            var targetArray = new byte[a_Length];
            Buffer.BlockCopy(a_SourceArray, a_SourceArrayIndex, targetArray, 0, targetArray.Length);

            return targetArray;
        }

        /// <summary>
        /// Deserializes a xml string to an object.
        /// </summary>
        /// <typeparam name="T">Type of target object.</typeparam>
        /// <param name="a_Bytes">XML string as byte array.</param>
        /// <returns>Desrialized object.</returns>
        public static T DeserializeXml<T>(this byte[] a_Bytes)
        {
            return a_Bytes.ToStringUtf8().DeserializeXml<T>();
        }

        /// <summary>
        /// Deserializes a xml string to an object.
        /// </summary>
        /// <param name="a_Bytes">XML string as byte array.</param>
        /// <param name="a_Type">Type of target object.</param>
        /// <returns>Desrialized object.</returns>
        public static object DeserializeXml(this byte[] a_Bytes, Type a_Type)
        {
            return a_Bytes.ToStringUtf8().DeserializeXml(a_Type);
        }

        /// <summary>
        /// Deserializes a json string to an object.
        /// </summary>
        /// <param name="a_Bytes">JSON string as byte array.</param>
        /// <param name="a_Type">Type of target object.</param>
        /// <returns>Desrialized object.</returns>
        public static object DeserializeJson(this byte[] a_Bytes, Type a_Type)
        {
            using (var ms = new MemoryStream(a_Bytes))
            {
                var ser = new DataContractJsonSerializer(a_Type);
                return ser.ReadObject(ms);
            }
        }

        /// <summary>
        /// Deserializes a json string to an object.
        /// </summary>
        /// <typeparam name="T">Type of target object.</typeparam>
        /// <param name="a_Bytes">JSON string as byte array.</param>
        /// <returns>Desrialized object.</returns>
        public static T DeserializeJson<T>(this byte[] a_Bytes)
        {
            using (var ms = new MemoryStream(a_Bytes))
            {
                var ser = new DataContractJsonSerializer(typeof(T));
                return (T)ser.ReadObject(ms);
            }
        }

        /// <summary>
        /// Deserializes a byte array with binary information to an object.
        /// </summary>
        /// <param name="a_Bytes">Serialized object in binary format as byte array.</param>
        /// <returns>Deserialized object.</returns>
        public static object DeserializeBinary(this byte[] a_Bytes)
        {
            if (a_Bytes != null)
            {
                using (var memoryStream = new MemoryStream(a_Bytes))
                {
                    var sharpSerializer = new SharpSerializer(true);
                    return sharpSerializer.Deserialize(memoryStream);
                }
            }

            return null;
        }

        /// <summary>
        /// Deserializes a byte array with binary information to an object.
        /// </summary>
        /// <typeparam name="T">Type of target object.</typeparam>
        /// <param name="a_Bytes">Serialized object in binary format as byte array.</param>
        /// <returns>Deserialized object.</returns>
        public static T DeserializeBinary<T>(this byte[] a_Bytes)
        {
            if (a_Bytes != null)
            {
                using (var memoryStream = new MemoryStream(a_Bytes))
                {
                    var sharpSerializer = new SharpSerializer(true);
                    return (T)sharpSerializer.Deserialize(memoryStream);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Converts a byte representation of a character sequence to an <see cref="String"/> in UTF8 format.
        /// </summary>
        /// <param name="a_Bytes">Byte array which should be converted.</param>
        /// <returns><see cref="String"/> instance.</returns>
        public static string ToStringUtf8(this byte[] a_Bytes)
        {
            return Encoding.UTF8.GetString(a_Bytes, 0, a_Bytes.Length);
        }

        /// <summary>
        /// Converts a byte representation of a character sequence to an <see cref="String"/> in UTF8 format.
        /// </summary>
        /// <param name="a_Bytes">Byte array which should be converted.</param>
        /// <param name="a_Offset">Offset.</param>
        /// <param name="a_Count">Count.</param>
        /// <returns><see cref="String"/> instance.</returns>
        public static string ToStringUtf8(this byte[] a_Bytes, int a_Offset, int a_Count)
        {
            return Encoding.UTF8.GetString(a_Bytes, a_Offset, a_Count);
        }

        /// <summary>
        /// Converts a byte <see cref="Array"/> to a hexadecimal <see cref="String"/>.
        /// </summary>
        /// <param name="a_Bytes">Source array of bytes.</param>
        /// <param name="a_Delimiter">Delimiter used to separate single hexadecimal values.</param>
        /// <returns>String in hexadecimal representation.</returns>
        public static string ToHexString(this byte[] a_Bytes, string a_Delimiter)
        {
            var builder = new StringBuilder(a_Bytes.Length* (2 + a_Delimiter.Length));

            foreach (byte b in a_Bytes)
            {
                if (builder.Length > 0)
                {
                    builder.Append(a_Delimiter);
                }

                builder.AppendFormat("{0:x2}", b);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Converts a byte <see cref="Array"/> to a hexadecimal <see cref="String"/>.
        /// </summary>
        /// <param name="a_Bytes">Source array of bytes.</param>
        /// <param name="a_Delimiter">Delimiter used to separate single hexadecimal values.</param>
        /// <param name="a_Offset">Array index to start the conversion from.</param>
        /// <param name="a_ByteCount">Number of bytes to process into the given string.</param>
        /// <returns>String in hexadecimal representation.</returns>
        public static string ToHexString(this byte[] a_Bytes, string a_Delimiter, int a_Offset, int a_ByteCount)
        {
            var builder = new StringBuilder(a_ByteCount * (2 + a_Delimiter.Length));

            for (int i = a_Offset; i < a_Offset + a_ByteCount; i++)
            {
                byte b = a_Bytes[i];
                if (builder.Length > 0)
                {
                    builder.Append(a_Delimiter);
                }

                builder.AppendFormat("{0:x2}", b);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Encrypts a byte array with the provided RSA public capi key.
        /// </summary>
        /// <param name="a_Bytes">Byte array to be encrypted.</param>
        /// <param name="a_PublicKey">Public capi key, either as RSAKeyValue XML string or as base64 encoded CSP blob (for example: &lt;base64 public key blob&gt;).</param>
        /// <returns>RSA encrypted byte array.</returns>
        public static byte[] RsaEncryptWithPublicCapiKey(this byte[] a_Bytes, string a_PublicKey)
        {
            RSACryptoServiceProvider csp = new RSACryptoServiceProvider();

            if (a_PublicKey.StartsWith("<RSAKeyValue>"))
            {
                // XML format.
                csp.FromXmlString(a_PublicKey);
            }
            else
            {
                // use CSP blob format.
                var privateKeyAsBytes = Convert.FromBase64String(a_PublicKey);
                csp.ImportCspBlob(privateKeyAsBytes);
            }

            return csp.Encrypt(a_Bytes, false);
        }

        /// <summary>
        /// Decrypts a byte array with the provided RSA private capi key.
        /// </summary>
        /// <param name="a_Bytes">Byte array to be decrypted.</param>
        /// <param name="a_PrivateKey">Private capi key, either as RSAKeyValue XML string or as base64 encoded CSP blob (for example: &lt;base64 private key blob&gt;).</param>
        /// <returns>RSA decrypted byte array.</returns>
        public static byte[] RsaDecryptWithPrivateCapiKey(this byte[] a_Bytes, string a_PrivateKey)
        {
            RSACryptoServiceProvider csp = new RSACryptoServiceProvider();

            if (a_PrivateKey.StartsWith("<RSAKeyValue>"))
            {
                // XML format.
                csp.FromXmlString(a_PrivateKey);
            }
            else
            {
                // use private blob format
                var privateKeyAsBytes = Convert.FromBase64String(a_PrivateKey);
                csp.ImportCspBlob(privateKeyAsBytes);
            }

            return csp.Decrypt(a_Bytes, false);
        }

        /// <summary>
        /// AES encrypt array using the provided key.
        /// </summary>
        /// <param name="a_Key">Key used for encryption.</param>
        /// <param name="a_Bytes2Encrypt">Data to be encrypted.</param>
        /// <returns>AES encrypted byte array.</returns>
        public static byte[] AesEncrypt(this byte[] a_Bytes2Encrypt, byte[] a_Key)
        {
            // 16 bytes (128 bits) initial vector needed.
            byte[] IV = GetSecureRandomBytes(16);

            var encryptor = new AesManaged().CreateEncryptor(a_Key, IV);
            using (var dest = new MemoryStream())
            {
                dest.WriteArray(IV);
                using (var cs = new CryptoStream(dest, encryptor, CryptoStreamMode.Write))
                {
                    cs.WriteArray(a_Bytes2Encrypt);
                }

                return dest.ToArray();
            }
        }

        /// <summary>
        /// AES decrypt array using the provided key.
        /// </summary>
        /// <param name="a_Key">Key used for decryption.</param>
        /// <param name="a_Bytes2Decrypt">Data to be decrypted.</param>
        /// <returns>AES decrypted byte array.</returns>
        public static byte[] AesDecrypt(this byte[] a_Bytes2Decrypt, byte[] a_Key)
        {
            byte[] IV = a_Bytes2Decrypt.SubArray(0, 16);

            var decryptor = new AesManaged().CreateDecryptor(a_Key, IV);
            using (var dest = new MemoryStream())
            {
                using (var cs = new CryptoStream(dest, decryptor, CryptoStreamMode.Write))
                {
                    cs.Write(a_Bytes2Decrypt, 16, a_Bytes2Decrypt.Length - 16);
                }

                return dest.ToArray();
            }
        }

        /// <summary>
        /// AES and RSA encrypt the array. AES encrypt utilized key is RSA encrypted with the provided key
        /// and added to the return value. Using synchron ciphering - key is random.
        /// </summary>
        /// <param name="a_Data2Encrypt">Data to be encrypted.</param>
        /// <param name="a_PublicCapiKey">RSA public key used to encrypt AES key.</param>
        /// <returns>Array containing the RSA encrypted AES key and AES encrypted data.
        /// AES encrypted data is at the end of the array. RSA encrypted key has a four byte length prefix at the beginning of the array.</returns>
        public static byte[] AesRsaEncryptCombined(this byte[] a_Data2Encrypt, string a_PublicCapiKey)
        {
            byte[] AesKey = GetSecureRandomBytes(32); // 32 bytes = 256 bits
            byte[] RsaEncryptedAesKey = RsaEncryptWithPublicCapiKey(AesKey, a_PublicCapiKey);
            byte[] AesEncryptedData = AesEncrypt(a_Data2Encrypt, AesKey);

            return (BitConverter.GetBytes(RsaEncryptedAesKey.Length)).Append(RsaEncryptedAesKey).Append(AesEncryptedData);
        }

        /// <summary>
        /// AES and RSA decrypt the array. AES utilized key is RSA decrypted with the provided private capi key.
        /// Using AES data after RSA key.
        /// </summary>
        /// <param name="a_Data2Decrypt">Data to be decrypted.</param>
        /// <param name="a_PrivateCapiKey">RSA private key to decrypt AES key with.</param>
        /// <returns>Decrypted data.</returns>
        public static byte[] AesRsaDecryptCombined(this byte[] a_Data2Decrypt, string a_PrivateCapiKey)
        {
            int RsaEncryptedAesKeyLength = BitConverter.ToInt32(a_Data2Decrypt.SubArray(0, 4), 0);
            byte[] RsaEncryptedAesKey = a_Data2Decrypt.SubArray(4, RsaEncryptedAesKeyLength);
            byte[] AesEncryptedData = a_Data2Decrypt.SubArray(4 + RsaEncryptedAesKeyLength);

            byte[] AesKey = RsaDecryptWithPrivateCapiKey(RsaEncryptedAesKey, a_PrivateCapiKey);

            return AesDecrypt(AesEncryptedData, AesKey);
        }

        public static string Base64Encode(this byte[] a_Data2Encode)
        {
            if (a_Data2Encode == null) { return null; }
            return Convert.ToBase64String(a_Data2Encode);
        }

        /// <summary>
        /// Adds the item to the list if the list does not contain it yet.
        /// </summary>
        /// <typeparam name="T">Type of the list elements.</typeparam>
        /// <param name="a_List">Target list.</param>
        /// <param name="a_Item">Item to add.</param>
        public static void AddIfNew<T>(this IList<T> a_List, T a_Item)
        {
            if (a_List.Contains(a_Item) == false)
            {
                a_List.Add(a_Item);
            }
        }

        /// <summary>
        /// Returns the indexes of all elements matching the predicate.
        /// </summary>
        /// <typeparam name="T">Type of the elements.</typeparam>
        /// <param name="source">Source sequence.</param>
        /// <param name="a_Predicate">Condition to check each element with.</param>
        /// <returns>Indexes of the matching elements.</returns>
        public static IEnumerable<int> Indexes<T>(this IEnumerable<T> source, Predicate<T> a_Predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            int i = 0;
            foreach (T element in source)
            {
                if (a_Predicate(element))
                {
                    yield return i;
                }

                i++;
            }
        }

        /// <summary>
        /// Returns all numbers from <paramref name="first"/> up to and including <paramref name="last"/>.
        /// </summary>
        /// <param name="first">First number.</param>
        /// <param name="last">Last number.</param>
        /// <returns>Sequence of numbers.</returns>
        public static IEnumerable<int> To(this int first, int last)
        {
            for (int i = first; i <= last; i++)
            {
                yield return i;
            }
        }

        /// <summary>
        /// Compares two byte arrays element by element.
        /// </summary>
        /// <param name="a_Array1">First array.</param>
        /// <param name="a_Array2">Second array.</param>
        /// <returns>True = both arrays are not null and have the same content.</returns>
        public static bool IsEqual(this byte[] a_Array1, byte[] a_Array2)
        {
            if (a_Array1 == null || a_Array2 == null)
            {
                return false;
            }

            if (a_Array1.Length != a_Array2.Length)
            {
                return false;
            }

            for (int i = 0; i < a_Array1.Length; i++)
            {
                byte first = a_Array1[i];
                byte second = a_Array2[i];
                if (first != second)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if all bytes of the array are zero.
        /// </summary>
        /// <param name="a_Array">Checked array.</param>
        /// <param name="a_Length">Number of bytes to check; zero or less checks the whole array.</param>
        /// <returns>True = array is not null and all checked bytes are zero.</returns>
        public static bool AllZero(this byte[] a_Array, int a_Length = 0)
        {
            if (a_Array == null)
            {
                return false;
            }

            int length = a_Array.Length;
            if (a_Length > 0)
            {
                length = a_Length;
            }

            for (int i = 0; i < length; i++)
            {
                if (a_Array[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        private static byte[] GetSecureRandomBytes(int a_ByteCount)
        {
            var bytes = new byte[a_ByteCount];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }

            return bytes;
        }
    }
}
