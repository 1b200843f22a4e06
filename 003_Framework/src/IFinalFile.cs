namespace Framework
{
    public enum FinalFileMode
    {
        /// <summary>
        /// Opens an existing file for reading; a missing file throws.
        /// </summary>
        Read,

        /// <summary>
        /// Creates a new file; an existing file throws.
        /// </summary>
        Write,

        /// <summary>
        /// Creates the file, deleting one that exists.
        /// </summary>
        OverwriteIfExist
    }

    public enum FinalFileLocation
    {
        /// <summary>
        /// The path is used as given.
        /// </summary>
        LocalPath,

        /// <summary>
        /// The path is taken relative to the app's local data folder.
        /// </summary>
        AppStorage
    }

    /// <summary>
    /// A file opened once with Open and then read, written or positioned.
    /// </summary>
    public interface IFinalFile
    {
        void Open(string a_PathAndName, FinalFileMode a_Mode = FinalFileMode.Read, FinalFileLocation a_FinalFileLocation = FinalFileLocation.LocalPath);
        string ReadString(string a_Encoding = "utf8");
        void WriteString(string a_Text, string a_Encoding = "utf8");
        long SeekBegin(int a_Index);
        long SeekCurrent(int a_Index);
        long SeekEnd(int a_Index);
        long Length { get; }
        string FullPath { get; }
        byte[] ReadAll();
        int Read(byte[] a_Buffer, int a_BufferIndex = 0, int a_Length = -1);
        void Write(byte[] a_Buffer, int a_BufferIndex = 0, int a_Length = -1);
        void Delete();
    }
}
