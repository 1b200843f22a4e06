using System;

namespace Framework.Internet
{
    /// <summary>
    /// Thread safe increment array of raw byte data 
    /// </summary>
    public class AutoGrowArray
    {
        // number of bytes to grow the array with
        private readonly int _GrowSize;

        /// <summary>
        /// Exclusive end of the stored data; valid bytes lie between the start and end indexes.
        /// </summary>
        private int _CurrentEndIndex;

        /// <summary>
        /// Readers move this forward instead of shifting the data; once it passes the grow size the
        /// data is moved back to the front.
        /// </summary>
        private int _CurrentStartIndex;

        // holds raw data which came from TCP or HTTP
        private byte[] _Bytes;

        // lock for thread safety to serialize read / write
        private readonly object _Lock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoGrowArray" /> class.
        /// This works well for downloading unknown size data, to avoid constant re-alocation on read. 
        /// </summary>
        /// <param name="a_GrowSize"> The grow size. </param>
        public AutoGrowArray(int a_GrowSize = 8192)
        {
            lock (_Lock)
            {
                _GrowSize = a_GrowSize;
                _Bytes = new byte[a_GrowSize];
                _CurrentEndIndex = 0;
                _CurrentStartIndex = 0;
            }
        }

        /// <summary>
        /// Gets the count of used / stored raw bytes. Thread safe.
        /// </summary>
        /// <value> The count. </value>
        public int Count
        {
            get {
                lock (_Lock)
                {
                    return (_CurrentEndIndex - _CurrentStartIndex);
                }
            }
        }

        /// <summary>
        /// Previews the first bytes as int. Read first 4 bytes as 32 bit integer
        /// Used to aquire message size of WCP message.
        /// </summary>
        /// <returns> </returns>
        public int PreviewFirstBytesAsInt()
        {
            // Reads four bytes without checking that Count is at least 4.
            lock (_Lock)
            {
                return BitConverter.ToInt32(_Bytes, _CurrentStartIndex);
            }
        }

        /// <summary>
        /// Sets the start index. Affects next read operations. Thread safe.
        /// </summary>
        /// <value> The start index. </value>
        public int StartIndex
        {
            set
            {
                lock (_Lock)
                {
                    _CurrentStartIndex = value;
                }
                // Called outside the lock; ReorganizeIfRequired takes the lock itself.
                ReorganizeIfRequired();
            }
        }

        private void ReorganizeIfRequired()
        {
            lock (_Lock)
            {
                // Compacts only after more than one grow size has been consumed, so the copy cost
                // is spread over many reads.
                if (_CurrentStartIndex > _GrowSize)
                {
                    using (new MeasureTime("AutoGrowArray copy time "))
                    {
                        // Source and destination are the same array; Buffer.BlockCopy handles the
                        // overlap.
                        Buffer.BlockCopy(_Bytes, _CurrentStartIndex, _Bytes, 0, Count);

                        _CurrentEndIndex -= _CurrentStartIndex;
                        _CurrentStartIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the specified bytes. Thread safe.
        /// </summary>
        /// <param name="a_Bytes"> The bytes. </param>
        public void Add(byte[] a_Bytes)
        {
            Add(a_Bytes, a_Bytes == null ? 0 : a_Bytes.Length);
        }

        public void Add(byte[] a_Bytes, int a_Count)
        {
            if (a_Bytes == null)
            {
                return;
            }

            if (a_Bytes.Length == 0 || a_Count == 0)
            {
                return;
            }

            lock (_Lock)
            {
                var oldBytes = _Bytes;

                // Grows to exactly the needed size plus one grow size of spare room, e.g. 8000 +
                // 1000 + 8192 = 17192 bytes.
                if (_CurrentEndIndex + a_Count > _Bytes.Length)
                {
                    _Bytes = new byte[_CurrentEndIndex + a_Count + _GrowSize];
                }

                // restore previous bytes and add new
                Buffer.BlockCopy(oldBytes, 0, _Bytes, 0, oldBytes.Length);
                Buffer.BlockCopy(a_Bytes, 0, _Bytes, _CurrentEndIndex, a_Count);

                _CurrentEndIndex += a_Count;
            }

            ReorganizeIfRequired();
        }

        /// <summary>
        /// Gets bytes and the current start and end index. Thread safe.
        /// </summary>
        /// <param name="a_StartIndex"> Start index. </param>
        /// <param name="a_Size"> The size. </param>
        /// <returns> Array of bytes. </returns>
        public byte[] Get(out int a_StartIndex, out int a_Size)
        {
            lock (_Lock)
            {
                a_StartIndex = _CurrentStartIndex;
                // a_Size returns the end index, not the byte count; the caller reads from
                // a_StartIndex up to that index.
                a_Size = _CurrentEndIndex;
                // Returns the internal array itself, so its contents can change after the lock is
                // released.
                return _Bytes;
            }
        }

        /// <summary>
        /// Gets the single array. Thread safe.
        /// </summary>
        /// <returns> </returns>
        public byte[] GetSingleArray()
        {
            lock (_Lock)
            {
                var singleArray = new byte[Count];
                Buffer.BlockCopy(_Bytes, _CurrentStartIndex, singleArray, 0, singleArray.Length);
                return singleArray;
            }
        }

        /// <summary>
        /// Pulls the single array from start. Thread safe.
        /// </summary>
        /// <param name="a_Length"> The length. </param>
        /// <returns> </returns>
        public byte[] PullSingleArrayFromStart(int a_Length, int a_Offset = 0)
        {
            lock (_Lock)
            {
                var singleArray = new byte[a_Length];
                Buffer.BlockCopy(_Bytes, _CurrentStartIndex + a_Offset, singleArray, 0, a_Length);
                // The offset bytes are skipped and consumed together with the pulled bytes.
                _CurrentStartIndex += a_Length + a_Offset;

                return singleArray;
            }
        }

        /// <summary>
        /// Releases this instance. Thread safe.
        /// </summary>
        public void Release()
        {
            lock (_Lock)
            {
                _Bytes = null;
                _CurrentEndIndex = 0;
            }
        }
    }
}
