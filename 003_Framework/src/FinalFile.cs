using System;
using System.IO;
using Framework.Extension;

namespace Framework
{
    /// <summary>
    /// Wraps one FileStream opened through Open(); every read, write and seek method assumes Open
    /// succeeded and Dispose has not yet been called.
    /// </summary>
    public class FinalFile : IFinalFile, IDisposable
    {
        protected FinalFileLocation _FinalFileLocation;
        protected FinalFileMode _Mode;

        protected string _UserPathAndName;
        protected string _AbsolutePathAndName;
        protected FileStream _FileStream;

        /// <summary>
        /// Note: After open, you must call Dispose() to release occupied resources.
        /// </summary>
        public void Open(string a_PathAndName, FinalFileMode a_Mode = FinalFileMode.Read, FinalFileLocation a_FinalFileLocation = FinalFileLocation.LocalPath)
        {
            _UserPathAndName = a_PathAndName;
            _FinalFileLocation = a_FinalFileLocation;
            _Mode = a_Mode;

            // Modes other than Read, Write and OverwriteIfExist fall through, so no path is
            // resolved and no stream is opened.
            if (a_Mode == FinalFileMode.Read || a_Mode == FinalFileMode.Write || a_Mode == FinalFileMode.OverwriteIfExist)
            {
                if (a_FinalFileLocation == FinalFileLocation.AppStorage)
                {
                    // AppStorage roots the user path under the local application data folder; an
                    // absolute user path makes Path.Combine return that path unchanged.
                    var rootPath = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData );
                    _AbsolutePathAndName = Path.Combine(rootPath, _UserPathAndName);
                }
                else
                {
                    _AbsolutePathAndName = _UserPathAndName;
                }

                // Read only opens an existing file and throws a plain Exception with the resolved
                // path when it is missing.
                if (a_Mode == FinalFileMode.Read)
                {
                    if (File.Exists(_AbsolutePathAndName) == false)
                    {
                        throw new Exception("File not found for reading. Path: " + _AbsolutePathAndName);
                    }
                    _FileStream = File.Open(_AbsolutePathAndName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                }

                // Write refuses to replace an existing file; the check and the Create open are
                // separate steps, so a file appearing in between is truncated.
                if (a_Mode == FinalFileMode.Write)
                {
                    if (File.Exists(_AbsolutePathAndName))
                    {
                        throw new Exception("File already exists - Path: " + _AbsolutePathAndName);
                    }
                    _FileStream = File.Open(_AbsolutePathAndName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                }

                // Deletion happens before Create, so on a failed open the old file is already
                // gone.
                if (a_Mode == FinalFileMode.OverwriteIfExist)
                {
                    if (File.Exists(_AbsolutePathAndName))
                    {
                        Delete();
                    }
                    _FileStream = File.Open(_AbsolutePathAndName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                }
            }
        }

        /// <summary>
        /// The encoding name is compared case-insensitively only for "utf8"; any other name goes to
        /// Encoding.GetEncoding, which throws on an unknown name.
        /// </summary>
        public string ReadString(string a_Encoding = "utf8")
        {
            if (a_Encoding.ToLower() == "utf8")
            {
                // Reads from the current position to the end in 32768-byte chunks, so a prior Seek
                // shortens the result.
                return _FileStream.ReadToEnd(32768).ToStringUtf8();
            }
            else
            {
                var encoding = System.Text.Encoding.GetEncoding(a_Encoding);
                var data = _FileStream.ReadToEnd(32768);
                return encoding.GetString( data );
            }
        }

        public void WriteString(string a_Text, string a_Encoding = "utf8")
        {
            byte[] bytes;
            if (a_Encoding.ToLower() == "utf8")
            {
                bytes = a_Text.ToBytesUtf8();
            }
            else
            {
                bytes = System.Text.Encoding.GetEncoding(a_Encoding).GetBytes(a_Text);
            }
            _FileStream.WriteArray(bytes);
        }

        /// <summary>
        /// Each seek returns the new absolute position; SeekEnd with a negative index counts back
        /// from the end, e.g. -10 on a 100-byte file gives 90.
        /// </summary>
        public long SeekBegin(int a_Index)
        {
            return _FileStream.Seek(a_Index, SeekOrigin.Begin);
        }

        public long SeekCurrent(int a_Index)
        {
            return _FileStream.Seek(a_Index, SeekOrigin.Current);
        }

        public long SeekEnd(int a_Index)
        {
            return _FileStream.Seek(a_Index, SeekOrigin.End);
        }

        /// <summary>
        /// Without an open stream the length comes from the file on disk, which throws if the file
        /// does not exist.
        /// </summary>
        public long Length
        {
            get
            {
                if (_FileStream != null)
                {
                    return _FileStream.Length;
                }
                FileInfo fi = new FileInfo(_AbsolutePathAndName);
                return fi.Length;
            }
        }

        public string FullPath
        {
            get { return _AbsolutePathAndName; }
        }

        /// <summary>
        /// Same chunked read as ReadString, without decoding; starts at the current position.
        /// </summary>
        public byte[] ReadAll()
        {
            return _FileStream.ReadToEnd(32768);
        }

        /// <summary>
        /// Read from file to buffer array
        /// </summary>
        /// <param name="a_Buffer">Buffer to hold the read bytes</param>
        /// <param name="a_BufferIndex">Index on the buffer to start writting data</param>
        /// <param name="a_Length">The number of bytes to read from the file. If value is -1, then it will be the space remaining in the buffer.</param>
        /// <returns>Number of bytes that were read.</returns>
        public int Read(byte[] a_Buffer, int a_BufferIndex = 0, int a_Length = -1)
        {
            int lengthToReadEx = a_Length;
            if (lengthToReadEx == -1)
            {
                // With the -1 default the read fills the rest of the buffer, e.g. a 100-byte
                // buffer at index 30 asks for 70 bytes; fewer may be returned.
                lengthToReadEx = a_Buffer.Length - a_BufferIndex;
            }
            return _FileStream.Read(a_Buffer, a_BufferIndex, lengthToReadEx);
        }

        /// <summary>
        /// Write to file from the specified array
        /// </summary>
        /// <param name="a_Buffer">Buffer holding the bytes to write</param>
        /// <param name="a_BufferIndex">Index on the buffer to start reading data</param>
        /// <param name="a_Length">The number of bytes to write from the array to the file. If value is -1, then it will be the number of bytes remaining in the buffer to write.</param>
        public void Write(byte[] a_Buffer, int a_BufferIndex = 0, int a_Length = -1)
        {
            int lengthToWriteEx = a_Length;
            if (lengthToWriteEx == -1)
            {
                // With the -1 default the rest of the buffer from a_BufferIndex is written.
                lengthToWriteEx = a_Buffer.Length - a_BufferIndex;
            }
            _FileStream.Write(a_Buffer, a_BufferIndex, lengthToWriteEx);
        }

        /// <summary>
        /// Deletes by path only and does not close the stream, so deleting while this instance
        /// still has the file open may fail.
        /// </summary>
        public void Delete()
        {
            if (File.Exists(_AbsolutePathAndName))
            {
                File.Delete(_AbsolutePathAndName);
            }
        }

        /// <summary>
        /// Safe to call more than once; the stream is cleared so later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_FileStream != null)
            {
                _FileStream.Dispose();
                _FileStream = null;
            }
        }
    }
}
